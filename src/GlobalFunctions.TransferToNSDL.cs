/*
 * Copies one client registration from the KYC tables into the NSDL back-office tables, which are
 * reached through a database link. The KYC_MASTER row for the registration is read first. The
 * method stops if that row is missing, or if an ACCOUNTOPEN row with the same NSDL-prefixed form
 * number already exists. Otherwise it inserts one ACCOUNTOPEN row, copies the registration's
 * KYC_NOMINEEMASTER data onto it and into the NOMINEE table, and calls updatesegmentDate. The
 * steps must run in that order, because each later statement finds its row by the form number the
 * insert wrote.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using RestSharp;
using Ionic.Zip;
using Ionic.Zlib;
using Microsoft.CSharp;
using System.Data.OleDb;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Utility
{
    public partial class GlobalFunctions
    {

        /// <summary>
        /// Returns false only when KYC_MASTER has no row for RegNo. An already-transferred
        /// registration and a completed transfer both return true, so a caller can't tell them
        /// apart by the result alone. Both early exits show a message box first. Nothing in this
        /// method catches exceptions, so a failing query, conversion or statement reaches the
        /// caller. Statements that already ran before the failure stay as they are, since this
        /// method issues no rollback.
        /// </summary>
        public static bool TransferToNSDL(string scode, string RegNo)
        {
            bool blnFlag = false;

            #region Checking Existance in registration Master

            // This one variable is recreated with CreateCommand before every select, insert and
            // update in the method. Each statement therefore starts with its own fresh parameter
            // list and never reuses an earlier command.
            IDbCommand delCommand = null;
            delCommand = CreateCommand();
            delCommand.CommandText = @"SELECT * FROM KYC_MASTER WHERE REG_NO = :PREG_NO";
            AddParameter(delCommand, "PREG_NO", RegNo);
            DataTable dt = GetDataTable(delCommand);
            string str;

            string occupationCode;
            DataRow dRow;

            // The lookup filters on REG_NO alone and only Rows[0] is used below. If several rows
            // shared one REG_NO, the others would be ignored.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Registration " + RegNo + " Not Found in KYC Master");
                return false;
            }
            else
            {
                dRow = dt.Rows[0];
            }

            #endregion

            #region Checking Duplicacy of Registration No/DP ID

            delCommand = null;
            delCommand = CreateCommand();
            // The schema and link names are concatenated into the SQL text because bind variables
            // can't name database objects; only the form number is bound. This check uses "NSDL"
            // plus the raw RegNo argument. The insert below builds FORMNO from the REG_NO column
            // passed through GetDatabaseValue. Both forms must give the same text, or this guard
            // won't catch a repeat transfer.
            delCommand.CommandText = "SELECT * FROM " + GlobalVariable.NsdlUser + ".ACCOUNTOPEN@" + GlobalVariable.NsdlLink + " WHERE FORMNO = :PFORMNO ";
            AddParameter(delCommand, "PFORMNO", "NSDL" + RegNo);
            DataTable dt1 = GetDataTable(delCommand);
            string insertSql;

            // An existing form number counts as success. The method returns true without
            // inserting, without touching nominee data and without calling updatesegmentDate.
            if (dt1.Rows.Count > 0)
            {
                MessageBox.Show("DP ID Already Found in Backoffice");
                return true;
            }
            else
            {
                blnFlag = true;
                // The column list and the VALUES list are matched by position. A new column
                // therefore needs an entry at the same place in both lists, plus an AddParameter
                // call below; every placeholder here currently has one. ENTRYdate takes SYSDATE.
                // BANK_AC_TYPE, STAND_INST, ESTATEMENT, type, ADD_PREF_FLAG, FH_SMS, FH_PAN_FLAG
                // and POATYPE take fixed literals rather than values from the KYC row. The four
                // date placeholders are parsed with TO_DATE and the DD-MM-YYYY mask.
                insertSql = "INSERT INTO " + GlobalVariable.NsdlUser + ".ACCOUNTOPEN@" + GlobalVariable.NsdlLink + " " +
                    "(FORMNO, FH_NAME,LOCAL_ADD1,LOCAL_ADD2,LOCAL_ADD3,LOCAL_ADD4,LOCAL_PIN_CODE, " +
                    "LOCAL_PHONE,FH_mobile,ENTRYdate,FH_Email,bank_NAME,BANK_AC_NO,bank_ADD1,  " +
                    "bank_ADD2,bank_ADD3,bank_ADD4,BANK_PIN_CODE,UID1,dob,FH_PANNO,FH_FATHER,MICR_CODE, " +
                    "IFSC_CODE,OCCUPATION,SHORT_NAME,BANK_AC_TYPE,STAND_INST, " +
                    "ESTATEMENT,type,Subtype,ADD_PREF_FLAG,FH_SMS,FH_PAN_FLAG,CORR_ADD1,CORR_ADD2,CORR_ADD3,CORR_ADD4,CORR_PIN_CODE,   " +
                    "SH_NAME,SH_PANNO,UID2,TH_NAME,TH_PANNO,UID3,FH_POA, " +
                    "POAID,POATYPE,FHDOB,SHDOB,THDOB,SH_MOBILE,TH_MOBILE,SH_EMAIL,TH_EMAIL,SH_FATHER,TH_FATHER,MOBFAMILYFLAG1,EMAILFAMILYFLAG1,DEMATACCOUNT, " +
                    "SH_PAN_FLAG,SH_SMS,TH_PAN_FLAG,TH_SMS,STAMPPAPER) " +
                    "VALUES ( :PFORMNO,:PFH_NAME,:PLOCAL_ADD1,:PLOCAL_ADD2,:PLOCAL_ADD3,:PLOCAL_ADD4,:PLOCAL_PIN_CODE, " +
                    ":PLOCAL_PHONE,:PFH_mobile,SYSDATE,:PFH_Email,:Pbank_NAME,:PBANK_AC_NO,:Pbank_ADD1, " +
                    ":Pbank_ADD2,:Pbank_ADD3,:Pbank_ADD4,:PBANK_PIN_CODE,:PUID1,TO_DATE(:Pdob,'DD-MM-YYYY'),:PFH_PANNO,:PFH_FATHER,:PMICR_CODE, " +
                    ":PIFSC_CODE,:POCCUPATION,:PSHORT_NAME,'10','Y','Y','01',:PSubtype,'Y','Y','Y',:PCORR_ADD1,:PCORR_ADD2,:PCORR_ADD3,:PCORR_ADD4,:PCORR_PIN_CODE, " +
                    ":PSH_NAME,:PSH_PANNO,:PUID2,:PTH_NAME,:PTH_PANNO,:PUID3,:PFH_POA, " +
                    ":PPOAID,'C', TO_DATE(:PFHDOB,'DD-MM-YYYY'),TO_DATE(:PSHDOB,'DD-MM-YYYY'),TO_DATE(:PTHDOB,'DD-MM-YYYY'),:PSH_MOBILE,:PTH_MOBILE,:PSH_EMAIL,:PTH_EMAIL,:PSH_FATHER,:PTH_FATHER,:PMOBFAMILYFLAG1,:PEMAILFAMILYFLAG1,:PDEMATACCOUNT, " +
                    ":PSH_PAN_FLAG,:PSH_SMS,:PTH_PAN_FLAG,:PTH_SMS,:PSTAMPPAPER )";
            }

            #endregion

            #region Inserting Values in NSDL Database

            // The insert has its own command, separate from the lookup command. Parameters are
            // added to it across the rest of this region, and it runs only once all of them are
            // bound.
            IDbCommand insCommand = CreateCommand();
            insCommand.CommandText = insertSql;

            string firstName = "";
            string middleName = "";
            string Stat;
            string SName;
            string SN2;
            string lastName = "";

            string CADD3 = "";
            string CCity = "";


            // CLIENTNAME is trimmed before it is split, so leading or trailing spaces don't create
            // empty words at the ends.
            SName = dRow["CLIENTNAME"].ToString().Trim();

            // The name is split on single spaces, and only the first word (firstName) reaches
            // PSHORT_NAME below. For "RAM KUMAR SINGH", firstName is "RAM". Because of the lastName
            // fallback, a two-word name such as "RAM KUMAR" ends with lastName "KUMAR" and middleName
            // empty. Repeated spaces create empty words that still count as positions.
            string[] nameParts = SName.Split(' ');
            int a = 0;

            foreach (string namePart in nameParts)
            {
                a = 1 + a;

                if (a == 1)
                {
                    firstName = namePart;
                }

                if (a == 2)
                {
                    middleName = namePart;
                }

                if (a > 2)
                {
                    // Words after the second are prepended, so their order is reversed. "A B C D"
                    // gives lastName "D C ", with a trailing space.
                    lastName = namePart + " " + lastName;
                }
            }

            if (lastName == "")
            {
                lastName = middleName;
                middleName = "";
            }
            Stat = "";

            // A PSTATE of "09" is matched as a code and becomes the fixed text "DELHI". Any other
            // state, including an empty one, becomes PCITY followed by the upper-cased text
            // GetValueByCode returns for that state under "11". That text sits in parentheses with
            // no space before them: if the lookup returned "abc", PCITY "PANAJI" gives
            // "PANAJI(ABC)".
            if (dRow["PSTATE"].ToString() != "09")
            {
                Stat = dRow["PCITY"].ToString() + "(" + GetValueByCode("11", dRow["PSTATE"].ToString()).ToUpper() + ")";
            }
            else
            {
                Stat = "DELHI";
            }

            // FORMNO is "NSDL" placed before the registration number. The ACCOUNTOPEN update in
            // the nominee section uses this same key to find the row.
            AddParameter(insCommand, "PFORMNO", "NSDL" + GetDatabaseValue(dRow["REG_NO"], 11));
            AddParameter(insCommand, "PFH_NAME", GetDatabaseValue(dRow["CLIENTNAME"], 101).Trim());
            AddParameter(insCommand, "PLOCAL_ADD1", GetDatabaseValue(dRow["PADD"], 46));
            AddParameter(insCommand, "PLOCAL_ADD2", GetDatabaseValue(dRow["PADD2"], 46));
            SN2 = "";
            // PADD3 and PADD4 are joined with one space, without GetDatabaseValue. Two empty parts
            // therefore send a single space, not empty text.
            SN2 = dRow["PADD3"].ToString() + " " + dRow["PADD4"].ToString();
            AddParameter(insCommand, "PLOCAL_ADD3", SN2);
            AddParameter(insCommand, "PLOCAL_ADD4", Stat);
            AddParameter(insCommand, "PLOCAL_PIN_CODE", GetDatabaseValue(dRow["PPIN"], 8));
            string Stat2 = "";

            // Only an UNDER_SCHEME of exactly "04" gives "Y". Any other text gives "N", including
            // an empty column or DBNull, whose ToString is empty.
            if (dRow["UNDER_SCHEME"].ToString() == "04")
            {
                AddParameter(insCommand, "PDEMATACCOUNT", "Y");
            }
            else
            {
                AddParameter(insCommand, "PDEMATACCOUNT", "N");
            }

            string localPhone = "";

            // PLOCAL_PHONE combines the landline and the second mobile. With PHONENO "2345678" and
            // MOBILE2 "9876543210" it becomes "2345678,9876543210", with no 91 prefix. With only
            // MOBILE2 it becomes "919876543210". With no MOBILE2 it is PHONENO as stored, which
            // may be empty.
            if (dRow["MOBILE2"].ToString() != "")
            {
                if (dRow["PHONENO"].ToString() != "")
                {
                    localPhone = dRow["PHONENO"].ToString() + "," + dRow["MOBILE2"].ToString();
                }
                else
                {
                    localPhone = "91" + dRow["MOBILE2"].ToString();
                }
            }
            else
            {
                localPhone = dRow["PHONENO"].ToString();
            }

            AddParameter(insCommand, "PLOCAL_PHONE", localPhone);

            // The primary mobile gets a 91 prefix added to its stored text when present, and stays
            // empty otherwise. It is bound further down as PFH_mobile. A stored value that already
            // begins with 91 is still prefixed: "919876543210" becomes "91919876543210".
            string fhMobile = "";

            if (dRow["MOBILE"].ToString() != "")
            {
                fhMobile = "91" + dRow["MOBILE"].ToString();
            }

            string shPanFlag = "";

            // Each holder flag depends only on whether its column has text. SH_PAN and TH_PAN
            // drive the PAN flags, and SH_MOBILE and TH_MOBILE drive the SMS flags. A DBNull
            // column reads as empty and gives "N". The value's format is not checked.
            if (dRow["SH_PAN"].ToString() != "")
            {
                shPanFlag = "Y";
            }
            else
            {
                shPanFlag = "N";
            }

            AddParameter(insCommand, "PSH_PAN_FLAG", shPanFlag);

            string shSmsFlag = "";

            if (dRow["SH_MOBILE"].ToString() != "")
            {
                shSmsFlag = "Y";
            }
            else
            {
                shSmsFlag = "N";
            }

            AddParameter(insCommand, "PSH_SMS", shSmsFlag);
            string thPanFlag = "";

            if (dRow["TH_PAN"].ToString() != "")
            {
                thPanFlag = "Y";
            }
            else
            {
                thPanFlag = "N";
            }

            AddParameter(insCommand, "PTH_PAN_FLAG", thPanFlag);
            string thSmsFlag = "";

            if (dRow["TH_MOBILE"].ToString() != "")
            {
                thSmsFlag = "Y";
            }
            else
            {
                thSmsFlag = "N";
            }

            AddParameter(insCommand, "PTH_SMS", thSmsFlag);
            AddParameter(insCommand, "PFH_mobile", fhMobile);
            AddParameter(insCommand, "PFH_Email", GetDatabaseValue(dRow["EMAIL"], 151));
            AddParameter(insCommand, "Pbank_NAME", GetDatabaseValue(dRow["BANK_NAME1"], 34));
            AddParameter(insCommand, "PBANK_AC_NO", GetDatabaseValue(dRow["BANK_ACNO1"], 26));

            // BANK_ADDRESS1 is read once, without a numeric argument. It is then passed to Mid
            // twice, with start 0 and then start 30, both with length 30, to fill the first two
            // bank address lines. Bank city and state are upper-cased into lines three and four.
            SN2 = GetDatabaseValue(dRow["BANK_ADDRESS1"]);
            AddParameter(insCommand, "Pbank_ADD1", Mid(SN2, 0, 30));
            AddParameter(insCommand, "Pbank_ADD2", Mid(SN2, 30, 30));
            AddParameter(insCommand, "Pbank_ADD3", GetDatabaseValue(dRow["BANKCITY1"], 51).ToUpper());
            AddParameter(insCommand, "Pbank_ADD4", GetDatabaseValue(dRow["BANKSTATE1"], 51).ToUpper());
            AddParameter(insCommand, "PBANK_PIN_CODE", GetDatabaseValue(dRow["BANKPINCODE1"], 51));
            AddParameter(insCommand, "PUID1", GetDatabaseValue(dRow["AADHAR"], 13));

            // Dates are read through GetDatabaseValue with GlobalVariable.DateFormat and bound as
            // text. The SQL parses them with TO_DATE and the DD-MM-YYYY mask, so that format must
            // produce day-month-year with dashes, or the insert fails. When DOB yields empty text,
            // DOI fills the dob column only. FHDOB below is always taken from DOB and can stay
            // empty.
            SN2 = GetDatabaseValue(dRow["DOB"], GlobalVariable.DateFormat);

            if (string.IsNullOrEmpty(SN2))
            {
                SN2 = GetDatabaseValue(dRow["DOI"], GlobalVariable.DateFormat);
            }

            AddParameter(insCommand, "Pdob", SN2);
            AddParameter(insCommand, "PFH_PANNO", GetDatabaseValue(dRow["PAN"], 11));
            AddParameter(insCommand, "PFH_FATHER", GetDatabaseValue(dRow["FATHER_NAME"], 101).Trim());
            AddParameter(insCommand, "PMICR_CODE", GetDatabaseValue(dRow["BANK_MICR1"], 10));
            AddParameter(insCommand, "PIFSC_CODE", GetDatabaseValue(dRow["BANK_IFSC1"], 12));

            str = "";
            occupationCode = "";

            // OCCUPATION is passed through Convert.ToInt32 so that stored text such as "04" and
            // the number 4 both become "4" before the comparisons. A value that can't be converted
            // throws. That stops the method before the ACCOUNTOPEN insert runs.
            if (!(dRow["OCCUPATION"] == null || dRow["OCCUPATION"] == DBNull.Value))
            {
                str = Convert.ToInt32(dRow["OCCUPATION"]).ToString();
            }

            // These are separate ifs over distinct values, so at most one of them sets
            // occupationCode. The mapping is: 1, 2 and 3 to "01"; 4 to "05"; 5 to "06"; 6 to "07";
            // 7 and 99 to "08"; 8 to "03"; 9 to "02". Any other number, or a DBNull column, leaves
            // the code empty.
            if (str == "1" || str == "2" || str == "3")
            {
                occupationCode = "01";
            }

            if (str == "4")
            {
                occupationCode = "05";
            }

            if (str == "5")
            {
                occupationCode = "06";
            }

            if (str == "6")
            {
                occupationCode = "07";
            }

            if (str == "7")
            {
                occupationCode = "08";
            }

            if (str == "8")
            {
                occupationCode = "03";
            }

            if (str == "9")
            {
                occupationCode = "02";
            }

            if (str == "99")
            {
                occupationCode = "08";
            }

            CCity = "";

            // The correspondence address is tested by city name, unlike the permanent address,
            // which is tested by state code. Any CCITY other than "DELHI", in any letter case,
            // gets " (STATE)" appended, with a space before the parenthesis. A Delhi city is sent
            // as stored.
            if (dRow["CCITY"].ToString().ToUpper() != "DELHI")
            {
                CCity = dRow["CCITY"].ToString() + " (" + GetValueByCode("11", dRow["CSTATE"].ToString()).ToUpper() + ")";
            }
            else
            {
                CCity = dRow["CCITY"].ToString();
            }

            AddParameter(insCommand, "POCCUPATION", occupationCode);
            // Only the first word of the client name is sent as the short name. For "RAM KUMAR
            // SINGH" that is "RAM".
            AddParameter(insCommand, "PSHORT_NAME", GetDatabaseValue(firstName, 101));
            AddParameter(insCommand, "PSubtype", GetDatabaseValue(dRow["CATEGORY"], 11));
            AddParameter(insCommand, "PCORR_ADD1", GetDatabaseValue(dRow["CADD"], 36));
            AddParameter(insCommand, "PCORR_ADD2", GetDatabaseValue(dRow["CADD2"], 36));

            CADD3 = "";
            // CADD3 and CADD4 are joined the same way as the permanent address, so two empty parts
            // send a single space.
            CADD3 = dRow["CADD3"].ToString() + " " + dRow["CADD4"].ToString();
            AddParameter(insCommand, "PCORR_ADD3", CADD3);
            AddParameter(insCommand, "PCORR_ADD4", CCity);
            AddParameter(insCommand, "PCORR_PIN_CODE", GetDatabaseValue(dRow["CPIN"], 8));
            // Second and third holder values are sent as read. When a holder is absent, these
            // columns receive empty text and the matching flags above are "N".
            AddParameter(insCommand, "PSH_NAME", GetDatabaseValue(dRow["SH_NAME"], 100));
            AddParameter(insCommand, "PSH_PANNO", GetDatabaseValue(dRow["SH_PAN"], 11));
            AddParameter(insCommand, "PUID2", GetDatabaseValue(dRow["SH_UID"], 13));

            AddParameter(insCommand, "PTH_NAME", GetDatabaseValue(dRow["TH_NAME"], 100));
            AddParameter(insCommand, "PTH_PANNO", GetDatabaseValue(dRow["TH_PAN"], 12));
            AddParameter(insCommand, "PUID3", GetDatabaseValue(dRow["TH_UID"], 13));

            SN2 = "";
            // PFH_POA is "Y" only when POA_FLAG is "Y", POA_STATUS is exactly "Accept" and POAID
            // is not DBNull. The "Accept" test is case-sensitive, and every other path sends "N".
            // PPOAID is bound after the branches. In the "Y" case it holds Mid of POAID with start
            // 0 and length 8; otherwise it holds empty text.
            if (dRow["POA_FLAG"].ToString() == "Y")
            {
                if (dRow["POA_STATUS"].ToString() == "Accept")
                {
                    if (!(dRow["POAID"] == null || dRow["POAID"] == DBNull.Value))
                    {
                        SN2 = Mid(dRow["POAID"].ToString(), 0, 8);
                        AddParameter(insCommand, "PFH_POA", "Y");
                    }
                    else
                    {
                        AddParameter(insCommand, "PFH_POA", "N");
                    }
                }
                else
                {
                    AddParameter(insCommand, "PFH_POA", "N");
                }
            }
            else
            {
                AddParameter(insCommand, "PFH_POA", "N");
            }
            AddParameter(insCommand, "PPOAID", SN2);

            // The three holder dates use the same DateFormat text and TO_DATE mask as dob. An
            // absent holder's date is bound as empty text, which Oracle treats as NULL, so TO_DATE
            // stores no date for it.
            SN2 = GetDatabaseValue(dRow["DOB"], GlobalVariable.DateFormat);
            AddParameter(insCommand, "PFHDOB", SN2);

            SN2 = GetDatabaseValue(dRow["SH_DOB"], GlobalVariable.DateFormat);
            AddParameter(insCommand, "PSHDOB", SN2);

            SN2 = GetDatabaseValue(dRow["TH_DOB"], GlobalVariable.DateFormat);
            AddParameter(insCommand, "PTHDOB", SN2);

            AddParameter(insCommand, "PSH_MOBILE", GetDatabaseValue(dRow["SH_MOBILE"], 100));
            AddParameter(insCommand, "PTH_MOBILE", GetDatabaseValue(dRow["TH_MOBILE"], 100));
            AddParameter(insCommand, "PSH_EMAIL", GetDatabaseValue(dRow["SH_EMAIL"], 100));
            AddParameter(insCommand, "PTH_EMAIL", GetDatabaseValue(dRow["TH_EMAIL"], 100));
            AddParameter(insCommand, "PSH_FATHER", GetDatabaseValue(dRow["SH_FNAME"], 100));
            AddParameter(insCommand, "PTH_FATHER", GetDatabaseValue(dRow["TH_FNAME"], 100));
            AddParameter(insCommand, "PSTAMPPAPER", GetDatabaseValue(dRow["DP_STAMP"], 100));


            // The family flag is "N" only when REL_MOBILE is exactly "01". An empty or DBNull
            // value gives "Y". REL_EMAIL below follows the same rule.
            if (dRow["REL_MOBILE"].ToString() != "01")
            {
                AddParameter(insCommand, "PMOBFAMILYFLAG1", "Y");
            }
            else
            {
                AddParameter(insCommand, "PMOBFAMILYFLAG1", "N");
            }

            if (dRow["REL_EMAIL"].ToString() != "01")
            {
                AddParameter(insCommand, "PEMAILFAMILYFLAG1", "Y");
            }
            else
            {
                AddParameter(insCommand, "PEMAILFAMILYFLAG1", "N");
            }


            // The account row is written here, before any nominee statement. The ACCOUNTOPEN
            // update that follows finds this row by FORMNO, so it would match nothing if it ran
            // first.
            ExecuteNonQuery(insCommand);

            #endregion

            #region Insert Nominee and Garduin

            delCommand = null;
            delCommand = CreateCommand();
            // Nominee rows come from the local SYSADM schema, not across the link. The lookup key
            // is the REG_NO column value, not the RegNo argument. The SELECT has no ORDER BY, so
            // DT.Rows[0] is whichever row the database returns first.
            delCommand.CommandText = @"SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
            AddParameter(delCommand, "PREG_NO", dRow["REG_NO"].ToString());
            DataTable DT = GetDataTable(delCommand);
            // With no nominee rows, this whole block is skipped. The ACCOUNTOPEN nominee and
            // guardian columns are then not set, since the insert above doesn't name them.
            if (DT.Rows.Count > 0)
            {
                DataRow DR = DT.Rows[0];

                delCommand = null;
                delCommand = CreateCommand();
                // Only the first nominee row's data is copied onto ACCOUNTOPEN, and NG_IND is set
                // to the literal 'N'. The nominee name is bound as plain ToString text, while most
                // of the other values go through GetDatabaseValue.
                delCommand.CommandText = "UPDATE " + GlobalVariable.NsdlUser + ".ACCOUNTOPEN@" + GlobalVariable.NsdlLink + " SET NG_NAME=:PNG_NAME,NOM_ADD1=:PNOM_ADD1,NOM_ADD2=:PNOM_ADD2,NOM_ADD3=:PNOM_ADD3,NOM_ADD4=:PNOM_ADD4,NOM_PIN_CODE=:PNOM_PIN_CODE,NOMINEE_MINOR_IND=:PNOMINEE_MINOR_IND,  MNG_NAME=:PMNG_NAME,MNG_ADD1=:PMNG_ADD1,MNG_ADD2=:PMNG_ADD2,MNG_ADD3=:PMNG_ADD3,MNG_ADD4=:PMNG_ADD4,  MNG_PIN_CODE=:PMNG_PIN_CODE,NOM_PANNO=:PNOM_PANNO,NOM_MOBILENO=:PNOM_MOBILENO,NOM_EMAILNO=:PNOM_EMAILNO,  NOM_AADHARNO=:PNOM_AADHARNO,MNG_PANNO=:PMNG_PANNO,MNG_MOBILENO=:PMNG_MOBILENO,MNG_EMAILNO=:PMNG_EMAILNO,MNG_AADHARNO=:PMNG_AADHARNO,NG_IND='N' WHERE FORMNO=:PFORMNO";
                AddParameter(delCommand, "PFORMNO", "NSDL" + GetDatabaseValue(dRow["REG_NO"], 11));
                AddParameter(delCommand, "PNG_NAME", DR["NOM_NAME"].ToString());

                string acNomAdd1 = "";
                string acNomAdd2 = "";
                string acNomAdd3 = "";
                string acNomAdd4 = "";
                string acNomCountry = "";
                string Rnom_ADDRESS = DR["NOM_ADDRESS"].ToString().Trim();
                // NOM_ADDRESS is split on commas, and the parts are not trimmed. "12 MAIN ROAD,
                // SECTOR 5, NOIDA, UP, INDIA" gives ADD1 "12 MAIN ROAD", ADD2 " SECTOR 5", ADD3 "
                // NOIDA" and ADD4 " UP", with each part after the first keeping its leading space.
                // Only the first four parts reach NOM_ADD1 to NOM_ADD4. An address without commas
                // lands whole in ADD1.
                string[] acNomAddressParts = Rnom_ADDRESS.Split(',');
                int acNomIndex = 0;

                foreach (string InxnomADDRESS in acNomAddressParts)
                {
                    acNomIndex = 1 + acNomIndex;

                    if (acNomIndex == 1)
                    {
                        acNomAdd1 = InxnomADDRESS;
                    }

                    if (acNomIndex == 2)
                    {
                        acNomAdd2 = InxnomADDRESS;
                    }

                    if (acNomIndex == 3)
                    {
                        acNomAdd3 = InxnomADDRESS;
                    }

                    if (acNomIndex == 4)
                    {
                        acNomAdd4 = InxnomADDRESS;
                    }

                    if (acNomIndex == 5)
                    {
                        acNomCountry = InxnomADDRESS;
                    }
                }

                AddParameter(delCommand, "PNOM_ADD1", acNomAdd1);
                AddParameter(delCommand, "PNOM_ADD2", acNomAdd2);
                AddParameter(delCommand, "PNOM_ADD3", acNomAdd3);
                AddParameter(delCommand, "PNOM_ADD4", acNomAdd4);
                AddParameter(delCommand, "PNOM_PIN_CODE", GetDatabaseValue(DR["NOM_PIN"], 21));
                AddParameter(delCommand, "PNOM_PANNO", GetDatabaseValue(DR["NOM_PAN"], 21));
                AddParameter(delCommand, "PNOM_EMAILNO", GetDatabaseValue(DR["NOM_EMAIL"], 50));
                AddParameter(delCommand, "PNOM_MOBILENO", GetDatabaseValue(DR["NOM_MOBILE"], 21));
                AddParameter(delCommand, "PNOM_AADHARNO", GetDatabaseValue(DR["NOM_AADHAR"], 21));
                AddParameter(delCommand, "PMNG_NAME", GetDatabaseValue(DR["GRDN_NAME"], 21));

                string acGrdnAdd1 = "";
                string acGrdnAdd2 = "";
                string acGrdnAdd3 = "";
                string acGrdnAdd4 = "";
                string acGrdnCountry = "";
                string Fmng_ADDRESS = DR["GRDN_ADDRESS"].ToString().Trim();
                // The guardian address is cut the same way, on unpadded commas. Its first four
                // parts go to MNG_ADD1 through MNG_ADD4.
                string[] acGrdnAddressParts = Fmng_ADDRESS.Split(',');
                int acGrdnIndex = 0;

                foreach (string InxmngADDRESS in acGrdnAddressParts)
                {
                    acGrdnIndex = 1 + acGrdnIndex;

                    if (acGrdnIndex == 1)
                    {
                        acGrdnAdd1 = InxmngADDRESS;
                    }

                    if (acGrdnIndex == 2)
                    {
                        acGrdnAdd2 = InxmngADDRESS;
                    }

                    if (acGrdnIndex == 3)
                    {
                        acGrdnAdd3 = InxmngADDRESS;
                    }

                    if (acGrdnIndex == 4)
                    {
                        acGrdnAdd4 = InxmngADDRESS;
                    }

                    if (acGrdnIndex == 5)
                    {
                        acGrdnCountry = InxmngADDRESS;
                    }
                }

                AddParameter(delCommand, "PMNG_ADD1", acGrdnAdd1);
                AddParameter(delCommand, "PMNG_ADD2", acGrdnAdd2);
                AddParameter(delCommand, "PMNG_ADD3", acGrdnAdd3);
                AddParameter(delCommand, "PMNG_ADD4", acGrdnAdd4);
                AddParameter(delCommand, "PMNG_PIN_CODE", GetDatabaseValue(DR["GRDN_PIN"], 21));
                AddParameter(delCommand, "PMNG_EMAILNO", GetDatabaseValue(DR["GRDN_EMAIL"], 50));
                AddParameter(delCommand, "PMNG_MOBILENO", GetDatabaseValue(DR["GRDN_MOBILE"], 21));
                // The minor indicator is copied from NOM_MINOR unchanged. The guardian's UID and
                // PAN come from NOM_AADHARGRD and NOM_PANGRD on the same nominee row.
                AddParameter(delCommand, "PNOMINEE_MINOR_IND", GetDatabaseValue(DR["NOM_MINOR"], 21));
                AddParameter(delCommand, "PMNG_AADHARNO", GetDatabaseValue(DR["NOM_AADHARGRD"], 21));
                AddParameter(delCommand, "PMNG_PANNO", GetDatabaseValue(DR["NOM_PANGRD"], 21));
                ExecuteNonQuery(delCommand);

                // Each iteration queries NOMINEE for the client again. If no NOMINEE row exists
                // yet, one is inserted from DR, the first nominee row, whichever dr2 is current.
                // Once the row exists, later iterations only fill the second or third slot from
                // dr2, according to NOM_TYPE. For a new client the first iteration therefore
                // creates the row and later ones update it. If a NOMINEE row already existed
                // before this call, DR's data is not written to NOMINEE at all.
                foreach (DataRow dr2 in DT.Rows)
                {
                    DataTable Dt3 = null;
                    delCommand = null;
                    delCommand = CreateCommand();
                    delCommand.CommandText = @"SELECT * FROM " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " WHERE CLIENTID=:PCLIENTID  ";
                    AddParameter(delCommand, "PCLIENTID", "NSDL" + GetDatabaseValue(dRow["REG_NO"], 11));
                    Dt3 = GetDataTable(delCommand);
                    if (Dt3.Rows.Count == 0)
                    {
                        delCommand = null;
                        delCommand = CreateCommand();
                        // The new NOMINEE row sets only the first-nominee and guardian columns.
                        // The second and third slots are left to the updates in later iterations.
                        delCommand.CommandText = "INSERT INTO " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " (CLIENTID,FIRST_NNAME,FIRST_NDOB,FIRST_NADD1,FIRST_NADD2,FIRST_NADD3,FIRST_NADD4,FIRST_NAADHAR,FIRST_NPAN,FIRST_NMOBILE,FIRST_NEMAIL,  FIRST_NPINCODE,  FIRST_NOM_SHARE,MNG_NAME,MNG_ADD1,MNG_ADD2,MNG_ADD3,MNG_ADD4, NMINOR_IND,MNG_PINCODE,FIRST_NGMOBILE,FIRST_NGEMAIL) VALUES ( :PCLIENTID,:PFIRST_NNAME,:PFIRST_NDOB,:PFIRST_NADD1,:PFIRST_NADD2,:PFIRST_NADD3,:PFIRST_NADD4,:PFIRST_NAADHAR,:PFIRST_NPAN,:PFIRST_NMOBILE,:PFIRST_NEMAIL, :PFIRST_NPINCODE,:PFIRST_NOM_SHARE,:PMNG_NAME,:PMNG_ADD1,:PMNG_ADD2,:PMNG_ADD3,:PMNG_ADD4, :PNMINOR_IND,:PMNG_PINCODE,:PFIRST_NGMOBILE,:PFIRST_NGEMAIL)";
                        // CLIENTID here is "NSDL" plus the RegNo argument. The existence check
                        // above uses the REG_NO column through GetDatabaseValue. Both must give
                        // the same text, or the check never finds this row and every iteration
                        // inserts again.
                        AddParameter(delCommand, "PCLIENTID", "NSDL" + RegNo);
                        AddParameter(delCommand, "PFIRST_NNAME", DR["NOM_NAME"].ToString());

                        // NOM_DOB is bound as the column's ToString text, and the SQL has no
                        // TO_DATE for it, unlike the account dates. If the column holds a date,
                        // that text follows the current culture rather than a fixed mask.
                        AddParameter(delCommand, "PFIRST_NDOB", DR["NOM_DOB"].ToString());

                        string nomAdd1 = "";
                        string nomAdd2 = "";
                        string nomAdd3 = "";
                        string nomAdd4 = "";
                        string nomAddress = DR["NOM_ADDRESS"].ToString().Trim();
                        string[] nomAddressParts = nomAddress.Split(',');
                        int nomIndex = 0;

                        // Only four address parts are taken here, with no fifth part. Anything
                        // after the fourth comma is dropped.
                        foreach (string InxnomADDRESS in nomAddressParts)
                        {
                            nomIndex = 1 + nomIndex;

                            if (nomIndex == 1)
                            {
                                nomAdd1 = InxnomADDRESS;
                            }

                            if (nomIndex == 2)
                            {
                                nomAdd2 = InxnomADDRESS;
                            }

                            if (nomIndex == 3)
                            {
                                nomAdd3 = InxnomADDRESS;
                            }
                            
                            if (nomIndex == 4)
                            {
                                nomAdd4 = InxnomADDRESS;
                            }
                        }

                        AddParameter(delCommand, "PFIRST_NADD1", nomAdd1);
                        AddParameter(delCommand, "PFIRST_NADD2", nomAdd2);
                        AddParameter(delCommand, "PFIRST_NADD3", nomAdd3);
                        AddParameter(delCommand, "PFIRST_NADD4", nomAdd4);
                        AddParameter(delCommand, "PFIRST_NPINCODE", DR["NOM_PIN"].ToString());
                        AddParameter(delCommand, "PFIRST_NAADHAR", DR["NOM_AADHAR"].ToString());
                        AddParameter(delCommand, "PFIRST_NPAN", DR["NOM_PAN"].ToString());
                        AddParameter(delCommand, "PFIRST_NMOBILE", DR["NOM_MOBILE"].ToString());
                        AddParameter(delCommand, "PFIRST_NEMAIL", DR["NOM_EMAIL"].ToString());
                        // PERCNTAGE is passed through as text, so any number format in the source
                        // column reaches FIRST_NOM_SHARE unchanged.
                        AddParameter(delCommand, "PFIRST_NOM_SHARE", DR["PERCNTAGE"].ToString());
                        AddParameter(delCommand, "PMNG_NAME", GetDatabaseValue(DR["GRDN_NAME"], 21));

                        string grdnAdd1 = "";
                        string grdnAdd2 = "";
                        string grdnAdd3 = "";
                        string grdnAdd4 = "";
                        string grdnAddress = DR["GRDN_ADDRESS"].ToString().Trim();
                        string[] grdnAddressParts = grdnAddress.Split(',');
                        int grdnIndex = 0;

                        foreach (string InxmngADDRESS in grdnAddressParts)
                        {
                            grdnIndex = 1 + grdnIndex;

                            if (grdnIndex == 1)
                            {
                                grdnAdd1 = InxmngADDRESS;
                            }

                            if (grdnIndex == 2)
                            {
                                grdnAdd2 = InxmngADDRESS;
                            }

                            if (grdnIndex == 3)
                            {
                                grdnAdd3 = InxmngADDRESS;
                            }

                            if (grdnIndex == 4)
                            {
                                grdnAdd4 = InxmngADDRESS;
                            }
                        }

                        AddParameter(delCommand, "PMNG_ADD1", grdnAdd1);
                        AddParameter(delCommand, "PMNG_ADD2", grdnAdd2);
                        AddParameter(delCommand, "PMNG_ADD3", grdnAdd3);
                        AddParameter(delCommand, "PMNG_ADD4", grdnAdd4);
                        AddParameter(delCommand, "PMNG_PINCODE", DR["GRDN_PIN"].ToString());
                        AddParameter(delCommand, "PFIRST_NGEMAIL", DR["GRDN_EMAIL"].ToString());
                        AddParameter(delCommand, "PFIRST_NGMOBILE", DR["GRDN_MOBILE"].ToString());
                        AddParameter(delCommand, "PNMINOR_IND", DR["NOM_MINOR"].ToString());
                        ExecuteNonQuery(delCommand);

                    }
                    else
                    {
                        // In this branch the NOMINEE row already exists. NOM_TYPE must be exactly
                        // "Nominee 2" or "Nominee 3" to cause a write. Any other value, including
                        // the first nominee's row when it comes up on a later pass, writes
                        // nothing.
                        if (dr2["NOM_TYPE"].ToString() == "Nominee 2")
                        {
                            Dt3 = null;
                            delCommand = null;
                            delCommand = CreateCommand();
                            delCommand.CommandText = @"SELECT * FROM " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " WHERE CLIENTID=:PCLIENTID  ";
                            AddParameter(delCommand, "PCLIENTID", "NSDL" + GetDatabaseValue(dRow["REG_NO"], 11));
                            Dt3 = GetDataTable(delCommand);
                            // This repeats the lookup at the top of the iteration. The update runs
                            // only while the row is present.
                            if (Dt3.Rows.Count != 0)
                            {
                                delCommand = null;
                                delCommand = CreateCommand();
                                // The second slot is filled from dr2, the current row, not from
                                // DR. The guardian name goes to SEC_MINOR_N_GNAME. Unlike the
                                // insert, this statement binds no minor indicator for the slot.
                                delCommand.CommandText = "UPDATE " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " SET SEC_NNAME=:PSEC_NNAME,SEC_NADD1=:PSEC_NADD1,SEC_NADD2=:PSEC_NADD2,SEC_NADD3=:PSEC_NADD3,SEC_NADD4=:PSEC_NADD4,SEC_NPAN=:PSEC_NPAN,SEC_NAADHAR=:PSEC_NAADHAR,SEC_NPINCODE=:PSEC_NPINCODE,SEC_NMOBILE=:PSEC_NMOBILE,  SEC_NEMAIL=:PSEC_NEMAIL,SEC_NG_ADD1=:PSEC_NG_ADD1,SEC_NG_ADD2=:PSEC_NG_ADD2,SEC_NG_ADD3=:PSEC_NG_ADD3,SEC_NG_ADD4=:PSEC_NG_ADD4,  SEC_NG_PINCODE=:PSEC_NG_PINCODE,SEC_NGMOBILE=:PSEC_NGMOBILE,SEC_NGEMAIL=:PSEC_NGEMAIL,SEC_NOM_SHARE=:PSEC_NOM_SHARE,  SEC_MINOR_N_GNAME=:PSEC_MINOR_N_GNAME WHERE CLIENTID=:PCLIENTID";
                                AddParameter(delCommand, "PCLIENTID", "NSDL" + RegNo);
                                AddParameter(delCommand, "PSEC_NNAME", dr2["NOM_NAME"].ToString());

                                string nomAdd1 = "";
                                string nomAdd2 = "";
                                string nomAdd3 = "";
                                string nomAdd4 = "";
                                // This is the same four-part comma split as for the first nominee,
                                // with each part keeping any leading space.
                                string nomAddress = dr2["NOM_ADDRESS"].ToString().Trim();
                                string[] nomAddressParts = nomAddress.Split(',');
                                int nomIndex = 0;

                                foreach (string InxnomADDRESS in nomAddressParts)
                                {
                                    nomIndex = 1 + nomIndex;

                                    if (nomIndex == 1)
                                    {
                                        nomAdd1 = InxnomADDRESS;
                                    }

                                    if (nomIndex == 2)
                                    {
                                        nomAdd2 = InxnomADDRESS;
                                    }

                                    if (nomIndex == 3)
                                    {
                                        nomAdd3 = InxnomADDRESS;
                                    }
                                    
                                    if (nomIndex == 4)
                                    {
                                        nomAdd4 = InxnomADDRESS;
                                    }
                                }

                                AddParameter(delCommand, "PSEC_NADD1", nomAdd1);
                                AddParameter(delCommand, "PSEC_NADD2", nomAdd2);
                                AddParameter(delCommand, "PSEC_NADD3", nomAdd3);
                                AddParameter(delCommand, "PSEC_NADD4", nomAdd4);
                                AddParameter(delCommand, "PSEC_NPINCODE", dr2["NOM_PIN"].ToString());
                                AddParameter(delCommand, "PSEC_NAADHAR", dr2["NOM_AADHAR"].ToString());
                                AddParameter(delCommand, "PSEC_NPAN", dr2["NOM_PAN"].ToString());
                                AddParameter(delCommand, "PSEC_NMOBILE", dr2["NOM_MOBILE"].ToString());
                                AddParameter(delCommand, "PSEC_NEMAIL", dr2["NOM_EMAIL"].ToString());
                                AddParameter(delCommand, "PSEC_NOM_SHARE", dr2["PERCNTAGE"].ToString());
                                AddParameter(delCommand, "PSEC_MINOR_N_GNAME", GetDatabaseValue(dr2["GRDN_NAME"], 21));

                                string grdnAdd1 = "";
                                string grdnAdd2 = "";
                                string grdnAdd3 = "";
                                string grdnAdd4 = "";
                                string grdnAddress = dr2["GRDN_ADDRESS"].ToString().Trim();
                                string[] grdnAddressParts = grdnAddress.Split(',');
                                int grdnIndex = 0;

                                foreach (string InxmngADDRESS in grdnAddressParts)
                                {
                                    grdnIndex = 1 + grdnIndex;

                                    if (grdnIndex == 1)
                                    {
                                        grdnAdd1 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 2)
                                    {
                                        grdnAdd2 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 3)
                                    {
                                        grdnAdd3 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 4)
                                    {
                                        grdnAdd4 = InxmngADDRESS;
                                    }
                                }

                                AddParameter(delCommand, "PSEC_NG_ADD1", grdnAdd1);
                                AddParameter(delCommand, "PSEC_NG_ADD2", grdnAdd2);
                                AddParameter(delCommand, "PSEC_NG_ADD3", grdnAdd3);
                                AddParameter(delCommand, "PSEC_NG_ADD4", grdnAdd4);
                                AddParameter(delCommand, "PSEC_NG_PINCODE", dr2["GRDN_PIN"].ToString());
                                AddParameter(delCommand, "PSEC_NGEMAIL", dr2["GRDN_EMAIL"].ToString());
                                AddParameter(delCommand, "PSEC_NGMOBILE", dr2["GRDN_MOBILE"].ToString());
                                ExecuteNonQuery(delCommand);
                            }
                        }
                        // This is a separate if, not an else-if. A row's NOM_TYPE can equal only
                        // one of the two literal texts, so at most one of these updates runs per
                        // row.
                        if (dr2["NOM_TYPE"].ToString() == "Nominee 3")
                        {
                            Dt3 = null;
                            delCommand = null;
                            delCommand = CreateCommand();
                            delCommand.CommandText = @"SELECT * FROM " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " WHERE CLIENTID=:PCLIENTID  ";
                            AddParameter(delCommand, "PCLIENTID", "NSDL" + GetDatabaseValue(dRow["REG_NO"], 11));
                            Dt3 = GetDataTable(delCommand);
                            if (Dt3.Rows.Count != 0)
                            {
                                delCommand = null;
                                delCommand = CreateCommand();
                                // This mirrors the second-slot update but writes the THIRD_
                                // columns from dr2. Here too no minor indicator is bound, and the
                                // guardian name goes to THIRD_MINOR_N_GNAME.
                                delCommand.CommandText = "UPDATE " + GlobalVariable.NsdlUser + ".NOMINEE@" + GlobalVariable.NsdlLink + " SET THIRD_NNAME=:PTHIRD_NNAME,THIRD_NADD1=:PTHIRD_NADD1,THIRD_NADD2=:PTHIRD_NADD2,THIRD_NADD3=:PTHIRD_NADD3,THIRD_NADD4=:PTHIRD_NADD4,THIRD_NPAN=:PTHIRD_NPAN,THIRD_NAADHAR=:PTHIRD_NAADHAR,THIRD_NPINCODE=:PTHIRD_NPINCODE,THIRD_NMOBILE=:PTHIRD_NMOBILE,  THIRD_NEMAIL=:PTHIRD_NEMAIL,THIRD_NG_ADD1=:PTHIRD_NG_ADD1,THIRD_NG_ADD2=:PTHIRD_NG_ADD2,THIRD_NG_ADD3=:PTHIRD_NG_ADD3,THIRD_NG_ADD4=:PTHIRD_NG_ADD4,  THIRD_NG_PINCODE=:PTHIRD_NG_PINCODE,THIRD_NGMOBILE=:PTHIRD_NGMOBILE,THIRD_NGEMAIL=:PTHIRD_NGEMAIL,THIRD_NOM_SHARE=:PTHIRD_NOM_SHARE,  THIRD_MINOR_N_GNAME=:PTHIRD_MINOR_N_GNAME WHERE CLIENTID=:PCLIENTID";
                                AddParameter(delCommand, "PTHIRD_NNAME", dr2["NOM_NAME"].ToString());
                                AddParameter(delCommand, "PCLIENTID", "NSDL" + RegNo);

                                string nomAdd1 = "";
                                string nomAdd2 = "";
                                string nomAdd3 = "";
                                string nomAdd4 = "";
                                string nomAddress = dr2["NOM_ADDRESS"].ToString().Trim();
                                string[] nomAddressParts = nomAddress.Split(',');
                                int nomIndex = 0;

                                foreach (string InxnomADDRESS in nomAddressParts)
                                {
                                    nomIndex = 1 + nomIndex;

                                    if (nomIndex == 1)
                                    {
                                        nomAdd1 = InxnomADDRESS;
                                    }

                                    if (nomIndex == 2)
                                    {
                                        nomAdd2 = InxnomADDRESS;
                                    }

                                    if (nomIndex == 3)
                                    {
                                        nomAdd3 = InxnomADDRESS;
                                    }

                                    if (nomIndex == 4)
                                    {
                                        nomAdd4 = InxnomADDRESS;
                                    }
                                }

                                AddParameter(delCommand, "PTHIRD_NADD1", nomAdd1);
                                AddParameter(delCommand, "PTHIRD_NADD2", nomAdd2);
                                AddParameter(delCommand, "PTHIRD_NADD3", nomAdd3);
                                AddParameter(delCommand, "PTHIRD_NADD4", nomAdd4);
                                AddParameter(delCommand, "PTHIRD_NPINCODE", dr2["NOM_PIN"].ToString());
                                AddParameter(delCommand, "PTHIRD_NAADHAR", dr2["NOM_AADHAR"].ToString());
                                AddParameter(delCommand, "PTHIRD_NPAN", dr2["NOM_PAN"].ToString());
                                AddParameter(delCommand, "PTHIRD_NMOBILE", dr2["NOM_MOBILE"].ToString());
                                AddParameter(delCommand, "PTHIRD_NEMAIL", dr2["NOM_EMAIL"].ToString());
                                AddParameter(delCommand, "PTHIRD_NOM_SHARE", dr2["PERCNTAGE"].ToString());
                                AddParameter(delCommand, "PTHIRD_MINOR_N_GNAME", GetDatabaseValue(dr2["GRDN_NAME"], 21));

                                string grdnAdd1 = "";
                                string grdnAdd2 = "";
                                string grdnAdd3 = "";
                                string grdnAdd4 = "";
                                string grdnAddress = dr2["GRDN_ADDRESS"].ToString().Trim();
                                string[] grdnAddressParts = grdnAddress.Split(',');
                                int grdnIndex = 0;

                                foreach (string InxmngADDRESS in grdnAddressParts)
                                {
                                    grdnIndex = 1 + grdnIndex;

                                    if (grdnIndex == 1)
                                    {
                                        grdnAdd1 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 2)
                                    {
                                        grdnAdd2 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 3)
                                    {
                                        grdnAdd3 = InxmngADDRESS;
                                    }

                                    if (grdnIndex == 4)
                                    {
                                        grdnAdd4 = InxmngADDRESS;
                                    }
                                }

                                AddParameter(delCommand, "PTHIRD_NG_ADD1", grdnAdd1);
                                AddParameter(delCommand, "PTHIRD_NG_ADD2", grdnAdd2);
                                AddParameter(delCommand, "PTHIRD_NG_ADD3", grdnAdd3);
                                AddParameter(delCommand, "PTHIRD_NG_ADD4", grdnAdd4);
                                AddParameter(delCommand, "PTHIRD_NG_PINCODE", dr2["GRDN_PIN"].ToString());
                                AddParameter(delCommand, "PTHIRD_NGEMAIL", dr2["GRDN_EMAIL"].ToString());
                                AddParameter(delCommand, "PTHIRD_NGMOBILE", dr2["GRDN_MOBILE"].ToString());
                                ExecuteNonQuery(delCommand);
                            }
                        }
                    }
                }
            }
            #endregion

            // This call is reached only after a new ACCOUNTOPEN row was inserted, whether or not
            // any nominee rows existed. The duplicate path returns before it.
            updatesegmentDate(RegNo, "03");
            return true;
        }
    }
}
