/*
 * Copies a registration's change request from the local KDC_MASTER and KDC_REG tables into a
 * depository's PARTYMST_MODIFY table, reached through a database link named in GlobalVariable.
 * Each update method reads the master row and the registration row for RegNo, then builds one
 * INSERT whose column list and value list grow in step, one block for each CHK flag set to "Y" in
 * the master row. It then binds parameters for the same flags and runs the statement once through
 * ExecuteNonQuery. getcyccode supplies the state code used by the CDSL address block. Both methods
 * show a message box and return false when the master row is missing, and return true after the
 * insert runs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Utility;

namespace Utility
{
    public partial class GlobalFunctions
    {
        //Update Data to CDSL

        public static Boolean UpdateToCDSL(string scode, string RegNo)
        {

            // Builds and runs a single insert into CDSL's PARTYMST_MODIFY for RegNo. The address,
            // nominee, email, mobile, power of attorney and bank sections are each included only
            // when their CHK flag in the master row is "Y".
            Boolean bln = false;
            string STR = String.Empty;
            IDbCommand CMD = null;
            string MYSQL = String.Empty;
            string sValue = String.Empty;

            // The master row carries both the CHK flags that choose the sections and the new
            // values sent for them.
            CMD = CreateCommand();
            CMD.CommandText = "SELECT * FROM KDC_MASTER WHERE REG_NO = :PREG_NO";
            AddParameter(CMD, "PREG_NO", RegNo);
            DataTable dt = GetDataTable(CMD);

            // KDC_REG is read only for BENID, which becomes the client id of the inserted row.
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT * FROM KDC_REG WHERE REG_NO = :PREG_NO";
            AddParameter(cmd, "PREG_NO", RegNo);
            DataTable dtReg = GetDataTable(cmd);

            string snologin = string.Empty;

            // A missing master row stops the method before any SQL is built, so nothing is written
            // and the caller gets false.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Registration " + RegNo + " Not Found in KDC Master");
                return false;
            }



            // Only the first row of each table is used.
            STR = dtReg.Rows[0]["BENID"].ToString();
            DataRow dr = dt.Rows[0];
            CMD = null;
            bln = true;

            // The schema user and link name are concatenated into the SQL text, not bound. Every
            // column block added here must be matched by a value block below in the same order and
            // under the same condition, or the insert fails with a column and value count
            // mismatch.
            MYSQL = "INSERT INTO " + GlobalVariable.CdslUser + ".PARTYMST_MODIFY@" + GlobalVariable.CdslLink + "  " +
                "(CLIENTID,ENTRY_DATE,MUSER,CUSER";

            //----------ADDRESS
            if (dr["CHKADDRESS"].ToString() == "Y")
            {
                MYSQL += ",LADD1,LADD2,LADD3,LCITY,PINCODE,LSTATE,COUNTRY";
            }

            //----------NOMINEE
            if (dr["CHKNOMINEE"].ToString() == "Y")
            {
                // The embedded line breaks are only whitespace inside the SQL text.
                MYSQL += ",NNAME,NDOB,NADD1,NADD2,NADD3,NCITY,NCOUNTRY,NPIN,NPHNO,NOMRELATION\r\n"; 
                MYSQL += ",NUID,NPAN,NEMAILID,NOMPERCENT,NGNAME \r\n";
                MYSQL += ",NGADD1,NGADD2,NGADD3,NGCITY,NGPIN,NGCOUNTRY";
            }
            //Email
            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                MYSQL += ",EMAILNO";
            }

            //--------------MOBILE
            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                // MOBILE adds LPHNOS. A full landline (ISDSTD and PHONENO both non-empty) adds
                // ADDPHONENUMBER; otherwise MOBILE2 adds ALTERPHONENUMBER. LPHONEINDICATOR is
                // always added. Example: MOBILE and MOBILE2 set, ISDSTD empty gives LPHNOS,
                // ALTERPHONENUMBER, LPHONEINDICATOR.
                if (dr["MOBILE"].ToString() != "")
                {
                    MYSQL += ",LPHNOS ";
                }
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    MYSQL += ", ADDPHONENUMBER";
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        MYSQL += ", ALTERPHONENUMBER ";
                    }
                }
                MYSQL += ",LPHONEINDICATOR ";
            }
            //Power Of Attonery
            if (dr["CHKPOA"].ToString() == "Y")
            {
                MYSQL += ",POAREGNUMBER,POAREMARKS,POASETUPDATE,POASTATUS";
            }
            //Bank
            if (dr["CHKBANK"].ToString() == "Y")
            {
                MYSQL += ",DIVACCTYPE,DIVBANKAC,DIVBANKCODE,DIVBANKCURR,DIVIFSCCODE";
            }

            // ENTRY_DATE comes from the database server's SYSDATE, so no parameter is bound for
            // it.
            MYSQL += ") Values (:PCLIENTID,TO_DATE(SYSDATE),:PMUSER,:PCUSER";

            if (dr["CHKADDRESS"].ToString() == "Y")
            {

                MYSQL += ",:PLADD1,:PLADD2,:PLADD3,:PLCITY,:PPINCODE,:PLSTATE,:PCOUNTRY";
            }

            if (dr["CHKNOMINEE"].ToString() == "Y")
            {
                // The nominee date of birth is bound as text and parsed by TO_DATE with
                // DD-MM-YYYY, so the string produced from GlobalVariable.DateFormat has to match
                // that layout.
                MYSQL += ",:PNNAME,TO_DATE(:PNDOB,'DD-MM-YYYY'),:PNADD1,:PNADD2,:PNADD3,:PNCITY,:PNCOUNTRY,:PNPIN,:PNPHNO,:PNOMRELATION\r\n";
                MYSQL += ",:PNUID,:PNPAN,:PNEMAILID,:PNOMPERCENT,:PNGNAME \r\n";
                MYSQL += ",:PNGADD1,:PNGADD2,:PNGADD3,:PNGCITY,:PNGPIN,:PNGCOUNTRY";
            }

            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                MYSQL += ",:PEMAILNO";
            }

            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                if (dr["MOBILE"].ToString() != "")
                {
                    MYSQL += ", :PLPHNOS ";
                }
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    MYSQL += ", :PADDPHONENUMBER ";
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        MYSQL += ",:PALTERPHONENUMBER ";
                    }
                }
                MYSQL += ",:PLPHONEINDICATOR";
            }

            if (dr["CHKPOA"].ToString() == "Y")
            {
                // POASETUPDATE is filled from SYSDATE inside the SQL, so only three POA parameters
                // are bound later.
                MYSQL += ",:PPOAREGNUMBER,:PPOAREMARKS,SYSDATE,:PPOASTATUS";
            }

            if (dr["CHKBANK"].ToString() == "Y")
            {
                // DIVBANKCURR is the literal 'INR' in the SQL, so no parameter is bound for the
                // currency.
                MYSQL += ",:PDIVACCTYPE,:PDIVBANKAC,:PDIVBANKCODE,'INR',:PDIVIFSCCODE";
            }
            MYSQL += ")";
            IDbCommand CMD_CDSL = CreateCommand();
            CMD_CDSL.CommandText = MYSQL;
            // MUSER is the user id stored on the master row, and CUSER is sent as an empty string.
            AddParameter(CMD_CDSL, "PMUSER", dr["ADD_USERID"].ToString());
            AddParameter(CMD_CDSL, "PCUSER", "");
            AddParameter(CMD_CDSL, "PCLIENTID", STR);

            if (dr["CHKADDRESS"].ToString() == "Y")
            {
                AddParameter(CMD_CDSL, "PLADD1", GetDatabaseValue(dr["CADD"], 30));
                AddParameter(CMD_CDSL, "PLADD2", GetDatabaseValue(dr["CADD2"], 30));
                AddParameter(CMD_CDSL, "PLADD3", GetDatabaseValue(dr["CADD3"], 30));
                AddParameter(CMD_CDSL, "PLCITY", GetDatabaseValue(dr["CCITY"], 36));
                AddParameter(CMD_CDSL, "PPINCODE", GetDatabaseValue(dr["CPIN"], 8));
                // The state goes through getcyccode, so a state with no matching KYC_CODES row is
                // sent as an empty string. The country is the fixed code "IN".
                AddParameter(CMD_CDSL, "PLSTATE", getcyccode(dr["CSTATE"].ToString()));
                AddParameter(CMD_CDSL, "PCOUNTRY", "IN");
            }

            if (dr["CHKNOMINEE"].ToString() == "Y")
            {
                //NOMINEE DETAILS
                IDbCommand cmd_nom = CreateCommand();
                cmd_nom = null;
                cmd_nom = CreateCommand();
                // When several nominee rows exist for the registration, only the first one is
                // sent.
                cmd_nom.CommandText = "SELECT * FROM SYSADM.KDC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
                AddParameter(cmd_nom, "PREG_NO", RegNo);
                DataTable dt_nom = GetDataTable(cmd_nom);
                if (dt_nom.Rows.Count > 0)
                {
                    DataRow dr_nom = dt_nom.Rows[0];
                    AddParameter(CMD_CDSL, "PNNAME", GetDatabaseValue(dr_nom["NOM_NAME"], 21));
                    // A null or empty date of birth is bound as an empty string.
                    sValue = null;
                    sValue = GetDatabaseValue(dr_nom["NOM_DOB"], GlobalVariable.DateFormat);
                    if (string.IsNullOrEmpty(sValue))
                    {
                        sValue = string.Empty;
                    }
                    AddParameter(CMD_CDSL, "PNDOB", sValue);

                    string add1 = ""; string add2 = ""; string add3 = ""; string city = "";
                    // The trimmed address is split on commas, and the first four pieces fill ADD1,
                    // ADD2, ADD3 and CITY. Extra pieces are dropped, and missing ones stay empty.
                    // Example: "12 Main St, Block B, Sector 4, Pune, MH" gives "12 Main St", "
                    // Block B", " Sector 4", " Pune". The leading spaces stay because only the
                    // whole string is trimmed, and " MH" is lost.
                    string add = dr_nom["NOM_ADDRESS"].ToString().Trim();
                    string[] add_array = add.Split(',');
                    int cntr = 0;
                    foreach (string id in add_array)
                    {
                        cntr = cntr + 1;
                        if (cntr == 1) { add1 = id; }
                        if (cntr == 2) { add2 = id; }
                        if (cntr == 3) { add3 = id; }
                        if (cntr == 4) { city = id; }

                    }

                    AddParameter(CMD_CDSL, "PNADD1", add1);
                    AddParameter(CMD_CDSL, "PNADD2", add2);
                    AddParameter(CMD_CDSL, "PNADD3", add3);
                    AddParameter(CMD_CDSL, "PNCITY", city);

                    AddParameter(CMD_CDSL, "PNPIN", GetDatabaseValue(dr_nom["NOM_PIN"], 21));
                    // The nominee country is the word "India", while the CDSL address block uses
                    // the code "IN".
                    AddParameter(CMD_CDSL, "PNCOUNTRY", "India");

                    AddParameter(CMD_CDSL, "PNOMRELATION", GetDatabaseValue(dr_nom["NOM_RELATIONS"], 3));

                    AddParameter(CMD_CDSL, "PNEMAILID", GetDatabaseValue(dr_nom["NOM_EMAIL"], 50));
                    AddParameter(CMD_CDSL, "PNUID", GetDatabaseValue(dr_nom["NOM_AADHAR"], 12));
                    AddParameter(CMD_CDSL, "PNPHNO", GetDatabaseValue(dr_nom["NOM_MOBILE"], 12));
                    AddParameter(CMD_CDSL, "PNPAN", GetDatabaseValue(dr_nom["NOM_PAN"], 12));
                    AddParameter(CMD_CDSL, "PNOMPERCENT", GetDatabaseValue(dr_nom["PERCNTAGE"], 21));   // NOMINEE PERCENTAGE
                    // NOMINEE GRDIAN NAME
                    AddParameter(CMD_CDSL, "PNGNAME", GetDatabaseValue(dr_nom["GRDN_NAME"], 21));

                    string add_1 = ""; string add_2 = ""; string add_3 = ""; string city_ = "";
                    // The guardian address is split the same way: the first four comma pieces fill
                    // address lines one to three and the city.
                    string GRDN_ADDRESS = dr_nom["GRDN_ADDRESS"].ToString().Trim();
                    string[] add_array_ = GRDN_ADDRESS.Split(',');
                    int cntr_ = 0;
                    foreach (string id in add_array_)
                    {
                        cntr_ = cntr_ + 1;
                        if (cntr_ == 1) { add_1 = id; }
                        if (cntr_ == 2) { add_2 = id; }
                        if (cntr_ == 3) { add_3 = id; }
                        if (cntr_ == 4) { city_ = id; }

                    }

                    AddParameter(CMD_CDSL, "PNGADD1", add_1);
                    AddParameter(CMD_CDSL, "PNGADD2", add_2);
                    AddParameter(CMD_CDSL, "PNGADD3", add_3);
                    AddParameter(CMD_CDSL, "PNGCITY", city_);

                    AddParameter(CMD_CDSL, "PNGPIN", GetDatabaseValue(dr_nom["GRDN_PIN"], 21));
                    AddParameter(CMD_CDSL, "PNGCOUNTRY", "India");
                }
                else
                {
                    // Without a nominee row the nominee columns are sent empty.
                    foreach (string sName in new string[] { "PNNAME", "PNDOB", "PNADD1", "PNADD2", "PNADD3", "PNCITY", "PNCOUNTRY", "PNPIN", "PNPHNO", "PNOMRELATION",
                        "PNUID", "PNPAN", "PNEMAILID", "PNOMPERCENT", "PNGNAME", "PNGADD1", "PNGADD2", "PNGADD3", "PNGCITY", "PNGPIN", "PNGCOUNTRY" })
                        AddParameter(CMD_CDSL, sName, DBNull.Value);
                }

            }

            // The bank type, account, MICR and IFSC values all come from the first bank slot (the
            // columns ending in 1) of the master row.
            if (dr["CHKBANK"].ToString() == "Y")
            {
                AddParameter(CMD_CDSL, "PDIVACCTYPE", GetDatabaseValue(dr["BANK_ACTYPE1"], 46));
                AddParameter(CMD_CDSL, "PDIVBANKAC", GetDatabaseValue(dr["BANK_ACNO1"], 46));
                AddParameter(CMD_CDSL, "PDIVBANKCODE", GetDatabaseValue(dr["BANK_MICR1"], 46));
                AddParameter(CMD_CDSL, "PDIVIFSCCODE", GetDatabaseValue(dr["BANK_IFSC1"], 46));
            }

            // These three parameters pair with the three POA placeholders. The setup date is
            // supplied by SYSDATE.
            if (dr["CHKPOA"].ToString() == "Y")
            {
                AddParameter(CMD_CDSL, "PPOAREGNUMBER", GetDatabaseValue(dr["POAID"], 46));
                AddParameter(CMD_CDSL, "PPOAREMARKS", GetDatabaseValue(dr["POA_REMARK"], 46));
                AddParameter(CMD_CDSL, "PPOASTATUS", GetDatabaseValue(dr["POA_FLAG"], 46));
            }

            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                AddParameter(CMD_CDSL, "PEMAILNO", GetDatabaseValue(dr["EMAIL"], 151));
            }

            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                // The indicator becomes "M" when MOBILE is set, or when MOBILE2 is used as the
                // fallback. With only a landline it stays empty. Example: ISDSTD "022", PHONENO
                // "2345678", no mobiles gives ADDPHONENUMBER "0222345678" and indicator "".
                string SORTPH = "";
                string INDPHNO = "";

                if (dr["MOBILE"].ToString() != "")
                {
                    INDPHNO = "M";
                    AddParameter(CMD_CDSL, "PLPHNOS", GetDatabaseValue(dr["MOBILE"], 11));
                }
                // These conditions repeat the ones that chose the mobile columns, so each bound
                // phone parameter has its placeholder.
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    // The STD code and number are joined with no separator.
                    SORTPH = dr["ISDSTD"].ToString() + dr["PHONENO"].ToString();
                    AddParameter(CMD_CDSL, "PADDPHONENUMBER",SORTPH);
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        INDPHNO = "M";
                        AddParameter(CMD_CDSL, "PALTERPHONENUMBER", dr["MOBILE2"].ToString());
                    }
                }
                AddParameter(CMD_CDSL, "PLPHONEINDICATOR", INDPHNO);
            }
            // The insert runs once, with no catch here, so a database error reaches the caller
            // instead of the return.
            ExecuteNonQuery(CMD_CDSL);
            return true;
        }
        
        /// <summary>
        /// Looks up the CKYC value for scode in KYC_CODES among rows of TYPE '11'. It returns the
        /// first match, or an empty string when no row matches.
        /// </summary>
        public static string getcyccode(string scode) {

            string strRetVal = "";
            IDbCommand Comm = CreateCommand();
            Comm.CommandText = "SELECT CKYC FROM KYC_CODES WHERE TYPE='11' AND CODE=:PCODE";
            AddParameter(Comm, "PCODE", scode);
            DataTable dt = GetDataTable(Comm);
            if (dt.Rows.Count != 0)
            {
                strRetVal = dt.Rows[0]["CKYC"].ToString();
            }
            return strRetVal;
        }
        //Update Data to NSDL

        public static Boolean UpdateToNSDL(string scode, string RegNo)
        {

            // Builds and runs a single insert into NSDL's PARTYMST_MODIFY for RegNo. The flow is
            // the same as UpdateToCDSL, but the column names differ, there is no CUSER or nominee
            // section, and it adds a FATCA section plus bank name and address.
            Boolean bln = false;
            string STR = String.Empty;
            IDbCommand CMD = null;
            string MYSQL = String.Empty;
            string sValue = String.Empty;

            CMD = CreateCommand();
            CMD.CommandText = "SELECT * FROM KDC_MASTER WHERE REG_NO = :PREG_NO";
            AddParameter(CMD, "PREG_NO", RegNo);
            DataTable dt = GetDataTable(CMD);

            IDbCommand cmd = CreateCommand();
            cmd.CommandText = "SELECT * FROM KDC_REG WHERE REG_NO = :PREG_NO";
            AddParameter(cmd, "PREG_NO", RegNo);
            DataTable dtReg = GetDataTable(cmd);

            string snologin = string.Empty;

            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("Registration " + RegNo + " Not Found in KDC Master");
                return false;
            }


            // BENID from the first KDC_REG row is the client id, as in the CDSL path.
            STR = dtReg.Rows[0]["BENID"].ToString();
            DataRow dr = dt.Rows[0];
            CMD = null;
            bln = true;


            // The schema user and link come from the Nsdl settings in GlobalVariable. The column
            // and value blocks below must stay paired in order and condition.
            MYSQL = "INSERT INTO " + GlobalVariable.NsdlUser + ".PARTYMST_MODIFY@" + GlobalVariable.NsdlLink + "  " +
                "(CLIENTID,ENTRY_DATE,MUSER";

            //----------ADDRESS
            if (dr["CHKADDRESS"].ToString() == "Y")
            {
                // The city goes into LADD4, since this table has no separate city column here.
                MYSQL += ",LADD1,LADD2,LADD3,LADD4,PINCODE,STATE";
            }
            //Email
            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                MYSQL += ",FHEMAIL";
            }

            //--------------MOBILE
            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                // LPHNOS is added at most once: either a full landline or MOBILE2 triggers it, and
                // the two branches exclude each other.
                if (dr["MOBILE"].ToString() != "")
                {
                    MYSQL += ",FHMOB";
                }
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    MYSQL += ", LPHNOS ";
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        MYSQL += ",LPHNOS";
                    }
                }
            }
            //----------FATCA

            if (dr["CHKFATCA"].ToString() == "Y")
            {
                MYSQL += ",FATCA_FLAG";
            }
            //Power Of Attonery
            if (dr["CHKPOA"].ToString() == "Y")
            {
                MYSQL += ",POAID";
            }
            //Bank
            if (dr["CHKBANK"].ToString() == "Y")
            {
                MYSQL += ",BKACNO,BKNAME,BKADD1,BKADD2";
            }

            // As in the CDSL insert, ENTRY_DATE is taken from SYSDATE on the server.
            MYSQL += ") Values (:PCLIENTID,TO_DATE(SYSDATE),:PMUSER";

            if (dr["CHKADDRESS"].ToString() == "Y")
            {
                MYSQL += ",:PLADD1,:PLADD2,:PLADD3,:PLADD4,:PPINCODE,:PSTATE";
            }

            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                MYSQL += ",:PFHEMAIL";
            }

            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                if (dr["MOBILE"].ToString() != "")
                {
                    MYSQL += ",:PFHMOB";
                }
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    MYSQL += ", :PLPHNOS ";
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        MYSQL += ",:PLPHNOS";
                    }
                }
            }

            if (dr["CHKFATCA"].ToString() == "Y")
            {
                MYSQL += ",:PFATCA_FLAG";
            }

            if (dr["CHKPOA"].ToString() == "Y")
            {
                MYSQL += ",:POAID";
            }

            if (dr["CHKBANK"].ToString() == "Y")
            {
                MYSQL += ",:PBKACNO,:PBKNAME,:PBKADD1,:PBKADD2";
            }
            MYSQL += ")";
            IDbCommand CMD_NSDL = CreateCommand();
            CMD_NSDL.CommandText = MYSQL;
            if (dr["CHKADDRESS"].ToString() == "Y")
            {

                AddParameter(CMD_NSDL, "PLADD1", GetDatabaseValue(dr["CADD"], 36));
                AddParameter(CMD_NSDL, "PLADD2", GetDatabaseValue(dr["CADD2"], 36));
                AddParameter(CMD_NSDL, "PLADD3", GetDatabaseValue(dr["CADD3"], 36));
                AddParameter(CMD_NSDL, "PLADD4", GetDatabaseValue(dr["CCITY"], 36));
                AddParameter(CMD_NSDL, "PPINCODE", GetDatabaseValue(dr["CPIN"], 8));
                // The state is resolved through GetDatabaseValue with StaticDataType.State and
                // then upper-cased, not through getcyccode as in the CDSL path.
                AddParameter(CMD_NSDL, "PSTATE", GetDatabaseValue(dr["CSTATE"], 36, StaticDataType.State).ToUpper());

            }

            if (dr["CHKBANK"].ToString() == "Y")
            {
                // The single bank address is split into BKADD1 and BKADD2 by Mid at offsets 0 and
                // 30, each with length 30.
                sValue = GetDatabaseValue(dr["BANK_ADDRESS1"]);
                AddParameter(CMD_NSDL, "PBKACNO", GetDatabaseValue(dr["BANK_ACNO1"], 26));
                AddParameter(CMD_NSDL, "PBKNAME", GetDatabaseValue(dr["BANK_NAME1"], 34));
                AddParameter(CMD_NSDL, "PBKADD1", Mid(sValue, 0, 30));
                AddParameter(CMD_NSDL, "PBKADD2", Mid(sValue, 30, 30));
            }

            if (dr["CHKPOA"].ToString() == "Y")
            {
                AddParameter(CMD_NSDL, "POAID", GetDatabaseValue(dr["POAID"], 46));
            }

            if (dr["CHKFATCA"].ToString() == "Y")
            {
                // When the FATCA section is included, its flag is always the literal "Y".
                AddParameter(CMD_NSDL, "PFATCA_FLAG", "Y");
            }

            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                AddParameter(CMD_NSDL, "PFHEMAIL", GetDatabaseValue(dr["EMAIL"], 151));
            }

            if (dr["CHKMOBILE"].ToString() == "Y")
            {
                string SORTPH = "";

                if (dr["MOBILE"].ToString() != "")
                {
                    AddParameter(CMD_NSDL, "PFHMOB", GetDatabaseValue(dr["MOBILE"], 11));
                }
                // LPHNOS holds every secondary number in one string. With a landline and MOBILE2
                // it is MOBILE2, then " ,", then STD code and number, e.g. "9876543210
                // ,0222345678". With a landline only it is "0222345678", and with MOBILE2 only it
                // is MOBILE2.
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        SORTPH = dr["MOBILE2"].ToString() + " ," + dr["ISDSTD"].ToString() + dr["PHONENO"].ToString();
                        AddParameter(CMD_NSDL, "PLPHNOS", SORTPH);
                    }
                    else
                    {
                        AddParameter(CMD_NSDL, "PLPHNOS", dr["ISDSTD"].ToString() + dr["PHONENO"].ToString());
                    }
                }
                else
                {
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        AddParameter(CMD_NSDL, "PLPHNOS", dr["MOBILE2"].ToString());
                    }
                }
            }
            // The client id and the master row's ADD_USERID are bound last. Their placeholders sit
            // at the start of the value list.
            AddParameter(CMD_NSDL, "PCLIENTID", STR);
            AddParameter(CMD_NSDL, "PMUSER", dr["ADD_USERID"].ToString());
            // The statement runs once, and any database error from it propagates to the caller.
            ExecuteNonQuery(CMD_NSDL);
            return true;
        }
        
    }
}
