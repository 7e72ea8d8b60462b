/*
 * Static helpers on the shared GlobalFunctions class. They map state names to two-digit codes,
 * seed per-client commodity setup rows in the COMM schema, look up KYC code descriptions and
 * client codes, parse numeric strings, read a file into bytes and show XML in a grid. The database
 * methods all follow one pattern: CreateCommand, then AddParameter with a name matching each
 * colon-prefixed placeholder, then GetDataTable or ExecuteNonQuery. Each of the three seeding
 * methods first runs a count query and inserts only when it finds zero rows for the client, so a
 * repeat call after a successful insert adds nothing.
 */
#region NameSpaces

using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Linq;

using System.Xml.Linq;
#endregion
namespace Utility
{
    /// <summary>
    /// This class contains all the function to be used in entire application.
    /// </summary>
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Upper-cases the input and compares it against a fixed chain of literal names, so the
        /// whole name must match exactly, including spelling variants such as "&amp;" versus "AND"
        /// and any spaces. For example, "goa" becomes "GOA" and returns "10". The codes are not in
        /// alphabetical order of name, and several are not assigned at all. A null name throws on
        /// ToUpper.
        /// </summary>
        public static string StateListCode(string sname)
        {
            string stateCode = "";
            if (sname.ToUpper() == "ANDAMAN & NICOBAR ISLANDS")
            {
                stateCode = "01";
            }
            else if (sname.ToUpper() == "ANDHRA PRADESH")
            {
                stateCode = "02";
            }
            else if (sname.ToUpper() == "ARUNACHAL PRADESH")
            {
                stateCode = "03";
            }
            else if (sname.ToUpper() == "ASSAM")
            {
                stateCode = "04";
            }
            else if (sname.ToUpper() == "BIHAR")
            {
                stateCode = "05";
            }
            else if (sname.ToUpper() == "CHANDIGARH")
            {
                stateCode = "06";
            }
            else if (sname.ToUpper() == "DELHI")
            {
                stateCode = "09";
            }
            else if (sname.ToUpper() == "GOA")
            {
                stateCode = "10";
            }
            else if (sname.ToUpper() == "GUJARAT")
            {
                stateCode = "11";
            }
            else if (sname.ToUpper() == "HARYANA")
            {
                stateCode = "12";
            }
            else if (sname.ToUpper() == "HIMACHAL PRADESH")
            {
                stateCode = "13";
            }
            else if (sname.ToUpper() == "KARNATAKA")
            {
                stateCode = "15";
            }
            else if (sname.ToUpper() == "KERALA")
            {
                stateCode = "16";
            }
            else if (sname.ToUpper() == "MADHYA PRADESH")
            {
                stateCode = "18";
            }
            else if (sname.ToUpper() == "MAHARASHTRA")
            {
                stateCode = "19";
            }

            else if (sname.ToUpper() == "MANIPUR")
            {
                stateCode = "20";
            }
            else if (sname.ToUpper() == "MEGHALAYA")
            {
                stateCode = "21";
            }
            else if (sname.ToUpper() == "MIZORAM")
            {
                stateCode = "22";
            }
            else if (sname.ToUpper() == "NAGALAND")
            {
                stateCode = "23";
            }
            else if (sname.ToUpper() == "ODISHA")
            {
                stateCode = "24";
            }
            else if (sname.ToUpper() == "PUDUCHERRY")
            {
                stateCode = "25";
            }
            else if (sname.ToUpper() == "PUNJAB")
            {
                stateCode = "26";
            }
            else if (sname.ToUpper() == "RAJASTHAN")
            {
                stateCode = "27";
            }
            else if (sname.ToUpper() == "SIKKIM")
            {
                stateCode = "28";
            }

            else if (sname.ToUpper() == "TAMIL NADU")
            {
                stateCode = "29";
            }
            else if (sname.ToUpper() == "TRIPURA")
            {
                stateCode = "30";
            }
            else if (sname.ToUpper() == "UTTAR PRADESH")
            {
                stateCode = "31";
            }
            else if (sname.ToUpper() == "WEST BENGAL")
            {
                stateCode = "32";
            }
            else if (sname.ToUpper() == "CHHATTISGARH")
            {
                stateCode = "33";
            }
            else if (sname.ToUpper() == "UTTARAKHAND")
            {
                stateCode = "34";
            }

            else if (sname.ToUpper() == "JHARKHAND")
            {
                stateCode = "35";
            }
            else if (sname.ToUpper() == "TELANGANA")
            {
                stateCode = "37";
            }
            else if (sname.ToUpper() == "ARMY POSTAL SERVICES")
            {
                stateCode = "99";
            }
            else if (sname.ToUpper() == "DADRA AND NAGAR HAVELI")
            {
                stateCode = "07";
            }
            else if (sname.ToUpper() == "DAMAN AND DIU")
            {
                stateCode = "08";
            }

            else if (sname.ToUpper() == "JAMMU AND KASHMIR")
            {
                stateCode = "14";
            }
            else if (sname.ToUpper() == "LAKSHADWEEP")
            {
                stateCode = "17";
            }
            // Stays the empty string when no name matched, so callers get "" rather than an
            // exception for an unknown state.
            return stateCode;

        }

