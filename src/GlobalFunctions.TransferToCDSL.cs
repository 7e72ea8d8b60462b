/*
 * Moves client records between tables of an Oracle back office. It looks up a party code by short
 * name and copies a client's first bank row into the commodity party master. It seeds user-defined
 * and fixed-charge rows when they are absent, and pushes one KYC registration into the depository
 * party-account and nominee tables over a database link. Every method builds a command with
 * CreateCommand, binds named ':P' parameters with AddParameter, and then reads through
 * GetDataTable or writes through ExecuteNonQuery. TransferToCDSL is the main path: it reads the
 * KYC row, stops if the form number already exists remotely, derives each column, writes the
 * nominee rows and then the party-account row, and finally calls updatesegmentDate.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OracleClient;
using Ionic.Zip;

namespace Utility
{
    public partial class GlobalFunctions
    {

        /// <summary>
        /// Returns PAR_CODE for a short name. "COM" reads COMM.PARTYMST, while "CAP" reads the
        /// PARTYMST that the connection resolves without a schema. Any other market value, or no
        /// matching row, returns an empty string.
        /// </summary>
        public static string getParCodeBYShortnm(string market, string scode)
        {
            string pcode = "";
            IDbCommand cmd = null;
            DataTable t = null;
            if (market == "COM")
            {
                cmd = CreateCommand();
                cmd.CommandText = "SELECT PAR_CODE FROM COMM.PARTYMST WHERE SHORTNM=:PCODE";
                AddParameter(cmd, "PCODE", scode);
                t = GetDataTable(cmd);
                // With duplicate short names the first returned row wins, and with no ORDER BY
                // which row that is comes down to the database.
                if (t.Rows.Count != 0)
                {
                    // A null PAR_CODE becomes "" through DBNull.ToString, so the caller cannot
                    // tell it apart from no match.
                    pcode= t.Rows[0]["PAR_CODE"].ToString();
                }
            }
            if (market == "CAP")
            {
                cmd = CreateCommand();
                cmd.CommandText = "SELECT PAR_CODE FROM PARTYMST WHERE SHORTNM=:PCODE";
                AddParameter(cmd, "PCODE", scode);
                t = GetDataTable(cmd);
                if (t.Rows.Count != 0)
                {
                    pcode= t.Rows[0]["PAR_CODE"].ToString();
                }
            }
            return pcode;
        }
        /// <summary>
        /// Copies the client's bank row with SLNO '1' from COMM.BANKDETAILS into the bank columns
        /// of COMM.PARTYMST for the party whose PAR_CODE equals the same client code. If no bank
        /// row exists nothing is written. If no party row matches, the update changes zero rows and
        /// this code reports nothing.
        /// </summary>
        public static void  UpdateBankPriCommodity(string Ccode)
        {
            string sqlstr = string.Empty;
            IDbCommand cmd = null;
            string scode = string.Empty;
            DataTable tmpDataTable = null;
            cmd = CreateCommand();
            // SLNO is compared with the string literal '1', and only the first returned row is
            // copied even if several match.
            cmd.CommandText = "SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND SLNO='1'";
            AddParameter(cmd, "PCLIENTCODE", Ccode);
            tmpDataTable = GetDataTable(cmd);
            if (tmpDataTable.Rows.Count != 0)
            {
                DataRow bankRow = tmpDataTable.Rows[0];
                // The column values are kept as objects, so a DBNull reaches GetDatabaseValue as
                // it is rather than as text.
                var bankAdd1 = bankRow["BANKADD1"];
                var bankAdd2 = bankRow["BANKADD2"];
                var bankAcNo = bankRow["BANKACNO"];
                var micrNo = bankRow["MICRNO"];
                var ifsc = bankRow["IFSC"];
                var bankName = bankRow["BANKNAME"];
                // A fresh command is created for the update so the select's PCLIENTCODE binding is
                // not carried into it.
                cmd = null;
                cmd = CreateCommand();
                // The update pairs BANKNAME1 with BANKNAME, BANKADD11 and BANKADD12 with BANKADD1
                // and BANKADD2, BANKACNO1 with BANKACNO, and MICRNO and IFSC with the same names.
                // The parameters below are added in a different order than the placeholders, which
                // works only because binding is by name.
                cmd.CommandText = "update COMM.PARTYMST set BANKNAME1=:PBANKNAME1,BANKADD11=:PBANKADD11,BANKADD12=:PBANKADD12,BANKACNO1=:PBANKACNO1,MICRNO=:PMICRNO,IFSC=:PIFSCCODE where PAR_CODE=:PPAR_CODE";
                AddParameter(cmd, "PBANKADD11", GetDatabaseValue(bankAdd1, 70));
                AddParameter(cmd, "PBANKADD12", GetDatabaseValue(bankAdd2, 70));
                AddParameter(cmd, "PBANKACNO1", GetDatabaseValue(bankAcNo, 26));
                AddParameter(cmd, "PMICRNO", GetDatabaseValue(micrNo, 10));
                AddParameter(cmd, "PIFSCCODE", GetDatabaseValue(ifsc, 12));
                AddParameter(cmd, "PBANKNAME1", GetDatabaseValue(bankName, 70));
                AddParameter(cmd, "PPAR_CODE", Ccode);
                ExecuteNonQuery(cmd);
            }
        }


        /// <summary>
        /// Creates the PARTYMST_USERDEF row for a party only when none exists yet. An existing row
        /// is left untouched and all the flag arguments are then ignored. Each argument goes to one
        /// fixed USERDEFINED column: IBT to 17, NOWOFFLINE to 24, NOW to 27, ODIN to 16, MOBILE to
        /// 23, ODINOFFINE to 15, RunningAccount to 26 and Consent to 31.
        /// </summary>
        public static void updateUSERDEF(string ccode, string IBT, string NOWOFFLINE, string NOW, string ODIN, string MOBILE, string ODINOFFINE, string RunningAccount,string Consent)
        {
            string sqlstr = string.Empty;
            IDbCommand cmd = null;
            cmd = null;
            sqlstr = null;
            cmd = CreateCommand();
            cmd.CommandText = "select count(*) from PARTYMST_USERDEF where PARTY_CD = :PCLIENTCD";
            AddParameter(cmd, "PCLIENTCD", ccode);
            DataTable t = GetDataTable(cmd);
            // count(*) returns exactly one row even when nothing matches, so Rows[0][0] exists for
            // a brand-new party and holds 0.
            if (System.Convert.ToInt32(t.Rows[0][0])==0)
            {
               cmd = null;
               cmd = CreateCommand();
               // The column list and the values list pair by position, so adding a column means
               // adding its placeholder at the same position and a matching AddParameter call.
               sqlstr = "INSERT INTO PARTYMST_USERDEF (PARTY_CD,USERDEFINED2,USERDEFINED17,USERDEFINED24,USERDEFINED27,USERDEFINED16,USERDEFINED23,USERDEFINED15,USERDEFINED26,USERDEFINED31)";
               sqlstr += "values (:PPARTY_CD,:PUSERDEFINED2,:PUSERDEFINED17,:PUSERDEFINED24,:PUSERDEFINED27,:PUSERDEFINED16,:PUSERDEFINED23,:PUSERDEFINED15,:PUSERDEFINED26,:PUSERDEFINED31)";
               cmd.CommandText = sqlstr;
               AddParameter(cmd, "PPARTY_CD", ccode);
               // USERDEFINED2 comes from KYC_MASTER rather than from an argument.
               if (GETOptionalScheme(ccode) == "Y") {
                   AddParameter(cmd, "PUSERDEFINED2", "Y");
               }
               else {
                   AddParameter(cmd, "PUSERDEFINED2", "N");
               }
               AddParameter(cmd, "PUSERDEFINED17", IBT);
               AddParameter(cmd, "PUSERDEFINED24", NOWOFFLINE);
               AddParameter(cmd, "PUSERDEFINED27", NOW);
               AddParameter(cmd, "PUSERDEFINED16", ODIN);
               AddParameter(cmd, "PUSERDEFINED23", MOBILE);
               AddParameter(cmd, "PUSERDEFINED15", ODINOFFINE);
               AddParameter(cmd, "PUSERDEFINED26", RunningAccount);
               AddParameter(cmd, "PUSERDEFINED31", Consent);
               ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Answers "Y" when the client's KYC_MASTER row for SEGMENT_TYPE "01" has a non-empty
        /// OPTIONAL_SCHEME, and "N" otherwise. A null column turns into "" through ToString and so
        /// yields "N", as does having no row. Only the first returned row is examined.
        /// </summary>
        public static string GETOptionalScheme(string CCode)
        {
            string HaveOptionalScheme = "N";
            string sqlstr = string.Empty;
            IDbCommand cmd = CreateCommand();
            cmd = CreateCommand();
            cmd.CommandText = "select OPTIONAL_SCHEME from KYC_MASTER where CLIENT_CODE = :PCODE AND SEGMENT_TYPE=:PEXCHANGE";
            AddParameter(cmd, "PCODE", CCode);
            AddParameter(cmd, "PEXCHANGE", "01");
            DataTable t = GetDataTable(cmd);
            if (t.Rows.Count > 0 && t.Rows[0]["OPTIONAL_SCHEME"].ToString() != "")
            {
                HaveOptionalScheme = "Y";
            }
            return HaveOptionalScheme;
        }

        /// <summary>
        /// Seeds PARTYMST_FIXES for one party and exchange segment by copying charge settings from
        /// ACCOUNTFIX, but only when no row for that PAR_CODE and EXCHANGE pair exists yet.
        /// </summary>
        public static void updatePARTYMSTFIXES(string ccode,string segment)
        {
            DataTable t = null;
            string sqlstr = string.Empty;
            IDbCommand cmd = CreateCommand();
            cmd = CreateCommand();
            cmd.CommandText = "select count(*) from PARTYMST_FIXES where PAR_CODE = :PCODE AND EXCHANGE=:PEXCHANGE";
            AddParameter(cmd, "PCODE", ccode);
            AddParameter(cmd, "PEXCHANGE", segment);
            t = GetDataTable(cmd);
            // count(*) always yields one row, so a zero here means the pair is new and the insert
            // runs.
            if (System.Convert.ToInt32(t.Rows[0][0])==0)
            {
                cmd = null;
               cmd = CreateCommand();

               // INSERT ... SELECT writes one row per ACCOUNTFIX row. An empty ACCOUNTFIX inserts
               // nothing and raises no error, and several ACCOUNTFIX rows give several party rows.
               // Columns pair by position, for example fobrokflag takes 'C', fonsetax and
               // stampdutyapplied take 'Y', and FOTAX1APPL and FOTAX2APPL take FO_STAX_TAX1 and
               // FO_STAX_TAX2.
               sqlstr = "INSERT INTO \r\n " +
                " PARTYMST_FIXES \r\n " +
                " (PAR_CODE,EXCHANGE,fostax,STAX_foNSEtax,RSTAX_FOSTAMP,fobrokflag,fonsetax, brokuptodec,stampdutyapplied,FOSTT,FO_TAX1,FO_TAX2,FO_TAX3, FOTAX1APPL,FOTAX2APPL)\r\n " +
                "SELECT\r\n " +
                " :PCODE,:PSEGMENT,fostax,RSTAX_FONSETAX,stax_fostamp, 'C','Y',fobrokuptodec, 'Y', FOSTT, FO_TAX1, FO_TAX2, FO_TAX3, FO_STAX_TAX1 , FO_STAX_TAX2 FROM ACCOUNTFIX\r\n ";
               cmd.CommandText = sqlstr;
               AddParameter(cmd, "PCODE", ccode);
               AddParameter(cmd, "PSEGMENT", segment);
               ExecuteNonQuery(cmd);
            }
        }
        /// <summary>
        /// Returns false only when RegNo has no KYC_MASTER row. It returns true both when the
        /// depository account already exists and after a fresh insert, and shows a MessageBox on
        /// each early exit. The scode argument is not read.
        /// </summary>
        public static bool TransferToCDSL(string scode, string RegNo)
        {
            bool blnSucc = false;

            IDbCommand sqlCom = null;
            sqlCom = CreateCommand();
            // Only the first KYC_MASTER row for the registration is used (kycRow below).
            sqlCom.CommandText = "SELECT * FROM KYC_MASTER WHERE REG_NO = :PREG_NO";
            AddParameter(sqlCom, "PREG_NO", RegNo);
            DataTable dtk = GetDataTable(sqlCom);
            string sGender = string.Empty;
            if (dtk.Rows.Count == 0)
            {
                MessageBox.Show("Registration " + RegNo + " Not Found in KYC Master");
                return false;
            }
            DataRow kycRow = dtk.Rows[0];
            sqlCom = null;
            sqlCom = CreateCommand();
            // The schema and the database link come from GlobalVariable and are concatenated into
            // the SQL because identifiers cannot be bound; only FORMNO is a parameter. RegNo
            // "12345" is checked as FORMNO "CDSL12345", and the insert builds its FORMNO the same
            // way from REG_NO so later runs find it.
            sqlCom.CommandText = "SELECT * FROM " + GlobalVariable.CdslUser + ".PARTYACCOUNT@" + GlobalVariable.CdslLink + " WHERE FORMNO = :PFORMNO ";
            AddParameter(sqlCom, "PFORMNO", "CDSL" + RegNo);
            DataTable dt = GetDataTable(sqlCom);
            string SQLSTR = string.Empty;
            sGender = string.Empty;
            if (dt.Rows.Count == 0)
            {
                blnSucc = true;
                // Many columns take literals instead of parameters, for example CONF_WAIV 'Y',
                // BANKCODE '10', CURRENCY 'INR', and SYSDATE for opendate and ENTRYdate. BOdob is
                // converted with TO_DATE using 'DD-MM-YYYY'. Columns and values pair by position,
                // so both lists must be counted when editing either one.
                SQLSTR = "INSERT INTO " + GlobalVariable.CdslUser + ".PARTYACCOUNT@" + GlobalVariable.CdslLink + "(CONTROLNO,NAME,LASTNAME,SHORTNAME,LADD1,LADD2,LADD3,LADD4,PINCODE,CPIN,CSTATE,  CCOUNTRY,CONF_WAIV,BANKCODE,RTA_FLAG,EMAIL_STATEMENT_FLAG,EDUCATION,  GEOGRAPHICAL,CADD1,CADD2,CADD3,CADD4,gender,CURRENCY,CATGDETAIL,SMSFLAG,LPHNOS,SPHONE,ADDPHONE,opendate,ENTRYdate,Emailno,bkNAME,BKACNO,  bkADD1,bkADD2,BKADD3,BKADD4,BKPINCODE,UID1,state,BOdob,PANNO,FATHER,MICRCODE,IFSCCODE, SISDCODE, COUNTRY,SUBTYPEDETAIL,SUBSTATUS,OCCDETAIL,FORMNO,INCOME_CODE,ECS ,NAME2,NAME2A,NAME2B,UID2,PANNO2,NAME3,NAME3A,NAME3B,UID3,PANNO3,POAID1,POAID2,POAGPABPA,POAPURPOSECODE,POAREGNO,POAREMARK,DIVBKMICR,DIVBKACNO,TYPE,TYPEDETAIL,CATG,ADDREFFLAG,NGFLAG,SUBTYPE,AC_STATUS,BKACTYPE,DIVBKCD,BKBRCD,DIVCURRENCY,SETTCYNO,MENTAL_DISABLITY,ANNUALREPORT_FLAG,FAMILYFLAG,INTROCODE,GROUPCODE,FATHER2,FATHER3,BSDA_FLAG,PANFLAG,MOBILENO2,EMAILID2,MOBILENO3,EMAILID3 ) VALUES " +
                         " (:PCONTROLNO,:PNAME,:PLASTNAME,:PSHORTNAME,:PLADD1,:PLADD2,:PLADD3,:PLADD4,:PPINCODE,:PCPIN,:PCSTATE,  :PCCOUNTRY,'Y','10',:PRTA_FLAG,:PEMAIL_STATEMENT_FLAG,'02','M',  :PCADD1,:PCADD2,:PCADD3,:PCADD4,:PGENDER,'INR','01',:PSMSFLAG,:PLPHNOS,:PSPHONE,:PADDPHONE,SYSDATE,SYSDATE,:PEmailno,:PbkNAME,:PBKACNO, " +
                         " :PbkADD1,:PbkADD2,:PBKADD3,:PBKADD4,:PBKPINCODE,:PUID1,:Pstate,TO_DATE(:PBOdob,'DD-MM-YYYY'),:PPANNO,:PFATHER,:PMICRCODE,:PIFSCCODE,:PSISDCODE ,:PCOUNTRY,:PSUBTYPEDETAIL,:PSUBSTATUS, " +
                         " :POCCDETAIL,:PFORMNO,:PINCOME_CODE,'Y',:PNAME2,:PNAME2A,:PNAME2B,:PUID2,:PPANNO2,:PNAME3,:PNAME3A,:PNAME3B,:PUID3,:PPANNO3,:PPOAID1,:PPOAID2,'B','First Holder', " +
                         " :PPOAREGNO,'POA FOR PAYIN PURPOSE',:PDIVBKMICR,:PDIVBKACNO,'01','Ordinary','02','Y',:PNGFLAG ,'01','1','10','1','1','INR','EM','N','3',:PFAMILYFLAG,:PINTROCODE,:PGROUPCODE,:PFATHER2,:PFATHER3,:PBSDA_FLAG,:PPANFLAG,:PMOBILENO2,:PEMAILID2,:PMOBILENO3,:PEMAILID3) ";
            }
            else
            {
                MessageBox.Show("DP ID Already Found in Backoffice");
                // When the form number already exists, nothing is written: no nominee rows, no
                // party row and no segment date update.
                return true;
            }
            // Parameters are attached to cmdPartyAccount across the rest of the method in no fixed order.
            // Oracle binds by name, and each placeholder must be bound exactly once before
            // ExecuteNonQuery.
            IDbCommand cmdPartyAccount = CreateCommand();
            cmdPartyAccount.CommandText = SQLSTR;
            string SH_FNAME = "";
            string FF_FNAME2 = "";
            string FF_FNAME3 = "";
            // Splits the client name on single spaces. The first word becomes PNAME, the second
            // PLASTNAME, and the remaining words PSHORTNAME. Consecutive spaces produce empty
            // words, and these still count toward the positions.
            string[] words = kycRow["CLIENTNAME"].ToString().Trim().Split(' ');
            int wordNo = 0;
            foreach (string Fname in words)
            {
                wordNo = 1 + wordNo;
                if (wordNo == 1)
                {
                    SH_FNAME = Fname;
                }
                if (wordNo == 2)
                {
                    FF_FNAME2 = Fname;
                }
                if (wordNo > 2)
                {
                    // Each later word is put in front of the earlier ones, so "A B C D" gives
                    // SH_FNAME "A", FF_FNAME2 "B" and FF_FNAME3 "D C " (reversed, with a trailing
                    // space).
                    FF_FNAME3 = Fname + " " + FF_FNAME3;
                }
            }
            // For a two-word name such as "RAM KUMAR", this moves KUMAR into FF_FNAME3 and clears
            // FF_FNAME2. A one-word name leaves both empty.
            if (FF_FNAME3 == "")
            {
                FF_FNAME3 = FF_FNAME2; FF_FNAME2 = "";
            }



            // Maps the KYC income code to the depository code, for example "03" gives "7" and "06"
            // gives "11". A null value or any unlisted code binds an empty string.
            string INCOME_CODE = "";
            if (kycRow["ANNUAL_INCOME"]!=DBNull.Value)
            {
                var varincome = kycRow["ANNUAL_INCOME"].ToString();
                if (varincome=="01")
                {
                    INCOME_CODE = "1";
                }
                if (varincome == "02")
                {
                    INCOME_CODE = "6";
                }
                if (varincome == "03")
                {
                    INCOME_CODE = "7";
                }
                if (varincome == "04")
                {
                    INCOME_CODE = "8";
                }
                if (varincome == "05")
                {
                    INCOME_CODE = "10";
                }
                if (varincome == "06")
                {
                    INCOME_CODE = "11";
                }
            }
            string sSUBSTATUS = "";
            // PBSDA_FLAG is "Y" only when UNDER_SCHEME is exactly "04"; a null scheme reads as ""
            // and gives "N".
            if (kycRow["UNDER_SCHEME"].ToString() == "04")
            {
                AddParameter(cmdPartyAccount, "PBSDA_FLAG", "Y");
            }
            else
            {
                AddParameter(cmdPartyAccount, "PBSDA_FLAG", "N");
            }
            string sSMSFLAG = "";
            if (kycRow["MOBILE"].ToString() != "")
            {
                sSMSFLAG = "Y";
            }
            else
            {
                sSMSFLAG = "N";
            }
            AddParameter(cmdPartyAccount, "PSMSFLAG", "N");
            string sPANFLAG = "";
            if (kycRow["PAN"].ToString() != "")
            {
                sPANFLAG = "Y";
            }
            else
            {
                sPANFLAG = "N";
            }
            AddParameter(cmdPartyAccount, "PPANFLAG", "N");
            // PFAMILYFLAG is "Y" for any REL_MOBILE other than "01", which includes null and empty
            // values.
            if (kycRow["REL_MOBILE"].ToString() != "01")
            {
                AddParameter(cmdPartyAccount, "PFAMILYFLAG", "Y");
            }
            else
            {
                AddParameter(cmdPartyAccount, "PFAMILYFLAG", "N");
            }
            AddParameter(cmdPartyAccount, "PINCOME_CODE", INCOME_CODE);
            // PFORMNO and PCONTROLNO both come from REG_NO; FORMNO only adds the "CDSL" prefix
            // that the existence check above searches for.
            AddParameter(cmdPartyAccount, "PFORMNO", "CDSL" + GetDatabaseValue(kycRow["REG_NO"], 11));
            AddParameter(cmdPartyAccount, "PCONTROLNO", GetDatabaseValue(kycRow["REG_NO"], 11));
            AddParameter(cmdPartyAccount, "PNAME", GetDatabaseValue(SH_FNAME, 101));
            AddParameter(cmdPartyAccount, "PLASTNAME", GetDatabaseValue(FF_FNAME2, 101));
            AddParameter(cmdPartyAccount, "PSHORTNAME", GetDatabaseValue(FF_FNAME3, 19));
            AddParameter(cmdPartyAccount, "PLADD1", GetDatabaseValue(kycRow["PADD"], 46));
            AddParameter(cmdPartyAccount, "PLADD2", GetDatabaseValue(kycRow["PADD2"], 46));
            string PLADD3 = "";
            // PADD3 and PADD4 are joined with one space and bound without GetDatabaseValue, so two
            // empty parts still bind a single space. The same holds for PCADD3 below.
            PLADD3 = kycRow["PADD3"].ToString() + " " + kycRow["PADD4"].ToString();
            AddParameter(cmdPartyAccount, "PLADD3", PLADD3);
            AddParameter(cmdPartyAccount, "PLADD4", GetDatabaseValue(kycRow["PCITY"], 36));
            AddParameter(cmdPartyAccount, "PPINCODE", GetDatabaseValue(kycRow["PPIN"], 8));
            AddParameter(cmdPartyAccount, "PCPIN", GetDatabaseValue(kycRow["CPIN"], 21));
            // State codes go through getCDSLcodeName with "11" and country codes with "10"; the
            // same pairing is used for PSTATE and PCOUNTRY further down.
            AddParameter(cmdPartyAccount, "PCSTATE", getCDSLcodeName("11", kycRow["CSTATE"].ToString()));
            AddParameter(cmdPartyAccount, "PCCOUNTRY", getCDSLcodeName("10", kycRow["CCOUNTRY"].ToString()));
            AddParameter(cmdPartyAccount, "PCADD1", GetDatabaseValue(kycRow["CADD"], 36));
            AddParameter(cmdPartyAccount, "PCADD2", GetDatabaseValue(kycRow["CADD2"], 36));
            string PCADD3 = "";
            PCADD3 = kycRow["CADD3"].ToString() + " " + kycRow["CADD4"].ToString();
            AddParameter(cmdPartyAccount, "PCADD3", PCADD3);
            AddParameter(cmdPartyAccount, "PCADD4", GetDatabaseValue(kycRow["CCITY"], 36));
            // "01", "02" and "03" become M, F and U; any other value is bound exactly as
            // GetDatabaseValue returned it.
            sGender = GetDatabaseValue(kycRow["GENDER"], 5);
            if (sGender == "01")
            {
                sGender = "M";
            }
            else if (sGender == "02")
            {
                sGender = "F";
            }
            else if (sGender == "03")
            {
                sGender = "U";
            }
            string sSPHONE = "";
            string PSISDCODE = "";
            // The ISD code "91" and PSPHONE are filled only when MOBILE2 is present. A landline
            // "2222" with MOBILE2 "9999" gives "2222, 9999", and MOBILE2 alone gives "9999".
            // Without MOBILE2 both bind empty, even if PHONENO has a value.
            if (kycRow["MOBILE2"].ToString() != "")
            {
                if (kycRow["PHONENO"].ToString() != "")
                {
                    PSISDCODE = "91";
                    sSPHONE = kycRow["PHONENO"].ToString() + ", " + kycRow["MOBILE2"].ToString();
                }
                else
                {
                    PSISDCODE = "91";
                    sSPHONE = kycRow["MOBILE2"].ToString();
                }
            }
            AddParameter(cmdPartyAccount, "PSISDCODE", PSISDCODE);
            AddParameter(cmdPartyAccount, "PSPHONE", sSPHONE);
            AddParameter(cmdPartyAccount, "PGENDER", sGender);
            string sPMOBILE = "";
            // The mobile is prefixed with "M" and bound to both LPHNOS and ADDPHONE; an empty
            // MOBILE still binds "M".
            sPMOBILE = "M" + kycRow["MOBILE"].ToString();
            AddParameter(cmdPartyAccount, "PLPHNOS", sPMOBILE);
            AddParameter(cmdPartyAccount, "PADDPHONE", sPMOBILE);
            AddParameter(cmdPartyAccount, "PEmailno", GetDatabaseValue(kycRow["EMAIL"], 151));
            string packetEmailFlag = "";
            string ldgEmailFlag = "";
            // Both email flags follow the same rule: "Y" when EMAIL is non-empty and "N"
            // otherwise.
            if (kycRow["EMAIL"].ToString() != "")
            {
                packetEmailFlag = "Y";
                ldgEmailFlag = "Y";
            }
            else
            {
                ldgEmailFlag = "N";
                packetEmailFlag = "N";
            }
            AddParameter(cmdPartyAccount, "PRTA_FLAG", ldgEmailFlag);
            AddParameter(cmdPartyAccount, "PEMAIL_STATEMENT_FLAG", packetEmailFlag);
            AddParameter(cmdPartyAccount, "PBKACNO", GetDatabaseValue(kycRow["BANK_ACNO1"], 26));
            AddParameter(cmdPartyAccount, "PbkNAME", GetDatabaseValue(kycRow["BANK_NAME1"], 51));
            sGender = GetDatabaseValue(kycRow["BANK_ADDRESS1"]);
            AddParameter(cmdPartyAccount, "PbkADD1", GetDatabaseValue(kycRow["BANK_ADDRESS1"], 36));
            AddParameter(cmdPartyAccount, "PbkADD2", GetDatabaseValue(kycRow["BANKCITY1"], 36));
            AddParameter(cmdPartyAccount, "PBKADD3", GetDatabaseValue(kycRow["BANKCITY1"], 36));
            AddParameter(cmdPartyAccount, "PBKADD4", GetDatabaseValue(kycRow["BANKSTATE1"], 36));
            AddParameter(cmdPartyAccount, "PBKPINCODE", GetDatabaseValue(kycRow["BANKPINCODE1"], 36));
            AddParameter(cmdPartyAccount, "PUID1", GetDatabaseValue(kycRow["AADHAR"], 14));
            AddParameter(cmdPartyAccount, "PSTATE", getCDSLcodeName("11", kycRow["PSTATE"].ToString()));
            // The date of birth falls back to DOI when DOB yields nothing. The value is parsed by
            // TO_DATE with 'DD-MM-YYYY', so GlobalVariable.DateFormat must produce that shape or
            // the party insert fails.
            sGender = GetDatabaseValue(kycRow["DOB"], GlobalVariable.DateFormat);
            if (string.IsNullOrEmpty(sGender))
            {
                sGender = GetDatabaseValue(kycRow["DOI"], GlobalVariable.DateFormat);
            }
            AddParameter(cmdPartyAccount, "PBOdob", sGender);
            AddParameter(cmdPartyAccount, "PPANNO", GetDatabaseValue(kycRow["PAN"], 12));
            AddParameter(cmdPartyAccount, "PFATHER", GetDatabaseValue(kycRow["FATHER_NAME"], 51));
            AddParameter(cmdPartyAccount, "PFATHER2", GetDatabaseValue(kycRow["SH_FNAME"], 51));
            AddParameter(cmdPartyAccount, "PFATHER3", GetDatabaseValue(kycRow["TH_FNAME"], 51));
            AddParameter(cmdPartyAccount, "PMICRCODE", GetDatabaseValue(kycRow["BANK_MICR1"], 10));
            AddParameter(cmdPartyAccount, "PIFSCCODE", GetDatabaseValue(kycRow["BANK_IFSC1"], 12));
            AddParameter(cmdPartyAccount, "PCOUNTRY", getCDSLcodeName("10", kycRow["PCOUNTRY"].ToString()));

            // The dividend bank MICR and account number reuse the primary bank's BANK_MICR1 and
            // BANK_ACNO1.
            AddParameter(cmdPartyAccount, "PDIVBKMICR", GetDatabaseValue(kycRow["BANK_MICR1"], 10));
            AddParameter(cmdPartyAccount, "PDIVBKACNO", GetDatabaseValue(kycRow["BANK_ACNO1"], 26));
            AddParameter(cmdPartyAccount, "PGROUPCODE", GetDatabaseValue(kycRow["DPGCODE"], 26));

            AddParameter(cmdPartyAccount, "PMOBILENO2", GetDatabaseValue(kycRow["SH_MOBILE"], 51));
            AddParameter(cmdPartyAccount, "PEMAILID2", GetDatabaseValue(kycRow["SH_EMAIL"], 51));
            AddParameter(cmdPartyAccount, "PMOBILENO3", GetDatabaseValue(kycRow["TH_MOBILE"], 51));
            AddParameter(cmdPartyAccount, "PEMAILID3", GetDatabaseValue(kycRow["TH_EMAIL"], 51));

            string sOccCode = "";
            string oc = "";
            // Convert.ToInt32 strips leading zeros, so "07" becomes "7" and maps to "R".
            // Non-numeric text throws here, before anything is inserted. Code 6, null and unlisted
            // codes bind "", and both 9 and 99 map to "ST".
            if (kycRow["OCCUPATION"] != DBNull.Value)
            {
                sOccCode = Convert.ToInt32(kycRow["OCCUPATION"]).ToString();
            }
            if (sOccCode == "1")
            {
                oc = "PS";
            }
            if (sOccCode == "2")
            {
                oc = "PV";
            }
            if (sOccCode == "3")
            {
                oc = "GS";
            }
            if (sOccCode == "4")
            {
                oc = "B";
            }
            if (sOccCode == "5")
            {
                oc = "P";
            }
            if (sOccCode == "6")
            {
                oc = "";
            }
            if (sOccCode == "7")
            {
                oc = "R";
            }
            if (sOccCode == "8")
            {
                oc = "H";
            }
            if (sOccCode == "9")
            {
                oc = "ST";
            }
            if (sOccCode == "99")
            {
                oc = "ST";
            }
            AddParameter(cmdPartyAccount, "POCCDETAIL", oc);
            string SH_FNAME2 = "";
            string FF_FNAME22 = "";
            string FF_FNAME32 = "";
             // The second holder's name is split with the same word rules as the first holder:
             // first word, second word, then the remaining words reversed.
             words = kycRow["SH_NAME"].ToString().Trim().Split(' ');
            wordNo = 0;
            foreach (string Fname in words)
            {
                wordNo = 1 + wordNo;
                if (wordNo == 1)
                {
                    SH_FNAME2 = Fname;
                }
                if (wordNo == 2)
                {
                    FF_FNAME22 = Fname;
                }
                if (wordNo > 2)
                {
                    FF_FNAME32 = Fname + " " + FF_FNAME32;
                }
            }
            if (FF_FNAME32 == "")
            {
                FF_FNAME32 = FF_FNAME22; FF_FNAME22 = "";
            }
            AddParameter(cmdPartyAccount, "PNAME2", SH_FNAME2);
            AddParameter(cmdPartyAccount, "PNAME2A", FF_FNAME22);
            AddParameter(cmdPartyAccount, "PNAME2B", FF_FNAME32);
            AddParameter(cmdPartyAccount, "PUID2", GetDatabaseValue(kycRow["SH_UID"], 14));
            AddParameter(cmdPartyAccount, "PPANNO2", GetDatabaseValue(kycRow["SH_PAN"], 12));
            string TH_FNAME2 = "";
            string TF_FNAME22 = "";
            string TF_FNAME32 = "";
             // The third holder uses the same split, into PNAME3, PNAME3A and PNAME3B.
             words = kycRow["TH_NAME"].ToString().Trim().Split(' ');
            wordNo = 0;
            foreach (string Fname in words)
            {
                wordNo = 1 + wordNo;

                if (wordNo == 1)
                {
                    TH_FNAME2 = Fname;
                }
                if (wordNo == 2)
                {
                    TF_FNAME22 = Fname;
                }
                if (wordNo > 2)
                {
                    TF_FNAME32 = Fname + " " + TF_FNAME32;
                }
            }
            if (TF_FNAME32 == "")
            {
                TF_FNAME32 = TF_FNAME22; TF_FNAME22 = "";
            }
            AddParameter(cmdPartyAccount, "PNAME3", TH_FNAME2);
            AddParameter(cmdPartyAccount, "PNAME3A", TF_FNAME22);
            AddParameter(cmdPartyAccount, "PNAME3B", TF_FNAME32);
            AddParameter(cmdPartyAccount, "PUID3", GetDatabaseValue(kycRow["TH_UID"], 13));
            AddParameter(cmdPartyAccount, "PPANNO3", GetDatabaseValue(kycRow["TH_PAN"], 12));

            string POAID1 = "";
            string POAID2 = "";
            // POA ids are filled only when POA_FLAG is "Y", POA_STATUS is exactly "Accept" (a
            // case-sensitive match) and POAID is not null. In every other case both bind empty
            // strings.
            if (kycRow["POA_FLAG"].ToString() == "Y")
            {
                if (kycRow["POA_STATUS"].ToString() == "Accept")
                {

                    if (kycRow["POAID"] != DBNull.Value)
                    {
                        POAID1 = Mid(kycRow["POAID"].ToString(), 0, 8);
                        POAID2 = Mid(kycRow["POAID"].ToString(), 8, 8);
                    }
                }
            }
            AddParameter(cmdPartyAccount, "PPOAID1", POAID1);
            AddParameter(cmdPartyAccount, "PPOAID2", POAID2);
            AddParameter(cmdPartyAccount, "PPOAREGNO", GetDatabaseValue(kycRow["DP_STAMP"], 10));
            string sNGFLAG = "N";
            // When the PAN value equals "P", the sub-status depends on whether nominee rows exist:
            // "03" with nominees and "69" without. NGFLAG becomes "G" if the first nominee has a
            // guardian name. Any other PAN value binds "03", and NGFLAG stays "N".
            string tmp = GetDatabaseValue(kycRow["PAN"], 11);
            if (tmp == "P")
            {
                sqlCom = null;
                sqlCom = CreateCommand();
                sqlCom.CommandText = "SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
                AddParameter(sqlCom, "PREG_NO", kycRow["REG_NO"].ToString());
                DataTable tmpDataTable = GetDataTable(sqlCom);
                if (tmpDataTable.Rows.Count > 0)
                {
                    if (tmpDataTable.Rows[0]["GRDN_NAME"].ToString() != "")
                    {
                        sNGFLAG = "G";
                    }
                    AddParameter(cmdPartyAccount, "PSUBSTATUS", "03");
                }
                else
                {
                    AddParameter(cmdPartyAccount, "PSUBSTATUS", "69");
                }
            }
            else
            {
                AddParameter(cmdPartyAccount, "PSUBSTATUS", "03");
            }
            AddParameter(cmdPartyAccount, "PNGFLAG", sNGFLAG);
            AddParameter(cmdPartyAccount, "PINTROCODE", GetDatabaseValue(kycRow["BRANCHIND"], 10));
            string sNominee = "";
            // Nominees are read again here to choose PSUBTYPEDETAIL: "03" when any exist and "69"
            // when none do.
            sqlCom = null;
            sqlCom = CreateCommand();
            sqlCom.CommandText = "SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
            AddParameter(sqlCom, "PREG_NO", kycRow["REG_NO"].ToString());
            DataTable dtNominee = GetDataTable(sqlCom);
            if (dtNominee.Rows.Count > 0)
            {
                sNominee = "03";
                int nomSlNo = 0;
                // Each nominee row is inserted at once, before the party-account insert below.
                // This code opens no transaction of its own, so a failure at that later insert
                // leaves these NOMINEE rows for the CONTROLNO already written.
                foreach (DataRow drDatarow in dtNominee.Rows)
                {
                    nomSlNo = 1 + nomSlNo;
                    sqlCom = null;
                    sqlCom = CreateCommand();
                    sqlCom.CommandText = " INSERT INTO " + GlobalVariable.CdslUser + ".NOMINEE@" + GlobalVariable.CdslLink + "  (CONTROLNO,NGFLAG,NOMSLNO,NNAME,NDOB,NADD1,NADD2,NADD3,NADD4,NSTATE,NPINCODE,  NCOUNTRY,RELATION,PERCENTAGE,RESIDUAL_SEC_FLAG,NGNAME,NGADD1,NGADD2,NGADD3,NGADD4,NGPINCODE,   NGSTATE,NGCOUNTRY,NGRELATION, NEMAILNO,NMOBILENO ) VALUES " +
                                        " (:PCONTROLNO,'N',:PNOMSLNO,:PNNAME,:PNDOB,:PNADD1,:PNADD2,:PNADD3,:PNADD4,:PNSTATE,:PNPINCODE,   :PNCOUNTRY,:PRELATION,:PPERCENTAGE,'Y',:PNGNAME,:PNGADD1,:PNGADD2,:PNGADD3,:PNGADD4,:PNGPINCODE,:PNGSTATE,:PNGCOUNTRY,:PNGRELATION, :PNEMAILNO,:PNMOBILENO )  ";
                    AddParameter(sqlCom, "PCONTROLNO", GetDatabaseValue(kycRow["REG_NO"], 11));
                    AddParameter(sqlCom, "PNNAME", drDatarow["NOM_NAME"].ToString());
                    // The serial number is "0" plus the count: 1 gives "01" and 9 gives "09", but
                    // 10 gives "010".
                    AddParameter(sqlCom, "PNOMSLNO", "0" + nomSlNo.ToString());
                    sGender = null;
                    sGender = GetDatabaseValue(kycRow["NOM_DOB"], GlobalVariable.DateFormat);
                    if (string.IsNullOrEmpty(sGender))
                    {
                        sGender = string.Empty;
                    }
                    AddParameter(sqlCom, "PNDOB", sGender);
                    string AddA = "";
                    string AddB = "";
                    string AddC = "";
                    string AddD = "";
                    string AddE = "";
                    // Splits the nominee address on commas and keeps up to five pieces, trimming
                    // only the whole string. "12 Main St, Area, Town" gives "12 Main St", " Area"
                    // and " Town". Only the first three pieces are bound, and PNADD4 takes
                    // NOM_CITY instead.
                    string[] NOM = drDatarow["NOM_ADDRESS"].ToString().Trim().Split(',');
                    int NOI = 0;
                    foreach (string Fname in NOM)
                    {
                        NOI = 1 + NOI;
                        if (NOI == 1)
                        {
                            AddA = Fname;
                        }
                        if (NOI == 2)
                        {
                            AddB = Fname;
                        }
                        if (NOI == 3)
                        {
                            AddC = Fname;
                        }
                        if (NOI == 4)
                        {
                            AddD = Fname;
                        }
                        if (NOI == 5)
                        {
                            AddE = Fname;
                        }
                    }

                    AddParameter(sqlCom, "PNADD1", AddA);
                    AddParameter(sqlCom, "PNADD2", AddB);
                    AddParameter(sqlCom, "PNADD3", AddC);
                    AddParameter(sqlCom, "PNADD4", GetDatabaseValue(drDatarow["NOM_CITY"], 21));
                    AddParameter(sqlCom, "PNPINCODE", GetDatabaseValue(drDatarow["NOM_PIN"], 21));
                    AddParameter(sqlCom, "PNSTATE", GetDatabaseValue(drDatarow["NOM_STATE"], 21));
                    // Both the nominee and guardian country are bound as the literal "India",
                    // whatever the stored address says.
                    AddParameter(sqlCom, "PNCOUNTRY", "India");


                    AddParameter(sqlCom, "PRELATION", GetDatabaseValue(drDatarow["NOM_RELATIONS"], 3));
                    AddParameter(sqlCom, "PNEMAILNO", GetDatabaseValue(drDatarow["NOM_EMAIL"], 50));
                    AddParameter(sqlCom, "PNMOBILENO", GetDatabaseValue(drDatarow["NOM_MOBILE"], 12));
                    AddParameter(sqlCom, "PPERCENTAGE", GetDatabaseValue(drDatarow["PERCNTAGE"], 21));

                    AddParameter(sqlCom, "PNGNAME", GetDatabaseValue(drDatarow["GRDN_NAME"], 21));
                    string GAdd1 = "";
                    string GAdd2 = "";
                    string GAdd3 = "";
                    string GAdd4 = "";
                    string GAdd5 = "";
                    // The guardian address is split the same way, but four comma pieces are bound
                    // here; any fifth and later pieces are dropped.
                    string[] GAdd = drDatarow["GRDN_ADDRESS"].ToString().Trim().Split(',');
                    int GCI = 0;
                    foreach (string Fname in GAdd)
                    {
                        GCI = 1 + GCI;
                        if (GCI == 1)
                        {
                            GAdd1 = Fname;
                        }
                        if (GCI == 2)
                        {
                            GAdd2 = Fname;
                        }
                        if (GCI == 3)
                        {
                            GAdd3 = Fname;
                        }
                        if (GCI == 4)
                        {
                            GAdd4 = Fname;
                        }
                        if (GCI == 5)
                        {
                            GAdd5 = Fname;
                        }
                    }
                    AddParameter(sqlCom, "PNGADD1", GAdd1);
                    AddParameter(sqlCom, "PNGADD2", GAdd2);
                    AddParameter(sqlCom, "PNGADD3", GAdd3);
                    AddParameter(sqlCom, "PNGADD4", GAdd4);
                    AddParameter(sqlCom, "PNGPINCODE", GetDatabaseValue(drDatarow["GRDN_PIN"], 21));
                    AddParameter(sqlCom, "PNGSTATE", GetDatabaseValue(drDatarow["GRDN_STATE"], 21));
                    AddParameter(sqlCom, "PNGCOUNTRY", "India");
                    AddParameter(sqlCom, "PNGRELATION", GetDatabaseValue(drDatarow["GRDN_RELATION"], 21));

                    ExecuteNonQuery(sqlCom);
                }
            }
            else
            {
                sNominee = "69";
            }

            AddParameter(cmdPartyAccount, "PSUBTYPEDETAIL", sNominee);
            // Runs the party-account insert only after every placeholder has been bound on the
            // paths above, including the conditional ones.
            ExecuteNonQuery(cmdPartyAccount);
            // The segment date is updated with "03" only after both inserts succeed, and then the
            // method reports success.
            updatesegmentDate(RegNo, "03");
            return true;
        }
    }
}
