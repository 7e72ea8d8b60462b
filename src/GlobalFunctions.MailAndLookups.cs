/*
 * Builds notification mails for registration records and logs each attempt; the rest of the file
 * is small lookup, grid and string helpers. sendMail reads a subject and HTML template for a
 * document type and pulls one registration row to fill its placeholders. It then writes a draft
 * row to KYC_EMAILLOG, sends through SendMail, and records the outcome in KYC_MAILINGLOG through
 * SaveEmailLog. The string overload of SendMail builds a MailMessage and hands it to the
 * MailMessage overload. That overload reads SMTP settings from KYC_MSETTING on each call and
 * disposes the message. Most lookups query through CreateCommand, AddParameter and GetDataTable,
 * and return an empty string or a fixed default when no row matches.
 */
using Ionic.Zip;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Utility
{
    public partial class GlobalFunctions
    {
        #region "Mail Sending..."

        /// <summary>
        /// Each docType value from "1" to "4" has its own independent branch; any other value reads
        /// the template and then does nothing. Within a branch the steps run in a fixed order: read
        /// the registration row, fill the subject and template, insert the draft log row, send,
        /// then write the outcome log. Because the draft row is inserted before sending, it exists
        /// even when the send fails or an address is rejected.
        /// </summary>
        public static void sendMail(string docType, string toID, string RegNo, string Branch, string Cemail)
        {
            try
            {
                string stbQuery = string.Empty;
                IDbCommand objDM = null;
                DataTable dtb = null;
                objDM = GlobalFunctions.CreateCommand();
                dtb = null;
                // The template row is taken as Rows[0], so a docType with no KYC_EMAIL_TEMPDEMO
                // row throws here and ends in the message box at the catch, with nothing logged.
                stbQuery = "select * from KYC_EMAIL_TEMPDEMO where DOC_TYPE = :PDOC_TYPE ";
                objDM.CommandText = stbQuery;
                GlobalFunctions.AddParameter(objDM, "PDOC_TYPE", docType);
                dtb = GlobalFunctions.GetDataTable(objDM);

                DataRow dtr = dtb.Rows[0];
                string subject = dtr["SUBJECT"].ToString();
                string template = dtr["TEMPLATE"].ToString();
               

                // String.Replace is case-sensitive, so this branch fills "@name" and "@MOBILE",
                // while the KDC branches fill "@NAME". A template must use the casing of the
                // branch that reads it, or the placeholder stays in the mail.
                if (docType == "3")
                {
                    string subtemp = "Registration";

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    dtb = null;
                    stbQuery = "select * from KYC_master where REG_NO = :PREG_NO";
                    objDM.CommandText = stbQuery;
                    GlobalFunctions.AddParameter(objDM, "PREG_NO", RegNo);
                    dtb = GlobalFunctions.GetDataTable(objDM);
                    // The subject grows by the registration number, name and PAN. For example,
                    // template subject "Welcome", REG_NO "R10", CLIENTNAME "ASHA" and PAN "P1"
                    // give "Welcome Reg No.R10 (ASHA, P1)".
                    subject = subject + " Reg No." + dtb.Rows[0]["REG_NO"].ToString() + " (" + dtb.Rows[0]["CLIENTNAME"].ToString() + ", " + dtb.Rows[0]["PAN"].ToString() + ")";
                    template = template
                        .Replace("@MOBILE", dtb.Rows[0]["MOBILE"].ToString())
                        .Replace("@name", dtb.Rows[0]["CLIENTNAME"].ToString())
                        .Replace("@PAN", dtb.Rows[0]["PAN"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString())
                        .Replace("@DATE", dtb.Rows[0]["ENTRYDATETIME"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString());
                   
                    // TOKEN comes from the database sequence and DRAFT_DATE from the server's
                    // SYSDATE. BODYTEMP stores the short label in subtemp, not the filled body.
                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    objDM.CommandText = "insert into KYC_EMAILLOG(TOKEN,USER_ID,MACHINEIP,DOC_TYPE,TOID,SUBJECT,BODYTEMP,DRAFT_DATE,TYPE) " +
                    "values (SYSDBSEQUENCE.NEXTVAL,:PUSER_ID,:PMACHINEIP,:PDOC_TYPE,:PTOID,:PSUBJECT,:PBODYTEMP,SYSDATE,:PTYPE)";
                    GlobalFunctions.AddParameter(objDM, "PUSER_ID", GlobalVariable.LoginUserID);
                    GlobalFunctions.AddParameter(objDM, "PMACHINEIP", GlobalVariable.IPAddress);
                    GlobalFunctions.AddParameter(objDM, "PDOC_TYPE", docType);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PBODYTEMP", subtemp);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PTYPE", "KYC");

                    GlobalFunctions.ExecuteNonQuery(objDM);

                    // toID is the To address and Cemail is a CC. MailAddress throws on an empty or
                    // malformed address, which aborts the branch after the draft row is already
                    // written.
                    MailMessage msg = new MailMessage();
                    msg.From = new MailAddress("kycdesk@brokerage.example");
                    msg.To.Add(new MailAddress(toID));
                    msg.Subject = subject;
                    msg.IsBodyHtml = true;
                    msg.Body = template;
                    msg.Bcc.Add(new MailAddress("kycarchive@brokerage.example"));
                    msg.CC.Add(new MailAddress(Cemail));
                    // GetCooridnatorEmail runs a query on each call, so it is queried again here
                    // and in the log call. Its result may be a comma-separated list, which
                    // MailAddressCollection.Add(string) splits into separate CC recipients.
                    if (GetCooridnatorEmail(Branch) != "")
                    {
                        msg.CC.Add(GetCooridnatorEmail(Branch));
                    }
                    // SendMail reports SMTP failures as false rather than throwing, and it
                    // disposes msg.
                    bool retstatus = GlobalFunctions.SendMail(msg);

                    string StatusMsg = "";
                    if (retstatus)
                    {
                        StatusMsg = "Send Mail";
                    }
                    else
                    {
                        StatusMsg = "Failed Mail";
                    }
                    // The outcome row records toID as TOMAIL, the coordinator list as CCMAIL1 and
                    // Cemail as CCMAIL2, with the two fixed archive addresses as BCC columns.
                    // STATUS is "Send Mail" or "Failed Mail".
                    GlobalFunctions.SaveEmailLog(dtb.Rows[0]["REG_NO"].ToString(), dtb.Rows[0]["CLIENTNAME"].ToString(), toID, GetCooridnatorEmail(Branch), Cemail, "kycarchive@brokerage.example", "kycsupervisor@brokerage.example", StatusMsg, "", "KYC", subtemp);
                }
                // Reads KDC_REG and tags the draft row with TYPE "KDC". The subject also carries
                // CLIENT_CODE, giving for example "Welcome Reg No.R10 (ASHA, P1, C7)".
                if (docType == "1")
                {
                    string subtemp = "Registration";

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    dtb = null;
                    stbQuery = "select * from KDC_REG where REG_NO = :PREG_NO";
                    objDM.CommandText = stbQuery;
                    GlobalFunctions.AddParameter(objDM, "PREG_NO", RegNo);
                    dtb = GlobalFunctions.GetDataTable(objDM);
                    subject = subject + " Reg No." + dtb.Rows[0]["REG_NO"].ToString() + " (" + dtb.Rows[0]["CLIENTNAME"].ToString() + ", " + dtb.Rows[0]["PAN"].ToString() + ", " + dtb.Rows[0]["CLIENT_CODE"].ToString() + ")";
                    template = template
                        .Replace("@NAME", dtb.Rows[0]["CLIENTNAME"].ToString())
                        .Replace("@PAN", dtb.Rows[0]["PAN"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString())
                        .Replace("@DATE", dtb.Rows[0]["ENTRYDATETIME"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString());

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    objDM.CommandText = "insert into KYC_EMAILLOG(TOKEN,USER_ID,MACHINEIP,DOC_TYPE,TOID,SUBJECT,BODYTEMP,DRAFT_DATE,TYPE) " +
                    "values (SYSDBSEQUENCE.NEXTVAL,:PUSER_ID,:PMACHINEIP,:PDOC_TYPE,:PTOID,:PSUBJECT,:PBODYTEMP,SYSDATE,:PTYPE)";
                    GlobalFunctions.AddParameter(objDM, "PUSER_ID", GlobalVariable.LoginUserID);
                    GlobalFunctions.AddParameter(objDM, "PMACHINEIP", GlobalVariable.IPAddress);
                    GlobalFunctions.AddParameter(objDM, "PDOC_TYPE", docType);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PBODYTEMP", subtemp);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PTYPE", "KDC");

                    GlobalFunctions.ExecuteNonQuery(objDM);

                    MailMessage msg = new MailMessage();
                    msg.From = new MailAddress("kycdesk@brokerage.example");
                    // In this branch the client's address comes from partymst by PAN, and toID is
                    // moved into CC. With no partymst row for the PAN the address is empty, and
                    // MailAddress throws.
                    msg.To.Add(new MailAddress(GetClientEmail(dtb.Rows[0]["PAN"].ToString())));
                    msg.Subject = subject;
                    msg.IsBodyHtml = true;
                    msg.Body = template;
                    msg.Bcc.Add(new MailAddress("kycarchive@brokerage.example"));
                    msg.CC.Add(new MailAddress(toID));
                    if (GetCooridnatorEmail(Branch) != "")
                    {
                        msg.CC.Add(GetCooridnatorEmail(Branch));
                    }
                    bool retstatus = GlobalFunctions.SendMail(msg);

                    string StatusMsg = "";
                    if (retstatus)
                    {
                        StatusMsg = "Send Mail";
                    }
                    else
                    {
                        StatusMsg = "Failed Mail";
                    }

                    // GetClientEmail is queried again for the logged TOMAIL, and toID is logged as
                    // CCMAIL2, matching its CC role in this branch.
                    GlobalFunctions.SaveEmailLog(dtb.Rows[0]["REG_NO"].ToString(), dtb.Rows[0]["CLIENTNAME"].ToString(), GetClientEmail(dtb.Rows[0]["PAN"].ToString()), GetCooridnatorEmail(Branch), toID, "kycarchive@brokerage.example", "kycsupervisor@brokerage.example", StatusMsg, "", "KDC", subtemp);
                }
                // The query returns a row only when KYC_REMARK holds a STATUS 'N' entry for this
                // REG_NO. Without one, Rows[0] throws before anything is logged or sent.
                if (docType == "4")
                {
                    string subtemp = "Observations";

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    dtb = null;
                    stbQuery = "select CLIENTNAME,PAN,REG_NO,EMAIL,CLIENT_CODE ,DECODE(SEGMENT_TYPE,'01','Equity','02','Commodity','03','Depository')SEGMENT,ENTRYDATETIME from KYC_MASTER where REG_NO = :PREG_NO AND REG_NO IN (SELECT REG_NO FROM KYC_REMARK WHERE STATUS='N')";
                    objDM.CommandText = stbQuery;
                    GlobalFunctions.AddParameter(objDM, "PREG_NO", RegNo);
                    dtb = GlobalFunctions.GetDataTable(objDM);
                    subject = subject + " Reg No." + dtb.Rows[0]["REG_NO"].ToString() + " (" + dtb.Rows[0]["CLIENTNAME"].ToString() + ", " + dtb.Rows[0]["PAN"].ToString() + ")";
                    template = template
                        .Replace("@name", dtb.Rows[0]["CLIENTNAME"].ToString())
                        .Replace("@PAN", dtb.Rows[0]["PAN"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString())
                        .Replace("@DATE", dtb.Rows[0]["ENTRYDATETIME"].ToString());

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    objDM.CommandText = "insert into KYC_EMAILLOG(TOKEN,USER_ID,MACHINEIP,DOC_TYPE,TOID,SUBJECT,BODYTEMP,DRAFT_DATE,TYPE) " +
                    "values (SYSDBSEQUENCE.NEXTVAL,:PUSER_ID,:PMACHINEIP,:PDOC_TYPE,:PTOID,:PSUBJECT,:PBODYTEMP,SYSDATE,:PTYPE)";
                    GlobalFunctions.AddParameter(objDM, "PUSER_ID", GlobalVariable.LoginUserID);
                    GlobalFunctions.AddParameter(objDM, "PMACHINEIP", GlobalVariable.IPAddress);
                    GlobalFunctions.AddParameter(objDM, "PDOC_TYPE", docType);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PBODYTEMP", subtemp);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PTYPE", "KYC");

                    GlobalFunctions.ExecuteNonQuery(objDM);

                    // In the string overload the fourth argument goes to Bcc and the fifth to CC.
                    // An empty coordinator string is skipped there by its Trim check.
                    bool retstatus = GlobalFunctions.SendMail(toID, subject, template, "kycarchive@brokerage.example", GetCooridnatorEmail(Branch));
                    string StatusMsg = "";
                    if (retstatus)
                    {
                        StatusMsg = "Send Mail";
                    }
                    else
                    {
                        StatusMsg = "Failed Mail";
                    }
                    // TOMAIL is logged from the row's EMAIL column, and toID is logged as CCMAIL2.
                    GlobalFunctions.SaveEmailLog(dtb.Rows[0]["REG_NO"].ToString(), dtb.Rows[0]["CLIENTNAME"].ToString(), dtb.Rows[0]["EMAIL"].ToString(), GetCooridnatorEmail(Branch), toID, "kycarchive@brokerage.example", "kycsupervisor@brokerage.example", StatusMsg, "", "KYC", subtemp);
                }
                
                // Reads KDC_MASTER. The subject is joined with underscores and no separator after
                // the template text. For example, "Status:" with ASHA, P1, C7 and R10 gives
                // "Status:ASHA_P1_C7_R10".
                if (docType == "2")
                {
                    string subtemp = "UnderProcess"; 

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    dtb = null;
                    stbQuery = "select CLIENTNAME,PAN,REG_NO,EMAIL,CLIENT_CODE ,DECODE(SEGMENT_TYPE,'01','Equity','02','Commodity','03','Depository')SEGMENT,ENTRYDATETIME from KDC_MASTER where REG_NO = :PREG_NO";
                    objDM.CommandText = stbQuery;
                    GlobalFunctions.AddParameter(objDM, "PREG_NO", RegNo);
                    dtb = GlobalFunctions.GetDataTable(objDM);
                    subject = subject + dtb.Rows[0]["CLIENTNAME"].ToString() + "_" + dtb.Rows[0]["PAN"].ToString() + "_" + dtb.Rows[0]["CLIENT_CODE"].ToString() + "_" + dtb.Rows[0]["REG_NO"].ToString();
                    template = template
                        .Replace("@NAME", dtb.Rows[0]["CLIENTNAME"].ToString())
                        .Replace("@PAN", dtb.Rows[0]["PAN"].ToString())
                        .Replace("@REG", dtb.Rows[0]["REG_NO"].ToString())
                        .Replace("@DATE", dtb.Rows[0]["ENTRYDATETIME"].ToString());
                    

                    objDM = null;
                    objDM = GlobalFunctions.CreateCommand();
                    objDM.CommandText = "insert into KYC_EMAILLOG(TOKEN,USER_ID,MACHINEIP,DOC_TYPE,TOID,SUBJECT,BODYTEMP,DRAFT_DATE,TYPE) " +
                    "values (SYSDBSEQUENCE.NEXTVAL,:PUSER_ID,:PMACHINEIP,:PDOC_TYPE,:PTOID,:PSUBJECT,:PBODYTEMP,SYSDATE,:PTYPE)";
                    GlobalFunctions.AddParameter(objDM, "PUSER_ID", GlobalVariable.LoginUserID);
                    GlobalFunctions.AddParameter(objDM, "PMACHINEIP", GlobalVariable.IPAddress);
                    GlobalFunctions.AddParameter(objDM, "PDOC_TYPE", docType);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PBODYTEMP", subtemp);
                    GlobalFunctions.AddParameter(objDM, "PTOID", toID);
                    GlobalFunctions.AddParameter(objDM, "PSUBJECT", subject);
                    GlobalFunctions.AddParameter(objDM, "PTYPE", "KDC");

                    GlobalFunctions.ExecuteNonQuery(objDM);

                    // Only toID is in To. Both fixed archive addresses go in Bcc, and Cemail is
                    // not used in this branch.
                    MailMessage msg = new MailMessage();
                    msg.From = new MailAddress("kycdesk@brokerage.example");
                    msg.To.Add(new MailAddress(toID));
                    msg.Subject = subject;
                    msg.IsBodyHtml = true;
                    msg.Body = template;
                    msg.Bcc.Add(new MailAddress("kycarchive@brokerage.example"));
                    msg.Bcc.Add(new MailAddress("kycsupervisor@brokerage.example"));
                    if (GetCooridnatorEmail(Branch) != "")
                    {
                        msg.CC.Add(GetCooridnatorEmail(Branch));
                    }
                    bool retstatus = GlobalFunctions.SendMail(msg);

                    string StatusMsg = "";
                    if (retstatus)
                    {
                        StatusMsg = "Send Mail";
                    }
                    else
                    {
                        StatusMsg = "Failed Mail";
                    }
                    // TOMAIL is logged as the partymst address found by PAN, and toID is logged as
                    // CCMAIL2.
                    GlobalFunctions.SaveEmailLog(dtb.Rows[0]["REG_NO"].ToString(), dtb.Rows[0]["CLIENTNAME"].ToString(), GetClientEmail(dtb.Rows[0]["PAN"].ToString()), GetCooridnatorEmail(Branch), toID, "kycarchive@brokerage.example", "kycsupervisor@brokerage.example", StatusMsg, "", "KDC", subtemp);
                    
                }
            }
            catch (Exception ex)
            {
                // Every failure in any branch ends here as a message box and is swallowed, so the
                // caller gets no signal. Rows already inserted into KYC_EMAILLOG or KYC_MAILINGLOG
                // remain.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Inserts one KYC_MAILINGLOG row per call. USERID and MACHINEIP come from GlobalVariable,
        /// and ENTRYDATETIME from the database's SYSDATE. There is no catch, so an insert failure
        /// propagates to the caller.
        /// </summary>
        public static void SaveEmailLog(string REGNO, string CNAME, string TOMAIL, string CCMAIL1, string CCMAIL2, string BCCMAIL1, string BCCMAIL2, string STATUS, string REMARK, string TYPE, string STYPE)
        {
            IDbCommand objDM = GlobalFunctions.CreateCommand();
            string strQry = string.Empty;
            strQry += "INSERT INTO KYC_MAILINGLOG(USERID,MACHINEIP,REG_NO,CLIENTNAME,TOMAIL,CCMAIL1,CCMAIL2,BCCMAIL1,BCCMAIL2,STATUS,REMARK,ENTRYDATETIME,TYPE,SENDTYPE) \r\n";
            strQry += "VALUES (:PUSERID,:PMACHINEIP,:PREG_NO,:PCLIENTNAME,:PTOMAIL,:PCCMAIL1,:PCCMAIL2,:PBCCMAIL1,:PBCCMAIL2,:PSTATUS,:PREMARK,SYSDATE,:PTYPE,:PSENDTYPE)\r\n";
            objDM.CommandText = strQry;
            GlobalFunctions.AddParameter(objDM, "PUSERID", GlobalVariable.LoginUserID);
            GlobalFunctions.AddParameter(objDM, "PMACHINEIP", GlobalVariable.IPAddress);
            GlobalFunctions.AddParameter(objDM, "PREG_NO", REGNO);
            GlobalFunctions.AddParameter(objDM, "PCLIENTNAME", CNAME);
            GlobalFunctions.AddParameter(objDM, "PTOMAIL", TOMAIL);
            GlobalFunctions.AddParameter(objDM, "PCCMAIL1", CCMAIL1);
            GlobalFunctions.AddParameter(objDM, "PCCMAIL2", CCMAIL2);
            GlobalFunctions.AddParameter(objDM, "PBCCMAIL1", BCCMAIL1);
            GlobalFunctions.AddParameter(objDM, "PBCCMAIL2", BCCMAIL2);
            GlobalFunctions.AddParameter(objDM, "PSTATUS", STATUS);
            GlobalFunctions.AddParameter(objDM, "PREMARK", REMARK);
            GlobalFunctions.AddParameter(objDM, "PTYPE", TYPE);
            GlobalFunctions.AddParameter(objDM, "PSENDTYPE", STYPE);
            GlobalFunctions.ExecuteNonQuery(objDM);
        }

        /// <summary>
        /// Returns the branch's coordinator addresses joined by ", ". A later column is used only
        /// when every earlier one is non-empty. For example, EMAIL "a", EMAIL2 "" and EMAIL3 "c"
        /// give "a". An empty first column gives "" whatever the others hold, as does a missing
        /// branch row.
        /// </summary>
        public static string GetCooridnatorEmail(string Branch)
        {
            string CC = "";
            IDbCommand objDM = GlobalFunctions.CreateCommand();
            string strQry = string.Empty;
            strQry = "SELECT COORDINATOR_EMAIL,COORDINATOR_EMAIL2,COORDINATOR_EMAIL3 FROM KYC_COORDINATOR_BRANCHMASTER WHERE BRANCHCODE=:PBRANCH";
            objDM.CommandText = strQry;
            GlobalFunctions.AddParameter(objDM, "PBRANCH", Branch);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count == 0)
            {
                CC = "";
            }
            else
            {
                // DBNull.ToString() yields "", so a NULL column is treated the same as an empty
                // one.
                if (dtb.Rows[0]["COORDINATOR_EMAIL"].ToString()!="")
                {
                    if (dtb.Rows[0]["COORDINATOR_EMAIL2"].ToString()!="")
                    {
                        if (dtb.Rows[0]["COORDINATOR_EMAIL3"].ToString() != "")
                        {
                            CC = dtb.Rows[0]["COORDINATOR_EMAIL"].ToString() + ", " + dtb.Rows[0]["COORDINATOR_EMAIL2"].ToString() + ", " + dtb.Rows[0]["COORDINATOR_EMAIL3"].ToString();
                        }
                        else
                        {
                            CC = dtb.Rows[0]["COORDINATOR_EMAIL"].ToString() + ", " + dtb.Rows[0]["COORDINATOR_EMAIL2"].ToString();
                        }

                    }
                    else
                    {
                        CC = dtb.Rows[0]["COORDINATOR_EMAIL"].ToString();
                    }
                }
            }
            return CC;
        }

        /// <summary>
        /// Returns EMAILNO from the first matching partymst row, or "" when the PAN matches
        /// nothing. Party codes starting "M-" are excluded only in the local table.
        /// </summary>
        public static string GetClientEmail(string Pan)
        {
            // The result is the string the other methods use as the client's address.
            string emailcc = "";
            IDbCommand objDM = GlobalFunctions.CreateCommand();
            string strQry = string.Empty;
            strQry += " SELECT  EMAILNO from  \r\n";
            strQry += " partymst  where itaxno = :PITAXNO AND PAR_CODE NOT LIKE 'M-%'\r\n";
            // With ComLink set, a second SELECT over the remote partymst, reached as
            // ComUser.partymst@ComLink, is appended with UNION ALL. With ComLink null or empty,
            // only the local table is read.
            if (!string.IsNullOrEmpty(GlobalVariable.ComLink))
            {
                strQry += " union all \r\n ";
                strQry += " SELECT  EMAILNO FROM \r\n";
                strQry += GlobalVariable.ComUser + ".partymst@" + GlobalVariable.ComLink + "  where itaxno = :PITAXNO \r\n";
            }
            objDM.CommandText = strQry;
            GlobalFunctions.AddParameter(objDM, "PITAXNO", Pan);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count > 0)
                emailcc = dtb.Rows[0]["EMAILNO"].ToString();
            return emailcc;
        }

        /// <summary>
        /// sCC is added as a Bcc recipient and CC as a CC list. Both must be non-null, because Trim
        /// is called on each. An all-blank value skips that recipient.
        /// </summary>
        public static bool SendMail(string sToEmail, string sSubject, string sText, string sCC, string CC)
        {
           
            MailMessage msg = new MailMessage();
            msg.From = new MailAddress("kycdesk@brokerage.example");
            msg.To.Add(new MailAddress(sToEmail));
            if (sCC.Trim() != "")
                msg.Bcc.Add(new MailAddress(sCC));
            if (CC.Trim() != "")
                msg.CC.Add(CC);
            msg.Subject = sSubject;
            msg.IsBodyHtml = true;
            msg.Body = sText;
            return GlobalFunctions.SendMail(msg);
        }

        /// <summary>
        /// The settings query and the credential setup sit before the try. A missing KYC_MSETTING
        /// row with STATUS 'Y' throws to the caller instead of returning false. When several rows
        /// are active, the first one returned is used.
        /// </summary>
        public static bool SendMail(MailMessage NetMail)
        {
            IDbCommand objDMC = GlobalFunctions.CreateCommand();
            objDMC.CommandText = "SELECT * FROM KYC_MSETTING WHERE STATUS='Y'";
            DataTable dt = GlobalFunctions.GetDataTable(objDMC);
            NetworkCredential cred = new NetworkCredential(dt.Rows[0]["TOEMAILID"].ToString(), dt.Rows[0]["PASWRD"].ToString());
            SmtpClient sClient = new SmtpClient();
            try
            {
                sClient.Host = dt.Rows[0]["MAILSERVERIP"].ToString();
                // MAILPORT is parsed inside the try, so a non-numeric value ends as a false return
                // rather than an exception.
                sClient.Port = Convert.ToInt32(dt.Rows[0]["MAILPORT"].ToString());
                sClient.EnableSsl = false;
                // Default Windows credentials are turned off, so the TOEMAILID and PASWRD pair
                // from the settings row is what authenticates to the server.
                sClient.UseDefaultCredentials = false;
                sClient.Credentials = cred;
                sClient.Send(NetMail);
                return true;
            }
            catch (Exception)
            {
                // Every send or configuration error inside the try becomes false, and the
                // exception detail is discarded.
                return false;
            }
            finally
            {
                // The message and the client are always disposed, whatever the outcome, so callers
                // must not reuse the message after this call.
                NetMail.Dispose();
                sClient.Dispose();
            }
        }

        /// <summary>
        /// Looks up RMMASTER first and falls back to FRANMASTER by CODE, reading EMAILNO from
        /// whichever row is found. When neither table matches, it shows a message box and returns
        /// "".
        /// </summary>
        public static string getRMEmail(string rmCode)
        {
            string EMAILID = "";
            IDbCommand objDM = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT * FROM  RMMASTER WHERE RMCODE=:PRMCODE";
            GlobalFunctions.AddParameter(objDM, "PRMCODE", rmCode);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            DataRow dtr = null;
            if (dtb.Rows.Count == 0)
            {
                objDM = null;
                DataTable dtb1 = null;
                objDM = GlobalFunctions.CreateCommand();
                objDM.CommandText = "SELECT * FROM  FRANMASTER WHERE CODE=:PCODE";
                GlobalFunctions.AddParameter(objDM, "PCODE", rmCode);
                dtb1 = GlobalFunctions.GetDataTable(objDM);
                DataRow dtr1 = null;
                if (dtb1.Rows.Count == 0)
                {
                    MessageBox.Show("RM/BA Email Id Not Found");
                }
                else
                {
                    dtr1 = dtb1.Rows[0];
                    EMAILID = dtr1["EMAILNO"].ToString();
                }
            }
            else
            {
                dtr = dtb.Rows[0];
                EMAILID = dtr["EMAILNO"].ToString();
            }
            return EMAILID;
        }

        //Get branch for RM/FRAN
        public static string getRMBranch(string rmCode)
        {
            string BRANCH = "GLOBE";
            IDbCommand objDM = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT BRANCH FROM  RMMASTER WHERE RMCODE=:PRMCODE";
            GlobalFunctions.AddParameter(objDM, "PRMCODE", rmCode);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            DataRow dtr = null;
            if (dtb.Rows.Count == 0)
            {
                objDM = null;
                DataTable dtb1 = null;
                objDM = GlobalFunctions.CreateCommand();
                objDM.CommandText = "SELECT BRANCHNAME BRANCH FROM  FRANMASTER WHERE CODE=:PCODE  ";
                GlobalFunctions.AddParameter(objDM, "PCODE", rmCode);
                dtb1 = GlobalFunctions.GetDataTable(objDM);
                DataRow dtr1 = null;
                if (dtb1.Rows.Count == 0)
                {
                }
                else
                {
                    dtr1 = dtb1.Rows[0];
                    BRANCH = dtr1["BRANCH"].ToString();
                }
            }
            else
            {
                dtr = dtb.Rows[0];
                BRANCH = dtr["BRANCH"].ToString();
            }
            return BRANCH;
        }

        /// <summary>
        /// Returns RM_BACODE from the KYC_REG row for the registration number, or "" when no row
        /// exists.
        /// </summary>
        public static string getRMCode(string RegNo)
        {
            string RMID = "";
            IDbCommand objDM = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT RM_BACODE FROM  KYC_REG WHERE REG_NO=:PREG_NO";
            GlobalFunctions.AddParameter(objDM, "PREG_NO", RegNo);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            DataRow dtr = null;
            if (dtb.Rows.Count != 0)
            {
                dtr = dtb.Rows[0];
                RMID = dtr["RM_BACODE"].ToString();
            }
            else
            {
                RMID = "";
            }
            return RMID;
        }
        #endregion

        #region "Xml To DataTable..."
        //Convert XML To DataTable
        public static DataTable XElementToDataTable(XElement element)
        {
            DataTable ret = null;
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(element.ToString()));
            ret = ds.Tables[0];
            return ret;
        }
        #endregion

        #region "Aligning Grid Columns"
        /// <summary>
        /// Adds one bound text column per DataTable column, matched by DataPropertyName, before
        /// setting DataSource. Existing grid columns are not cleared, so a second call on the same
        /// grid adds another set.
        /// </summary>
        public static void AlignmentGrid(DataTable tbl, DataGridView grdvw)
        {
            foreach (DataColumn dc in tbl.Columns)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.DataPropertyName = dc.ColumnName;
                column.HeaderText = dc.ColumnName;
                if (dc.DataType == typeof(DateTime))
                {
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                    // Dates use the application-wide GlobalVariable.DateFormat.
                    column.DefaultCellStyle.Format = GlobalVariable.DateFormat;
                }
                else if (dc.DataType == typeof(int) || dc.DataType == typeof(long) || dc.DataType == typeof(short))
                {
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                }
                else if (dc.DataType == typeof(double) || dc.DataType == typeof(float) || dc.DataType == typeof(decimal))
                {
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                    // Floating and decimal values show two places; for example, 3.456 displays as
                    // "3.46".
                    column.DefaultCellStyle.Format = "0.00";
                }
                grdvw.Columns.Add(column);
            }
            grdvw.DataSource = tbl;
        }
        #endregion

        #region DPName

        /// <summary>
        /// Counts matching DPMASTER rows first and reads DPNAME only when the count is non-zero. No
        /// match gives "".
        /// </summary>
        public static string DPName(string DPID)
        {
            string stbQuery = string.Empty;
            IDbCommand objDM = null;
            DataTable dtb = null;
            objDM = GlobalFunctions.CreateCommand();
            dtb = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "select count(*) from DPMASTER where DPCODE = :PDPCODE";
            GlobalFunctions.AddParameter(objDM, "PDPCODE", DPID);
            dtb = GlobalFunctions.GetDataTable(objDM);
            string retVal = "";
            // count(*) always returns one row, so Rows[0] is present even when no DP matches.
            if (Convert.ToInt32(dtb.Rows[0][0]) != 0)
            {
                dtb = null;
                stbQuery = null;
                stbQuery = "select * from DPMASTER where DPCODE = :PDPCODE";
                objDM.CommandText = stbQuery;
                GlobalFunctions.AddParameter(objDM, "PDPCODE", DPID);
                dtb = GlobalFunctions.GetDataTable(objDM);

                if (dtb != null)
                {
                    DataRow dtr = dtb.Rows[0];
                    retVal = dtr["DPNAME"].ToString();
                }
            }
            return retVal;
        }

        #endregion

        #region "getExchangeCode"

        /// <summary>
        /// exchange is a column name, which cannot be a bind parameter, so it is concatenated into
        /// the SQL. It is first required to match an identifier pattern. "NSE_CODE" passes, while
        /// "NSE;" or "1X" fails and returns "". The same name is then used to read the column from
        /// the result row.
        /// </summary>
        public static string getExchangeCode(string exchange, string type, string codes)
        {
            string stbQuery = string.Empty;
            IDbCommand objDM = null;
            DataTable dtb = null;
            objDM = GlobalFunctions.CreateCommand();
            dtb = null;
            string Ecode = "";
            if (string.IsNullOrEmpty(exchange) || !Regex.IsMatch(exchange, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                return Ecode;
            }
            stbQuery = "select " + exchange + " from KYC_CODES where TYPE=:PTYPE AND CODE = :PCODE";
            objDM.CommandText = stbQuery;
            GlobalFunctions.AddParameter(objDM, "PTYPE", type);
            GlobalFunctions.AddParameter(objDM, "PCODE", codes);
            dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count != 0)
            {
                DataRow dtr = dtb.Rows[0];
                Ecode = dtr[exchange].ToString();
            }
            return Ecode;
        }

        #endregion

        #region "Compare 2 Feilds"
        /// <summary>
        /// Compares string forms, so the int 5 and the string "5" are equal. ToString on a null
        /// argument throws.
        /// </summary>
        public static bool check2FeildEqual(object A, object B)
        {
            if (A.ToString() == B.ToString())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "Compare 3 Feilds"
        /// <summary>
        /// Trims before comparing, so " A", "A " and "A" are all equal. B is compared to both A and
        /// C.
        /// </summary>
        public static bool check3FeildEqual(object A, object B, object C)
        {
            if (A.ToString().Trim() == B.ToString().Trim() && B.ToString().Trim() == C.ToString().Trim())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "Compare 2 Feilds"
        /// <summary>
        /// Ordinal string equality. Two nulls are equal, while null and "" are not.
        /// </summary>
        public static bool check2FeildDataBase(string A, string B)
        {
            if (A == B)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "Mid String"
        /// <summary>
        /// Start is zero-based. A null or empty Str is returned unchanged. A non-positive Length, a
        /// negative Start, or a Start past the end gives "".
        /// </summary>
        public static string Mid(string Str, int Start, int Length)
        {
            if (String.IsNullOrEmpty(Str))
            {
                return Str;
            }

            if (Length <= 0 || Start < 0)
            {
                return String.Empty;
            }

            int totalLength = Str.Length;
            if (Start >= totalLength)
            {
                return String.Empty;
            }
            else
            {
                // A long request is clamped to the string's end. For example, "ABCDE" with Start 3
                // and Length 5 gives 3+5+1=9 > 5, so Substring(3,2) returns "DE". "ABCDE" with
                // Start 0 and Length 2 gives 3 ≤ 5, so it returns "AB".
                if ((Start + Length + 1) > (totalLength))
                {
                    return Str.Substring(Start, (totalLength - Start));
                }
                else
                {
                    return Str.Substring(Start, Length);
                }
            }
        }
        #endregion

        #region "UCC State Code"

        /// <summary>
        /// Returns "" only when both arguments are empty. City and State are uppercased, so the
        /// citystate table is expected to hold uppercase names.
        /// </summary>
        public static string GetUCCStateCode(string City, string State)
        {
            if (String.IsNullOrEmpty(City) && String.IsNullOrEmpty(State))
            {
                return string.Empty;
            }
            IDbCommand objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT CODE FROM citystate WHERE CITY = :PCITY AND STATE = :PSTATE";
            GlobalFunctions.AddParameter(objDM, "PCITY", City.ToUpper());
            GlobalFunctions.AddParameter(objDM, "PSTATE", State.ToUpper());
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count > 0)
            {
                return dtb.Rows[0][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region "Get Stamp State and GST Code"

        /// <summary>
        /// Every path returns a string containing "~". The query concatenates two columns into one,
        /// so code "A1" with stateid "7" returns "A1~7". An empty State, or no matching row,
        /// returns "~" alone.
        /// </summary>
        public static string GetStampAndGSTStateCode(string State)
        {
            if (String.IsNullOrEmpty(State))
            {
                return "~";
            }
            IDbCommand objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT code||'~'||stateid code  FROM SYSADM.STATEMST where NAME = :PNAME";
            GlobalFunctions.AddParameter(objDM, "PNAME", State.ToUpper());
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count > 0)
            {
                return dtb.Rows[0][0].ToString();
            }
            else
            {
                return string.Empty + "~" + string.Empty;
            }
        }

        #endregion

        #region "Fetch DP Name"

        /// <summary>
        /// Reads DPNAME from the DPMASTER row for the DP id in a single query, or returns "" when
        /// none matches.
        /// </summary>
        public static string GetDpName(string Dpid)
        {
            string retVal = string.Empty;
            IDbCommand objDM = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "SELECT * FROM  DPMASTER WHERE DPCODE=:PDPCODE";
            GlobalFunctions.AddParameter(objDM, "PDPCODE", Dpid);
            DataTable dtb = GlobalFunctions.GetDataTable(objDM);
            if (dtb.Rows.Count == 0)
            {
            }
            else
            {
                retVal = dtb.Rows[0]["DPNAME"].ToString();
            }
            return retVal;
        }
        #endregion


        #region "Update Kyc Codes"
        /// <summary>
        /// Inserts a KYC_CODES row only when no row with this TYPE and CODE exists. An existing row
        /// is left as it is, so Pcode and Des are stored only on the first insert.
        /// </summary>
        public static void UpdateKycCodes(string Type,string Code,string Pcode,string Des)
        {
            IDbCommand objDM = null;
            DataTable dtb = null;
            objDM = GlobalFunctions.CreateCommand();
            objDM.CommandText = "select count(*) from KYC_CODES where TYPE=:PTYPE AND CODE=:PCODE";
            GlobalFunctions.AddParameter(objDM, "PTYPE", Type);
            GlobalFunctions.AddParameter(objDM, "PCODE", Code);
            dtb = GlobalFunctions.GetDataTable(objDM);
            if (Convert.ToInt32(dtb.Rows[0][0]) == 0)
            {
                objDM = null;
                objDM = GlobalFunctions.CreateCommand();
                objDM.CommandText = "INSERT INTO KYC_CODES (TYPE,PCODE,CODE,DES) VALUES  (:PTYPE,:PPCODE,:PCODE,:PDES)";
                GlobalFunctions.AddParameter(objDM, "PTYPE", Type);
                GlobalFunctions.AddParameter(objDM, "PPCODE", Pcode);
                GlobalFunctions.AddParameter(objDM, "PCODE", Code);
                GlobalFunctions.AddParameter(objDM, "PDES", Des);
                GlobalFunctions.ExecuteNonQuery(objDM);
            }
        }
        #endregion
    }
}