        /// <summary>
        /// Inserts one PARTYMST_USERDEF row for the party only when none exists. An existing row is
        /// left as it is, so later calls with new values change nothing. Each argument goes into a
        /// fixed USERDEFINED column set by the parameter list below; for example IBT goes to
        /// USERDEFINED17 and RunningAccount to USERDEFINED26.
        /// </summary>
        public static void updateCommUSERDEF(string ccode, string IBT, string NOWOFFLINE, string NOW, string ODIN, string MOBILE,string ODINOFFINE, string AUTHPAN, string AUTHNAME, string AUTHMOBILE, string RunningAccount)
        {
            string strSql = string.Empty;
            IDbCommand cmd2 = null;
            cmd2 = null;
            strSql = null;
            cmd2 = CreateCommand();
            cmd2.CommandText = "select count(*) from COMM.PARTYMST_USERDEF where PARTY_CD = :PCLIENTCD";
            AddParameter(cmd2, "PCLIENTCD", ccode);
            DataTable dt3 = GetDataTable(cmd2);
            // count(*) always returns exactly one row, so Rows[0][0] is present, and a value of
            // zero means this party has no user-defined row yet.
            if (Convert.ToInt32(dt3.Rows[0][0]) == 0)
            {
                cmd2 = null;
                cmd2 = CreateCommand();
                strSql = "INSERT INTO COMM.PARTYMST_USERDEF (PARTY_CD,USERDEFINED17,USERDEFINED24,USERDEFINED27,USERDEFINED16,USERDEFINED23,USERDEFINED15,USERDEFINED14,USERDEFINED29,USERDEFINED6,USERDEFINED26)";
                strSql += "values (:PPARTY_CD,:PUSERDEFINED17,:PUSERDEFINED24,:PUSERDEFINED27,:PUSERDEFINED16,:PUSERDEFINED23,:PUSERDEFINED15,:PUSERDEFINED14,:PUSERDEFINED29,:PUSERDEFINED6,:PUSERDEFINED26)";
                cmd2.CommandText = strSql;
                AddParameter(cmd2, "PPARTY_CD", ccode);
                AddParameter(cmd2, "PUSERDEFINED17", IBT);
                AddParameter(cmd2, "PUSERDEFINED24", NOWOFFLINE);
                AddParameter(cmd2, "PUSERDEFINED27", NOW);
                AddParameter(cmd2, "PUSERDEFINED16", ODIN);
                AddParameter(cmd2, "PUSERDEFINED23", MOBILE);
                AddParameter(cmd2, "PUSERDEFINED15", ODINOFFINE);
                AddParameter(cmd2, "PUSERDEFINED14", AUTHPAN);
                AddParameter(cmd2, "PUSERDEFINED29", AUTHNAME);
                AddParameter(cmd2, "PUSERDEFINED6", AUTHMOBILE);
                AddParameter(cmd2, "PUSERDEFINED26", RunningAccount);
                ExecuteNonQuery(cmd2);
            }
        }

        /// <summary>
        /// Resolves the registration number through KYC_MASTER, then stamps ACTIVE_DATE with the
        /// database clock on every KYC_CLIENT_SEGMENTS row for that registration.
        /// </summary>
        public static void updatesegmentDate(string ccode, string segment)
        {
            DataTable dt2 = null;
            string strSql = string.Empty;
            IDbCommand cmd12 = CreateCommand();
            cmd12.CommandText = "SELECT REG_NO FROM KYC_MASTER WHERE REG_NO=:PREG_NO";
            AddParameter(cmd12, "PREG_NO", ccode);
            dt2 = GetDataTable(cmd12);
            // With no KYC_MASTER match nothing is updated and the method returns silently.
            if (dt2.Rows.Count != 0)
            {
                // REG_NO is read back from the matched row and used as the key for the update.
                string rgno = dt2.Rows[0]["REG_NO"].ToString();

                cmd12 = null;
                cmd12 = CreateCommand();
                cmd12.CommandText = "update KYC_CLIENT_SEGMENTS SET ACTIVE_DATE= SYSDATE WHERE REG_NO=:PREG_NO";
                AddParameter(cmd12, "PREG_NO", rgno);
                ExecuteNonQuery(cmd12);
            }
        }
        /// <summary>
        /// Creates two PARTYMST_FIXES rows for the party and exchange. The first copies its
        /// defaults from COMM.ACFIXES. The second clones that first row under the party code with
        /// 'M' appended. The order matters because the second insert selects the row the first one
        /// just wrote.
        /// </summary>
        public static void updateCOMPARTYMSTFIXES(string ccode, string segment,
          DateTime ACTIVEDATE)
        {
            {
                DataTable dt3 = null;
                string strSql = string.Empty;
                IDbCommand cmd3 = CreateCommand();
                cmd3 = CreateCommand();
                cmd3.CommandText = "select count(*) from COMM.PARTYMST_FIXES where PARTY_CD = :PCODE AND EXCHANGE=:PEXCHANGE";
                AddParameter(cmd3, "PCODE", ccode);
                AddParameter(cmd3, "PEXCHANGE", segment);
                dt3 = GetDataTable(cmd3);
                // The existence check covers only the plain party code on this exchange, not the
                // 'M' row.
                if (Convert.ToInt32(dt3.Rows[0][0]) == 0)
                {

                    cmd3 = null;
                    cmd3 = CreateCommand();
                    // INSERT ... SELECT writes one row per COMM.ACFIXES row, so an empty ACFIXES
                    // inserts nothing here and then nothing in the clone step. The string mixes
                    // literals ('Charge', 'C', 'Active', 'Y' and others) with ACFIXES columns.
                    // ACTIVE_DATE is today's truncated SYSDATE, and CASHMARGINACCOUNTCODE is set
                    // to the party code plus 'M', the same code the clone row gets.
                    // GlobalVariable.DateFormat serves both as the Oracle TO_DATE mask here and as
                    // the .NET format string for the parameter below, so it must be a pattern both
                    // read the same way.
                    strSql = "INSERT INTO COMM.PARTYMST_FIXES( PARTY_CD,ACTIVE_DATE,EXCHANGE,BROKERAGEMETHOD,SHORTCODE,BROKUPTODECIMAL,CONTRACTGENERATE,"
                    + "STAMPDUTYAPPLIED,MTMPOSTINGAPPLIED_MG13,TRANSACTIONFEEAPPLIED,REGULARMARGINAPPLIED,SPECIALMARGINAPPLIED,DELIVERYMARGINAPPLIED,"
                    + "STAXMETHOD,CSTT,STAXTURNFLAG,STAXSTAMPFLAG,STAXTAX1FLAG,STAXTAX2FLAG,TAX1APPLIED,TAX2APPLIED,TAX3APPLIED,"
                    + "TAX4APPLIED,STAXTAX4APPLIED,MON_CHRG,CTT_P_C,GST,MARG_INIT,ENABLEFLAG,CL_ENABLED,ACSTATUSDATE,INTAPPL,POSEXP,CASHMARGINACCOUNTCODE) "
                    + "SELECT :PPARTY_CD,TRUNC(SYSDATE),:PEXCHANGE,'Charge',:PSHORTCODE,BROKDEC,CONTNOTE,STAMPDTAPP,MARGPOSTAPP,TRNFEE,"
                    + "REGMGN,SPLMGN,DELVMGN,'Charge',CSTT,STAXTRNFEE,'C','C','C',TAX1,TAX2,TAX3,"
                    + "TAX4,STAXTAX4,'N','C','Y','N','Active','Y', TO_DATE(:PACSTATUSDATE,'" + GlobalVariable.DateFormat + "'),'Y','Y',:PPARTY_CD||'M' FROM COMM.ACFIXES\r\n ";

                    cmd3.CommandText = strSql;
                    AddParameter(cmd3, "PPARTY_CD", ccode);
                    AddParameter(cmd3, "PEXCHANGE", segment);
                    AddParameter(cmd3, "PSHORTCODE", ccode);
                    // The date is sent as text built with the same DateFormat and turned back into
                    // a date by TO_DATE in the SQL.
                    AddParameter(cmd3, "PACSTATUSDATE", string.Format("{0:"+GlobalVariable.DateFormat+"}",ACTIVEDATE));
                    ExecuteNonQuery(cmd3);

                    strSql = null;
                    cmd3 = null;
                    cmd3 = CreateCommand();
                    // Copies every listed column of the row just inserted, but with PARTY_CD plus
                    // 'M' as the party code and a literal '18' in INTRATEPER. ACTIVE_DATE,
                    // SHORTCODE and CASHMARGINACCOUNTCODE are not in the column list, so the clone
                    // does not get them.
                    strSql = "INSERT INTO COMM.PARTYMST_FIXES (PARTY_CD,EXCHANGE,BROKERAGEMETHOD,BROKUPTODECIMAL,CONTRACTGENERATE,STAMPDUTYAPPLIED,MTMPOSTINGAPPLIED_MG13,"
                   + "TRANSACTIONFEEAPPLIED,REGULARMARGINAPPLIED,SPECIALMARGINAPPLIED,DELIVERYMARGINAPPLIED,STAXMETHOD,CSTT,STAXTURNFLAG,STAXSTAMPFLAG,"
                   + "STAXTAX1FLAG,STAXTAX2FLAG,TAX1APPLIED,TAX2APPLIED,TAX3APPLIED,TAX4APPLIED,STAXTAX4APPLIED,MON_CHRG,CTT_P_C,GST,MARG_INIT,ENABLEFLAG,"
                   + "CL_ENABLED,ACSTATUSDATE,INTAPPL,POSEXP,INTRATEPER)  SELECT PARTY_CD||'M',EXCHANGE,BROKERAGEMETHOD,BROKUPTODECIMAL,CONTRACTGENERATE,STAMPDUTYAPPLIED,MTMPOSTINGAPPLIED_MG13,"
                   + "TRANSACTIONFEEAPPLIED,REGULARMARGINAPPLIED,SPECIALMARGINAPPLIED,DELIVERYMARGINAPPLIED,STAXMETHOD,CSTT,STAXTURNFLAG,STAXSTAMPFLAG,STAXTAX1FLAG,STAXTAX2FLAG,TAX1APPLIED,TAX2APPLIED,TAX3APPLIED,"
                   + "TAX4APPLIED,STAXTAX4APPLIED,MON_CHRG,CTT_P_C,GST,MARG_INIT,ENABLEFLAG,CL_ENABLED,ACSTATUSDATE,INTAPPL,POSEXP,'18' FROM COMM.PARTYMST_FIXES WHERE PARTY_CD = :PPARTY_CD AND EXCHANGE = :PEXCHANGE";

                    cmd3.CommandText = strSql;
                    AddParameter(cmd3, "PPARTY_CD", ccode);
                    AddParameter(cmd3, "PEXCHANGE", segment);
                    ExecuteNonQuery(cmd3);
                }
            }
        }
        /// <summary>
        /// Returns the DES text for a KYC_CODES type and code pair, or the empty string when there
        /// is no match. If several rows match, the first returned row wins.
        /// </summary>
        public static string getcodeName(string ctype, string code)
        {
            string codeName = string.Empty;
            IDbCommand cmd3 = CreateCommand();
            cmd3.CommandText = "SELECT DES FROM KYC_CODES WHERE TYPE = :PTYPE AND CODE = :PCODE";
            AddParameter(cmd3, "PTYPE", ctype);
            AddParameter(cmd3, "PCODE", code);

            DataTable dtCodeName = GetDataTable(cmd3);
            if (dtCodeName.Rows.Count > 0)
            {
                return dtCodeName.Rows[0][0].ToString();
            }
            return string.Empty;
        }


        /// <summary>
        /// Reads CLIENT_CODE from KDC_MASTER for a registration number, or returns the empty string
        /// when no row exists.
        /// </summary>
        public static string getClientCode(string RegNo)
        {
            string ccode = string.Empty;
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT CLIENT_CODE FROM KDC_MASTER WHERE REG_NO = :PREG_NO";
            AddParameter(cmd, "PREG_NO", RegNo);
            DataTable dtCodeName = GetDataTable(cmd);
            if (dtCodeName.Rows.Count > 0)
            {
                return ccode = dtCodeName.Rows[0]["CLIENT_CODE"].ToString();

            }
            return ccode;
        }

        /// <summary>
        /// Joins the CKYC column and the DES column with a hyphen. For example, CKYC "A" and DES
        /// "B" give "A-B". The result is the empty string when no row matches.
        /// </summary>
        public static string getCDSLcodeName(string ctype, string code)
        {
            string codeName = string.Empty;
            IDbCommand cmd3 = CreateCommand();
            cmd3.CommandText = "SELECT DES,CKYC FROM KYC_CODES WHERE TYPE = :PTYPE AND CODE = :PCODE";
            AddParameter(cmd3, "PTYPE", ctype);
            AddParameter(cmd3, "PCODE", code);

            DataTable dtCodeName = GetDataTable(cmd3);
            if (dtCodeName.Rows.Count > 0)
            {
                codeName = dtCodeName.Rows[0]["CKYC"].ToString() + "-" + dtCodeName.Rows[0]["DES"].ToString();
            }
            return codeName;
        }

        /// <summary>
        /// Reverse of getcodeName. It finds the code whose description matches the given name, with
        /// UPPER on both sides so case is ignored, and returns "" when none matches.
        /// </summary>
        public static string getCode(string ctype, string name)
        {
            string codeName = string.Empty;
            IDbCommand cmd3 = CreateCommand();
            cmd3.CommandText = "SELECT CODE FROM KYC_CODES WHERE TYPE = :PTYPE AND UPPER(DES) = UPPER(:PDES)";
            AddParameter(cmd3, "PTYPE", ctype);
            AddParameter(cmd3, "PDES", name);

            DataTable dtCodeName = GetDataTable(cmd3);
            if (dtCodeName.Rows.Count > 0)
            {
                return dtCodeName.Rows[0][0].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Seeds twelve COBROKSLAB rows for a client: for each of three exchanges, an 'AllTyp' and
        /// an 'OPTFUT' row under both the 'NN' and the 'DL' brokerage type. The N*, DELV* and OPT*
        /// argument groups feed the NN, DL and option rows in turn. The date range and the trailing
        /// zero columns are fixed literals.
        /// </summary>
        public static void updateCommodityBrokrage(string ccode, Double NFIX, Double NMIN, Double NLOT, Double DELVFIX, double DELVMIN, double DELVLOT, double OPTFIX, Double OPTMIN, double OPTLOT)
        {
            {
                DataTable dt3 = null;
                string strSql = string.Empty;
                IDbCommand cmd3 = CreateCommand();
                cmd3 = CreateCommand();
                cmd3.CommandText = "select count(*) from COMM.COBROKSLAB where SLB_CLIENTCD = :PCODE ";
                AddParameter(cmd3, "PCODE", ccode);
                dt3 = GetDataTable(cmd3);
                // The check covers the client code alone, across all exchanges, so any existing
                // slab row blocks all twelve inserts.
                if (Convert.ToInt32(dt3.Rows[0][0]) == 0)
                {

                    cmd3 = null;
                    cmd3 = CreateCommand();
                    strSql = " INSERT INTO COMM.COBROKSLAB\r\n ";
                    strSql += " (SLB_CLIENTCD,SLB_INSTRUMENT,SLB_BROKTYPE,FIXEDBROK,FIXMIN,OPTIONEXPIRY,BROKTYPE,SLBFROM,SLBTO,EXCHANGE,SHARERATE,FIXBROK_NEW,FIXMIN_NEW)\r\n ";
                    // The nested DECODE picks the slab mode from the lot argument. SIGN of zero
                    // gives 'Value', and the FIXMIN column then takes the minimum brokerage. Any
                    // other sign gives 'Unit', and FIXMIN takes the lot figure. For example, NLOT
                    // 0 with NMIN 25 stores 25 and 'Value'; NLOT 5 stores 5 and 'Unit'. A negative
                    // lot also yields 'Unit'.
                    strSql += " SELECT :PCODE,'AllTyp','NN',:PNFIXBROK,DECODE(DECODE(SIGN(:PNLOT),0,'Value','Unit'),'Value',:PNMINBROK,:PNLOT),:PFIXMIN,DECODE(SIGN(:PNLOT),0,'Value','Unit'),'01apr2000','31dec2050','MCX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    // Option rows take their fixed brokerage and OPTIONEXPIRY from OPTFIX and
                    // their mode from OPTLOT, for every exchange and both brokerage types.
                    strSql += " SELECT :PCODE,'OPTFUT','NN',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTFIX,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','MCX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'AllTyp','NN',:PNFIXBROK,DECODE(DECODE(SIGN(:PNLOT),0,'Value','Unit'),'Value',:PNMINBROK,:PNLOT),:PFIXMIN,DECODE(SIGN(:PNLOT),0,'Value','Unit'),'01apr2000','31dec2050','NCDEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'OPTFUT','NN',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTFIX,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','NCDEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'AllTyp','NN',:PNFIXBROK,DECODE(DECODE(SIGN(:PNLOT),0,'Value','Unit'),'Value',:PNMINBROK,:PNLOT),:PFIXMIN,DECODE(SIGN(:PNLOT),0,'Value','Unit'),'01apr2000','31dec2050','ICEX',0,0,0 FROM DUAL \r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'OPTFUT','NN',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTFIX,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','ICEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'AllTyp','DL',:PDLFIXBROK,DECODE(DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'Value',:PDLMINBROK,:PDLLOT),:PDLFIXMIN,DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'01apr2000','31dec2050','MCX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'OPTFUT','DL',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTFIX,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','MCX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'AllTyp','DL',:PDLFIXBROK,DECODE(DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'Value',:PDLMINBROK,:PDLLOT),:PDLFIXMIN,DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'01apr2000','31dec2050','NCDEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'OPTFUT','DL',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTFIX,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','NCDEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'AllTyp','DL',:PDLFIXBROK,DECODE(DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'Value',:PDLMINBROK,:PDLLOT),:PDLFIXMIN,DECODE(SIGN(:PDLLOT),0,'Value','Unit'),'01apr2000','31dec2050','ICEX',0,0,0 FROM DUAL\r\n ";
                    strSql += " UNION ALL\r\n ";
                    strSql += " SELECT :PCODE,'OPTFUT','DL',:POPTFIX,DECODE(DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'Value',:PNOPTMIN,:POPTLOT),:POPTMIN,DECODE(SIGN(:POPTLOT),0,'Value','Unit'),'01apr2000','31dec2050','ICEX',0,0,0 FROM DUAL\r\n ";
                    
                    // Every placeholder name in the SQL needs a matching parameter here. PFIXMIN
                    // carries the same value as PNFIXBROK, PDLFIXMIN the same as PDLFIXBROK, and
                    // both PNOPTMIN and POPTMIN carry OPTMIN.
                    cmd3.CommandText = strSql;
                    AddParameter(cmd3, "PCODE", ccode);
                    AddParameter(cmd3, "PNFIXBROK", NFIX, DbType.Double);
                    AddParameter(cmd3, "PNMINBROK", NMIN, DbType.Double);
                    AddParameter(cmd3, "PFIXMIN", NFIX, DbType.Double);
                    AddParameter(cmd3, "PNLOT", NLOT, DbType.Double);
                    AddParameter(cmd3, "PDLFIXBROK", DELVFIX, DbType.Double);
                    AddParameter(cmd3, "PDLMINBROK", DELVMIN, DbType.Double);
                    AddParameter(cmd3, "PDLFIXMIN", DELVFIX, DbType.Double);
                    AddParameter(cmd3, "PDLLOT", DELVLOT, DbType.Double);
                    AddParameter(cmd3, "POPTFIX", OPTFIX, DbType.Double);
                    AddParameter(cmd3, "PNOPTMIN", OPTMIN, DbType.Double);
                    AddParameter(cmd3, "POPTMIN", OPTMIN, DbType.Double);
                    AddParameter(cmd3, "POPTLOT", OPTLOT, DbType.Double);


                    ExecuteNonQuery(cmd3);
                }
            }
        }
        public static double StringtoInt(string no)
        {
            double result = 0;

            try
            {
                if (no != "")
                {
                    result = Convert.ToDouble(no);
                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return result;
        }
        /// <summary>
        /// Same flow as StringtoInt but with Convert.ToInt32. Text such as "12.5" or a value beyond
        /// Int32 range, such as "3000000000", shows the message box and returns 0.
        /// </summary>
        public static int NumtoInt(string no)
        {
            int result = 0;

            try
            {
                if (no != "")
                {
                    result = Convert.ToInt32(no);
                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Copies the file into a MemoryStream in chunks of up to 1024 bytes and returns the
        /// collected bytes. Opening with FileShare.Read lets other readers keep the file open
        /// meanwhile. A missing or locked file throws from Open to the caller.
        /// </summary>
        public static byte[] getAllByte(string path)
        {
            int rByte = 0;
            int fSize = 0;
            FileInfo f = new FileInfo(path);
            MemoryStream stm = new MemoryStream();
            byte[] buffer = new byte[1024];
            FileStream fs = f.Open(FileMode.Open, FileAccess.Read, FileShare.Read);

            // Read returns the number of bytes actually read, which can be fewer than 1024, so
            // only that many are written. A return of 0 marks the end of the file.
            while ((rByte = fs.Read(buffer, 0, 1024)) != 0)
            {
                stm.Write(buffer, 0, rByte);
                fSize += rByte;
            }
            fs.Close();
            return stm.ToArray();
        }

        /// <summary>
        /// Turns the element back into XML text and lets DataSet.ReadXml infer tables from it. Then
        /// it binds the first inferred table to the grid. For example, repeated Row elements with
        /// an A child become a table named Row with column A, one grid row per element. XML that
        /// yields no table makes Tables[0] throw.
        /// </summary>
        public static void DisplayData(DataGridView grid, XElement data)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(data.ToString()));
            grid.DataSource = ds.Tables[0];
        }
    }
}
