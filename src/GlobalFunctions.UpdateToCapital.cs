/*
 * Copies one approved KDC_MASTER change request into the capital master and the tables around it,
 * working from a single request row dr. The PARTYMST statement is assembled in two passes. First
 * the SET text grows clause by clause from the CHK* flags, then cmd receives the matching
 * parameters under the same tests, and it executes only at the very end. In between, each side
 * table (nominee detail, user-defined platform flags, party segments, client detail, sub-client,
 * bank details, personal detail) is written at once through its own short-lived command. The
 * reused strings sqlQry and tRes and the reused command xcmd are shared scratch state across all
 * steps, and the method finishes by calling UpdateToCurrency.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.OracleClient;
using Ionic.Zip;
using Newtonsoft.Json;


namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Applies one approved change request to the capital master. It reads the KDC_MASTER row
        /// for the client, segment and registration number. It then builds a single PARTYMST UPDATE
        /// whose SET list depends on the CHK* flags of that row, writes the side tables (nominee,
        /// trading platforms, exchange segments, DP, bank, Aadhaar) and finally runs the PARTYMST
        /// update and the currency update.
        /// </summary>
        public static bool UpdateToCapital(string ClientCode, string scode, string RegNo)
        {
            bool flag = false;
            // PanType links the two passes. It is set while the SET text is built and tested again
            // when parameters are bound, so the personal-details placeholders and their values
            // appear together or not at all.
            string PanType = string.Empty;
            // xcmd gets a fresh command from CreateCommand before each new statement, so
            // parameters added for one lookup never carry over into the next statement it runs.
            IDbCommand xcmd = null;

            xcmd = CreateCommand();
            // The three keys together pick the request, and the bind names PCLIENTCODE, STYPE and
            // PREG_NO must match the placeholders in this text exactly.
            xcmd.CommandText = "SELECT * FROM KDC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE AND REG_NO=:PREG_NO";
            AddParameter(xcmd, "PCLIENTCODE", ClientCode);
            AddParameter(xcmd, "STYPE", scode);
            AddParameter(xcmd, "PREG_NO", RegNo);
            DataTable dt = GetDataTable(xcmd);
            string par_code = string.Empty;
            DataRow dr = null;
            // A missing request row or a missing PARTYMST row stops everything before any write
            // and returns false.
            if (dt.Rows.Count == 0)
            {
                // MessageBox.Show is modal, so the method blocks until the user dismisses the
                // message and only then returns false.
                MessageBox.Show("Client Code " + ClientCode + " Not Found in KDC Master");
                return false;
            }

            // Only the first matching request row is used, even if the query returns more than
            // one.
            dr = dt.Rows[0];

            xcmd = null;
            xcmd = CreateCommand();
            // PARTYMST is matched on SHORTNM with the client code, and the same key is used in the
            // final WHERE clause. Side tables such as SUBCLIENT and BANKDETAILS are keyed instead
            // by the party code that getParCodeBYShortnm returns.
            xcmd.CommandText = "SELECT * FROM PARTYMST WHERE SHORTNM = :PPAR_CODE ";
            AddParameter(xcmd, "PPAR_CODE", ClientCode);
            DataTable dt1 = GetDataTable(xcmd);



            // sqlQry first holds the PARTYMST update text. Once cmd.CommandText has taken that
            // text, the same variable is reused as scratch for each later side-table statement.
            // Reassigning it does not alter cmd, because strings are immutable.
            string sqlQry = string.Empty;
            // tRes is scratch for single formatted values, such as the POA date, each bank address
            // and the income code, and each use overwrites it.
            string tRes = string.Empty;
            if (dt1.Rows.Count > 0)
            {
                flag = true;
                // PAR_NAME=PAR_NAME is a no-op base clause, so every optional column below can be
                // appended with a leading comma and the statement stays valid when no flag is set.
                sqlQry = "UPDATE PARTYMST  SET PAR_NAME=PAR_NAME ";
                // The fourth character of the stored ITAXNO selects the personal-details block:
                // "P" adds parents, gender, marital status and occupation. ITAXNO must be at least
                // four characters long, otherwise Substring throws.
                PanType = dt1.Rows[0]["ITAXNO"].ToString().Substring(3, 1);
                // When the fourth ITAXNO character is anything other than "P", the personal block
                // is skipped, so parents, gender, marital status and occupation keep their stored
                // values.
                if (PanType == "P")
                {
                    // Every placeholder appended to sqlQry must have a parameter of the same name
                    // added to cmd under the same condition further down. If you change one side,
                    // change the other.
                    sqlQry = sqlQry + "  ,FATHER_NAME=:PFATHER_NAME,MOTHER_NAME=:PMOTHER_NAME,GENDER=:PGENDER,MARITAL_STATUS=:PMARITAL_STATUS,MAIDEN_NAME=:PMAIDEN_NAME,OCCUPATION_CD=:POCCUPATION_CD";
                }

                // The PARTYMST column is named NOMIEE. Its value comes from KDC_NOMINEEMASTER, or
                // is a single space when no nominee row exists.
                if (dr["CHKNOMINEE"].ToString() == "Y")
                {
                    sqlQry = sqlQry + ",NOMIEE=:PNOMIEE";
                }

                if (dr["CHKLOA"].ToString() == "Y")
                {
                    // Relation, name and mobile are always written together when CHKLOA is set,
                    // even when their request values are empty.
                    sqlQry = sqlQry + ",LOA_RELATION=:PLOA_RELATION,LOA_NAME=:PLOA_NAME,LOA_MOBILE=:PLOA_MOBILE ";
                    // An empty LOA_PAN leaves the stored PAN as it was instead of clearing it.
                    if (dr["LOA_PAN"].ToString() != "")
                    {
                        sqlQry = sqlQry + " ,LOA_PAN=:PLOA_PAN";
                    }
                }

                if (dr["CHKPOA"].ToString() == "Y")
                {
                    // All three POA columns are written together. The binding step further down
                    // sets them either to an accepted POA or to cleared values.
                    sqlQry = sqlQry + ",POAFLAG=:PPOAFLAG,POASECDATE=:PPOASECDATE,POA_MARGIN=:PPOA_MARGIN";
                }
                if (dr["CHKACTIVE"].ToString() == "Y")
                {
                    // The status date comes from the database clock through sysdate, so it needs
                    // no parameter. Only PACSTATUS is bound later.
                    sqlQry = sqlQry + ",ACSTATUS=:PACSTATUS,ACSTATUSDATE=sysdate";
                }

                if (dr["CHKCLOSER"].ToString() == "Y")
                {
                    // A closure also sets BRANCHIND to the fixed value 'WWWW', besides updating
                    // the status and the status date.
                    sqlQry = sqlQry + ",ACSTATUS=:PACSTATUS , ACSTATUSDATE=SYSDATE , BRANCHIND='WWWW'";
                }

                // CHKDP with a non-primary DP adds nothing to the PARTYMST SET list. Such a
                // request only produces a SUBCLIENT row further down.
                if (dr["CHKDP"].ToString() == "Y")
                {
                    if (dr["DP_PRIMERY"].ToString() == "1")
                    {
                        // Only a primary DP (DP_PRIMERY "1") is copied into PARTYMST, and doing so
                        // resets POAFLAG to 'N' unless the request sets the POA itself.
                        sqlQry = sqlQry + ",DPACCOUNTNO=:PDPACCOUNTNO,DPCODE=:PDPCODE";
                        if (dr["CHKPOA"].ToString() != "Y")
                            sqlQry = sqlQry + ",POAFLAG='N' ";
                    }
                }

                if (dr["CHKFATCA"].ToString() == "Y")
                {
                    // FATCA_FLAG is written whenever CHKFATCA is set. The income, net worth and
                    // PEP columns are added only when INCOME_FLAG is Y and each one's own request
                    // value is non-empty, and the binding step uses the same tests.
                    sqlQry = sqlQry + ",FATCA_FLAG=:PFATCA_FLAG";
                    if (dr["INCOME_FLAG"].ToString() == "Y")
                    {
                        sqlQry = sqlQry + ",AINI_FLAG=:PAINI_FLAG";

                        if (dr["ANNUAL_INCOME"].ToString() != "")
                        {
                            sqlQry = sqlQry + ",MIN_INCOME=:PMIN_INCOME,MAX_INCOME=:PMAX_INCOME,GROSS_INCOME=:PGROSS_INCOME";
                        }
                        if (dr["NET_WORTH"].ToString() != "")
                        {
                            // The net worth date is passed as text and parsed with the DD-MM-YYYY
                            // mask, so the application date format has to produce that layout.
                            sqlQry = sqlQry + ",NET_WORTH=:PNET_WORTH,NET_WORTHDATE=TO_DATE(:PNET_WORTHDATE,'DD-MM-YYYY')";
                        }
                        if (dr["POL_EXP_PERSON"].ToString() != "")
                        {
                            sqlQry = sqlQry + ",PEP_AFF=:PPEP_AFF";
                        }
                    }
                }

                if (dr["CHKADDRESS"].ToString() == "Y")
                {
                    // The address block always writes all sixteen columns, current and permanent,
                    // so every one of them is overwritten from the request, including fields that
                    // are empty there.
                    sqlQry = sqlQry + ",PAR_ADD1=:PPAR_ADD1,PAR_ADD2=:PPAR_ADD2,PAR_ADD3=:PPAR_ADD3,PAR_ADD4=:PPAR_ADD4,CITY=:PCITY,PINCODE=:PPINCODE,STATE=:PSTATE,COUNTRY=:PCOUNTRY,PAR_ADD11=:PPAR_ADD11,PAR_ADD21=:PPAR_ADD21,PAR_ADD31=:PPAR_ADD31,PAR_ADD41=:PPAR_ADD41,PER_CITY=:PPER_CITY,PER_PINCODE=:PPER_PINCODE,CP_FLAG=:PCP_FLAG,PER_UCCSTATECODE=:PPER_UCCSTATECODE";
                }

                if (dr["CHKEMAIL"].ToString() == "Y")
                {
                    sqlQry = sqlQry + ",EMAILNO=:PEMAILNO";
                }

                // Inside CHKMOBILE each phone column has its own presence test. An empty MOBILE,
                // or a missing landline together with a missing second mobile, leaves the stored
                // values untouched.
                if (dr["CHKMOBILE"].ToString() == "Y")
                {
                    if (dr["MOBILE"].ToString() != "")
                    {
                        sqlQry = sqlQry + ",MOBILENOS=:PMOBILENOS";

                    }
                    // A landline with an STD code takes precedence. PHNOS and STDCODE are then
                    // both written, and any second mobile is folded into PHNOS during binding.
                    // Only without a landline is MOBILE2 written to PHNOS on its own, and STDCODE
                    // is then left unchanged.
                    if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                    {
                        sqlQry = sqlQry + ", PHNOS=:PPHNOS, STDCODE=:PSTDCODE ";
                    }
                    else if (dr["MOBILE2"].ToString() != "")
                    {
                        sqlQry = sqlQry + ",PHNOS=:PPHNOS";
                    }
                }

                if (dr["CHKEMAIL"].ToString() == "Y" || dr["CHKMOBILE"].ToString() == "Y")
                {
                    // EMUL_NAME is built later from REL_MOBILE and REL_EMAIL, so both audit
                    // columns change whenever either contact detail is approved.
                    sqlQry = sqlQry + " ,EMUL_DATE=SYSDATE,EMUL_NAME=:PEMUL_NAME";
                }

                // The WHERE clause is appended last, and its PPAR_CODE parameter is added just
                // before execution.
                sqlQry = sqlQry + "  WHERE SHORTNM = :PPAR_CODE ";
            }
            else
            {
                // No PARTYMST row for the client means nothing is written and false is returned,
                // without the message that is shown for a missing request.
                return false;
            }


            // cmd is filled step by step through the rest of the method and executed only near the
            // end, after all side-table writes.
            IDbCommand cmd = CreateCommand();
            // cmd receives its text now, and its parameters are added piece by piece below. Every
            // parameter bound in between belongs to this one statement, which runs near the end.
            cmd.CommandText = sqlQry;


            // The personal values are bound only under the same PanType test that added their
            // placeholders.
            if (PanType == "P")
            {

                // StaticValue is reused for each converted personal value in turn: occupation,
                // then gender, then marital status. If OCCUPATION is not a whole number,
                // Convert.ToInt32 throws here, before any table has been written.
                string StaticValue;
                // Occupation is converted through Int32 to drop leading zeros, for example "02"
                // becomes "2". A DBNull value is sent as an empty string.
                if (dr["OCCUPATION"] == DBNull.Value)
                    StaticValue = "";
                else
                    StaticValue = Convert.ToInt32(dr["OCCUPATION"]).ToString();
                AddParameter(cmd, "POCCUPATION_CD", StaticValue);


                AddParameter(cmd, "PMOTHER_NAME", GetDatabaseValue(dr["MOTHER_NAME"], 101));
                AddParameter(cmd, "PMAIDEN_NAME", GetDatabaseValue(dr["MAIDEN_NAME"], 101));
                AddParameter(cmd, "PFATHER_NAME", GetDatabaseValue(dr["FATHER_NAME"], 51));

                StaticValue = GetDatabaseValue(dr["GENDER"], 5);
                // Gender codes 01, 02 and 03 become text. Any other value is written unchanged.
                if (StaticValue == "01")
                    StaticValue = "Male";
                else if (StaticValue == "02")
                    StaticValue = "Female";
                else if (StaticValue == "03")
                    StaticValue = "Unisex";
                AddParameter(cmd, "PGENDER", StaticValue);

                StaticValue = GetDatabaseValue(dr["MARRITAL_STATUS"], 6);


                // Marital status codes 01 to 04 become text. Any other value is written unchanged.
                if (StaticValue == "01")
                    StaticValue = "Single";
                else if (StaticValue == "02")
                    StaticValue = "Married";
                else if (StaticValue == "03")
                    StaticValue = "Widow";
                else if (StaticValue == "04")
                    StaticValue = "Divorce";

                AddParameter(cmd, "PMARITAL_STATUS", StaticValue);
            }
            // PNOMIEE is bound in one branch or the other, so it always matches the NOMIEE
            // placeholder added under the same flag.
            if (dr["CHKNOMINEE"].ToString() == "Y")
            {

                xcmd = null;
                xcmd = CreateCommand();
                // The nominee comes from the first KDC_NOMINEEMASTER row for the registration
                // number. If there is none, NOMIEE is blanked as the transfer does.
                xcmd.CommandText = "SELECT * FROM SYSADM.KDC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
                AddParameter(xcmd, "PREG_NO", RegNo);
                DataTable dt2 = GetDataTable(xcmd);
                if (dt2.Rows.Count > 0)
                {
                    // Only the first KDC_NOMINEEMASTER row is used, both for NOMIEE and for the
                    // NOMINEE_DETAIL row, even when the registration has several nominees.
                    AddParameter(cmd, "PNOMIEE", GetDatabaseValue(dt2.Rows[0]["NOM_NAME"], 21));
                    xcmd = null;
                    xcmd = CreateCommand();
                    // NOMINEE_DETAIL is checked with ClientCode, while the insert and update bind
                    // the request's CLIENT_CODE. These are the same value, because the request row
                    // was selected by that client code.
                    xcmd.CommandText = "SELECT * FROM NOMINEE_DETAIL WHERE CODE=:PCODE";
                    AddParameter(xcmd, "PCODE", ClientCode);
                    DataTable dt3 = GetDataTable(xcmd);
                    // NOMINEE_DETAIL gets one row per client code: it is inserted when missing and
                    // updated otherwise. Both branches use the same field mapping, so keep them
                    // identical.
                    if (dt3.Rows.Count == 0)
                    {
                        string strQry = string.Empty;
                        IDbCommand cmd1 = CreateCommand();
                        // The insert names 29 columns, and the VALUES list carries 29 matching
                        // placeholders in the same order. The embedded line breaks are only
                        // whitespace to the database. NOM_DOB is parsed with the DD-MM-YYYY mask,
                        // so it relies on GlobalVariable.DateFormat producing that layout.
                        strQry = "INSERT INTO NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
                        strQry = strQry + "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
                        strQry = strQry + "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
                        strQry = strQry + "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,TO_DATE(:PNOM_DOB,'DD-MM-YYYY'),:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
                        strQry = strQry + ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
                        strQry = strQry + ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";
                        cmd1.CommandText = strQry;
                        string strData = "";
                        string NomFname = "";
                        string NomMname = "";
                        string NomLname = "";
                        string nomname = dt2.Rows[0]["NOM_NAME"].ToString().Trim();
                        // The name is split on single spaces. One token becomes the first name. "A
                        // B" gives first name A and last name B. "A B C" gives first A and last "B
                        // C", because tokens after the second are appended to the last name. The
                        // middle name always ends up empty.
                        string[] s = nomname.Split(' ');
                        int ix = 0;
                        // Consecutive spaces yield empty tokens that still count as positions. "A
                        // B" with two spaces gives first name A and last name " B" with a leading
                        // space. An empty name yields one empty token, so all three parts stay
                        // empty.
                        foreach (string nstr in s)
                        {
                            ix = 1 + ix;
                            if (ix == 1)
                                NomFname = nstr;
                            if (ix == 2)
                                NomMname = nstr;
                            if (ix > 2)
                                NomLname = NomLname + " " + nstr;
                            else
                            {
                                // The else branch runs for the first two tokens. It copies the
                                // current middle token into the last name and clears the middle,
                                // which is why the middle name always ends up empty.
                                NomLname = NomMname;
                                NomMname = "";
                            }
                        }
                        string GrdnNameFname = "";
                        string GrdnNameMname = "";
                        string GrdnNameLname = "";
                        string GrdnName = dt2.Rows[0]["GRDN_NAME"].ToString().Trim();
                        // The guardian name is split by the same rule as the nominee name.
                        string[] g = GrdnName.Split(' ');
                        int ig = 0;
                        foreach (string nstr in g)
                        {
                            ig = 1 + ig;
                            if (ig == 1)
                                GrdnNameFname = nstr;
                            if (ig == 2)
                                GrdnNameMname = nstr;
                            if (ig > 2)
                                GrdnNameLname = GrdnNameLname + " " + nstr;
                            else
                            {
                                GrdnNameLname = GrdnNameMname;
                                GrdnNameMname = "";
                            }
                        }
                        string Add1 = string.Empty;
                        string Add2 = string.Empty;
                        string Add3 = string.Empty;
                        string City = string.Empty;
                        string State = string.Empty;
                        string AddrNomnee = dt2.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                        // The address is split on commas and the first five parts go to Add1,
                        // Add2, Add3, City and State in that order. Any parts after the fifth are
                        // dropped, and missing parts stay empty.
                        string[] a = AddrNomnee.Split(',');
                        // The parts are not trimmed. "12 Main Rd, Park Lane" gives Add1 "12 Main
                        // Rd" and Add2 " Park Lane" with a leading space, and an address with no
                        // commas goes entirely into Add1.
                        int iAdd = 0;
                        foreach (string nstr in a)
                        {
                            iAdd = 1 + iAdd;
                            if (iAdd == 1)
                                Add1 = nstr;
                            if (iAdd == 2)
                                Add2 = nstr;
                            if (iAdd == 3)
                                Add3 = nstr;
                            if (iAdd == 4)
                                City = nstr;
                            if (iAdd == 5)
                                State = nstr;
                        }
                        // PCODE fills the key column of NOMINEE_DETAIL. The remaining values come
                        // from the first nominee row and from the split name and address parts
                        // above.
                        AddParameter(cmd1, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
                        AddParameter(cmd1, "PNOM_FNAME", NomFname);
                        AddParameter(cmd1, "PNOM_MNAME", NomMname);
                        AddParameter(cmd1, "PNOM_LNAME", NomLname);
                        AddParameter(cmd1, "PNOM_RELATIONSHIP", GetDatabaseValue(dt2.Rows[0]["NOM_RELATIONS"], 21));
                        AddParameter(cmd1, "PNOM_PANNO", GetDatabaseValue(dt2.Rows[0]["NOM_PAN"], 21));
                        strData = null;
                        // A null date of birth is normalised to an empty string before binding.
                        strData = GetDatabaseValue(dt2.Rows[0]["NOM_DOB"], GlobalVariable.DateFormat);
                        if (string.IsNullOrEmpty(strData))
                        {
                            strData = string.Empty;
                        }
                        AddParameter(cmd1, "PNOM_DOB", strData);
                        AddParameter(cmd1, "PNOM_ADD1", Add1);
                        AddParameter(cmd1, "PNOM_ADD2", Add2);
                        AddParameter(cmd1, "PNOM_ADD3", Add3);
                        AddParameter(cmd1, "PNOM_CITY", City);
                        AddParameter(cmd1, "PNOM_STATE", State);
                        // The country is always written as India, whatever the request holds.
                        AddParameter(cmd1, "PNOM_COUNTRY", "India");
                        AddParameter(cmd1, "PNOM_PINCODE", GetDatabaseValue(dt2.Rows[0]["NOM_PIN"], 21));
                        AddParameter(cmd1, "PNOM_PHNOS", GetDatabaseValue(dt2.Rows[0]["NOM_MOBILE"], 21));

                        AddParameter(cmd1, "PNOM_GUR_FNAME", GrdnNameFname);
                        AddParameter(cmd1, "PNOM_GUR_MNAME", GrdnNameMname);
                        AddParameter(cmd1, "PNOM_GUR_LNAME", GrdnNameLname);
                        // The guardian's father or husband name is always written empty.
                        AddParameter(cmd1, "PNOM_GUR_FHNAME", "");
                        AddParameter(cmd1, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dt2.Rows[0]["GRDN_RELATION"], 21));
                        AddParameter(cmd1, "PNOM_GUR_PANNO", GetDatabaseValue(dt2.Rows[0]["NOM_PANGRD"], 21));
                        string Add11 = string.Empty;
                        string Add21 = string.Empty;
                        string Add31 = string.Empty;
                        string City1 = string.Empty;
                        string State1 = string.Empty;
                        // The guardian address is split by the same comma rule into its own set of
                        // locals, so nominee and guardian parts never mix.
                        string GrdnAdd = dt2.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                        string[] a1 = GrdnAdd.Split(',');
                        int GAdd = 0;
                        foreach (string nstr in a1)
                        {
                            GAdd = 1 + GAdd;
                            if (GAdd == 1)
                                Add11 = nstr;
                            if (GAdd == 2)
                                Add21 = nstr;
                            if (GAdd == 3)
                                Add31 = nstr;
                            if (GAdd == 4)
                                City1 = nstr;
                            if (GAdd == 5)
                                State1 = nstr;
                        }
                        AddParameter(cmd1, "PNOM_GUR_ADD1", Add11);
                        AddParameter(cmd1, "PNOM_GUR_ADD2", Add21);
                        AddParameter(cmd1, "PNOM_GUR_ADD3", Add31);
                        AddParameter(cmd1, "PNOM_GUR_CITY", City1);
                        AddParameter(cmd1, "PNOM_GUR_STATE", State1);
                        AddParameter(cmd1, "PNOM_GUR_COUNTRY", "India");
                        AddParameter(cmd1, "PNOM_GUR_PINCODE", GetDatabaseValue(dt2.Rows[0]["GRDN_PIN"], 21));
                        AddParameter(cmd1, "PNOM_GUR_PHNOS", GetDatabaseValue(dt2.Rows[0]["GRDN_MOBILE"], 21));
                        // The insert runs at once, so NOMINEE_DETAIL is written before the
                        // PARTYMST update and stays written even if a later step throws.
                        ExecuteNonQuery(cmd1);
                    }
                    else
                    {
                        string strQry = string.Empty;
                        IDbCommand cmd1 = CreateCommand();
                        // This update mirrors the insert above column for column, keyed by CODE.
                        strQry = "UPDATE NOMINEE_DETAIL SET NOM_FNAME=:PNOM_FNAME,NOM_MNAME=:PNOM_MNAME,NOM_LNAME=:PNOM_LNAME,NOM_RELATIONSHIP=:PNOM_RELATIONSHIP,NOM_PANNO=:PNOM_PANNO,NOM_DOB=TO_DATE(:PNOM_DOB,'DD-MM-YYYY'),NOM_ADD1=:PNOM_ADD1,NOM_ADD2=:PNOM_ADD2,NOM_ADD3=:PNOM_ADD3,NOM_CITY=:PNOM_CITY,NOM_STATE=:PNOM_STATE,NOM_COUNTRY=:PNOM_COUNTRY, \r\n";
                        strQry = strQry + "NOM_PINCODE=:PNOM_PINCODE,NOM_PHNOS=:PNOM_PHNOS,NOM_GUR_FNAME=:PNOM_GUR_FNAME,NOM_GUR_MNAME=:PNOM_GUR_MNAME,NOM_GUR_LNAME=:PNOM_GUR_LNAME,NOM_GUR_FHNAME=:PNOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP=:PNOM_GUR_RELATIONSHIP,NOM_GUR_PANNO=:PNOM_GUR_PANNO, \r\n";
                        strQry = strQry + "NOM_GUR_ADD1=:PNOM_GUR_ADD1,NOM_GUR_ADD2=:PNOM_GUR_ADD2,NOM_GUR_ADD3=:PNOM_GUR_ADD3,NOM_GUR_CITY=:PNOM_GUR_CITY,NOM_GUR_STATE=:PNOM_GUR_STATE,NOM_GUR_COUNTRY=:PNOM_GUR_COUNTRY,NOM_GUR_PINCODE=:PNOM_GUR_PINCODE,NOM_GUR_PHNOS=:PNOM_GUR_PHNOS WHERE CODE=:PCODE \r\n";
                        cmd1.CommandText = strQry;
                        string strData = "";
                        string NomFname = "";
                        string NomMname = "";
                        string NomLname = "";
                        string nomname = dt2.Rows[0]["NOM_NAME"].ToString().Trim();
                        string[] s = nomname.Split(' ');
                        int ix = 0;
                        foreach (string nstr in s)
                        {
                            ix = 1 + ix;
                            if (ix == 1)
                                NomFname = nstr;
                            if (ix == 2)
                                NomMname = nstr;
                            if (ix > 2)
                                NomLname = NomLname + " " + nstr;
                            else
                            {
                                NomLname = NomMname;
                                NomMname = "";
                            }
                        }
                        string GrdnNameFname = "";
                        string GrdnNameMname = "";
                        string GrdnNameLname = "";
                        string GrdnName = dt2.Rows[0]["GRDN_NAME"].ToString().Trim();
                        string[] g = GrdnName.Split(' ');
                        int ig = 0;
                        foreach (string nstr in g)
                        {
                            ig = 1 + ig;
                            if (ig == 1)
                                GrdnNameFname = nstr;
                            if (ig == 2)
                                GrdnNameMname = nstr;
                            if (ig > 2)
                                GrdnNameLname = GrdnNameLname + " " + nstr;
                            else
                            {
                                GrdnNameLname = GrdnNameMname;
                                GrdnNameMname = "";
                            }
                        }
                        string Add1 = string.Empty;
                        string Add2 = string.Empty;
                        string Add3 = string.Empty;
                        string City = string.Empty;
                        string State = string.Empty;
                        string AddrNomnee = dt2.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                        string[] a = AddrNomnee.Split(',');
                        int iAdd = 0;
                        foreach (string nstr in a)
                        {
                            iAdd = 1 + iAdd;
                            if (iAdd == 1)
                                Add1 = nstr;
                            if (iAdd == 2)
                                Add2 = nstr;
                            if (iAdd == 3)
                                Add3 = nstr;
                            if (iAdd == 4)
                                City = nstr;
                            if (iAdd == 5)
                                State = nstr;
                        }

                        // In this branch PCODE fills the WHERE CODE condition rather than a column
                        // value. Every other parameter name is shared with the insert branch.
                        AddParameter(cmd1, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
                        AddParameter(cmd1, "PNOM_FNAME", NomFname);
                        AddParameter(cmd1, "PNOM_MNAME", NomMname);
                        AddParameter(cmd1, "PNOM_LNAME", NomLname);
                        AddParameter(cmd1, "PNOM_RELATIONSHIP", GetDatabaseValue(dt2.Rows[0]["NOM_RELATIONS"], 21));
                        AddParameter(cmd1, "PNOM_PANNO", GetDatabaseValue(dt2.Rows[0]["NOM_PAN"], 21));
                        strData = null;
                        strData = GetDatabaseValue(dt2.Rows[0]["NOM_DOB"], GlobalVariable.DateFormat);
                        if (string.IsNullOrEmpty(strData))
                        {
                            strData = string.Empty;
                        }
                        AddParameter(cmd1, "PNOM_DOB", strData);
                        AddParameter(cmd1, "PNOM_ADD1", Add1);
                        AddParameter(cmd1, "PNOM_ADD2", Add2);
                        AddParameter(cmd1, "PNOM_ADD3", Add3);
                        AddParameter(cmd1, "PNOM_CITY", City);
                        AddParameter(cmd1, "PNOM_STATE", State);
                        AddParameter(cmd1, "PNOM_COUNTRY", "India");
                        AddParameter(cmd1, "PNOM_PINCODE", GetDatabaseValue(dt2.Rows[0]["NOM_PIN"], 21));
                        AddParameter(cmd1, "PNOM_PHNOS", GetDatabaseValue(dt2.Rows[0]["NOM_MOBILE"], 21));
                        AddParameter(cmd1, "PNOM_GUR_FNAME", GrdnNameFname);
                        AddParameter(cmd1, "PNOM_GUR_MNAME", GrdnNameMname);
                        AddParameter(cmd1, "PNOM_GUR_LNAME", GrdnNameLname);
                        AddParameter(cmd1, "PNOM_GUR_FHNAME", "");
                        AddParameter(cmd1, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dt2.Rows[0]["GRDN_RELATION"], 21));
                        AddParameter(cmd1, "PNOM_GUR_PANNO", GetDatabaseValue(dt2.Rows[0]["NOM_PANGRD"], 21));
                        string Add11 = string.Empty;
                        string Add21 = string.Empty;
                        string Add31 = string.Empty;
                        string City1 = string.Empty;
                        string State1 = string.Empty;
                        string GrdnAdd = dt2.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                        string[] a1 = GrdnAdd.Split(',');
                        int GAdd = 0;
                        foreach (string nstr in a1)
                        {
                            GAdd = 1 + GAdd;
                            if (GAdd == 1)
                                Add11 = nstr;
                            if (GAdd == 2)
                                Add21 = nstr;
                            if (GAdd == 3)
                                Add31 = nstr;
                            if (GAdd == 4)
                                City1 = nstr;
                            if (GAdd == 5)
                                State1 = nstr;
                        }

                        AddParameter(cmd1, "PNOM_GUR_ADD1", Add11);
                        AddParameter(cmd1, "PNOM_GUR_ADD2", Add21);
                        AddParameter(cmd1, "PNOM_GUR_ADD3", Add31);
                        AddParameter(cmd1, "PNOM_GUR_CITY", City1);
                        AddParameter(cmd1, "PNOM_GUR_STATE", State1);
                        AddParameter(cmd1, "PNOM_GUR_COUNTRY", "India");
                        AddParameter(cmd1, "PNOM_GUR_PINCODE", GetDatabaseValue(dt2.Rows[0]["GRDN_PIN"], 21));
                        AddParameter(cmd1, "PNOM_GUR_PHNOS", GetDatabaseValue(dt2.Rows[0]["GRDN_MOBILE"], 21));
                        // The update rewrites every nominee column, so a value absent from the
                        // request replaces the stored one. The guardian father or husband name,
                        // for example, is always set empty.
                        ExecuteNonQuery(cmd1);
                    }
                }
                else
                {
                    // A single space rather than an empty string is bound for NOMIEE, and
                    // NOMINEE_DETAIL is left as it was.
                    AddParameter(cmd, "PNOMIEE", " ");
                }
            }
            if (dr["CHKLOA"].ToString() == "Y")
            {
                string NMSRelation = "";
                // The relation code is converted through Int32 to drop leading zeros, for example
                // "03" becomes "3".
                if (dr["LOA_RELATION"] != DBNull.Value)
                    NMSRelation = (Convert.ToInt32(dr["LOA_RELATION"])).ToString();
                // The relation is passed with DbType.String, so the digits without leading zeros
                // go as text. A non-numeric LOA_RELATION makes Convert.ToInt32 throw after the
                // nominee tables have already been written.
                AddParameter(cmd, "PLOA_RELATION", NMSRelation, DbType.String);

                AddParameter(cmd, "PLOA_NAME", GetDatabaseValue(dr["LOA_NAME"], 101));
                AddParameter(cmd, "PLOA_MOBILE", GetDatabaseValue(dr["LOA_MOBILE"], 11));
                // LOA_PAN is bound only when it is non-empty, matching the condition under which
                // the column was added to the SET list.
                if (dr["LOA_PAN"].ToString() != "")
                {
                    AddParameter(cmd, "PLOA_PAN", GetDatabaseValue(dr["LOA_PAN"], 11));
                }
            }
            if (dr["CHKCLOSER"].ToString() == "Y")
            {
                // A closure binds the request's CLIENT_STATUS as the new ACSTATUS. BRANCHIND and
                // the status date are literals in the SET text and need no parameter.
                AddParameter(cmd, "PACSTATUS", GetDatabaseValue(dr["CLIENT_STATUS"], 101));
            }
            if (dr["CHKACTIVE"].ToString() == "Y")
            {
                // Reactivation takes the new status from the same CLIENT_STATUS column as a
                // closure does.
                AddParameter(cmd, "PACSTATUS", GetDatabaseValue(dr["CLIENT_STATUS"], 101));
            }

            if (dr["CHKPOA"].ToString() == "Y")
            {
                // An accepted POA with an ID sets the flag to Y, takes the security date from the
                // request entry time and sets the margin to "POA". Otherwise all three are cleared.
                if (dr["POA_STATUS"].ToString() == "Accept" && dr["POAID"] != DBNull.Value)
                {
                    AddParameter(cmd, "PPOAFLAG", "Y");
                    // The security date is the request's entry time, formatted as text with
                    // GlobalVariable.DateFormat before binding.
                    tRes = GetDatabaseValue(dr["ENTRYDATETIME"], GlobalVariable.DateFormat);
                    AddParameter(cmd, "PPOASECDATE", tRes);
                    AddParameter(cmd, "PPOA_MARGIN", "POA");
                }
                else
                {
                    AddParameter(cmd, "PPOAFLAG", "N");
                    // DBNull clears POASECDATE, and the empty margin replaces any earlier "POA"
                    // value.
                    AddParameter(cmd, "PPOASECDATE", System.DBNull.Value);
                    AddParameter(cmd, "PPOA_MARGIN", "");
                }
            }

            if (dr["CHKBROKRAGE"].ToString() == "Y")
            {
                xcmd = CreateCommand();
                xcmd.CommandText = "SELECT NVL(BROK_EQNN_FIX,0)BROK_EQNN_FIX,NVL(BROK_EQNN_MIN,0)BROK_EQNN_MIN,NVL(BROK_EQDL_FIX,0)BROK_EQDL_FIX,NVL(BROK_EQDL_MIN,0)BROK_EQDL_MIN,NVL(BROK_FOFUT_FIX,0)BROK_FOFUT_FIX,NVL(BROK_FOFUT_MIN,0)BROK_FOFUT_MIN,NVL(EqtyFurLot,0)EqtyFurLot,NVL(BROK_FOOPT_FIX,0)BROK_FOOPT_FIX,NVL(BROK_FOOPT_MIN,0)BROK_FOOPT_MIN,NVL(EqtyOptLot,0)EqtyOptLot FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE";
                AddParameter(xcmd, "PCLIENTCODE", ClientCode);
                AddParameter(xcmd, "STYPE", scode);
                dt1 = GetDataTable(xcmd);
                if (dt1.Rows.Count != 0)
                {
                }
            }

            // Trading platform choices go only to PARTYMST_USERDEF and add nothing to the PARTYMST
            // statement.
            if (dr["CHKTRDPLTFM"].ToString() == "Y")
            {
                // Each platform local starts empty and becomes "Y" only when its request flag is
                // "Y". An unticked platform therefore writes an empty string over the stored flag.
                string ODIN = string.Empty;
                string IBT = string.Empty;
                string Mobile = string.Empty;
                string NOW = string.Empty;
                string DataClient = string.Empty;
                string Offline = string.Empty;

                if (dr["TRD_ODIN"].ToString() == "Y")
                {
                    ODIN = "Y";
                }
                if (dr["TRD_IBT"].ToString() == "Y")
                {
                    IBT = "Y";
                }
                if (dr["TRD_MOBILE"].ToString() == "Y")
                {
                    DataClient = "Y";
                }
                if (dr["TRD_NOW"].ToString() == "Y")
                {
                    NOW = "Y";
                }
                if (dr["TRD_MOBILE"].ToString() == "Y")
                {
                    DataClient = "Y";
                }
                if (dr["TRD_NOW"].ToString() == "Y")
                {
                    NOW = "Y";
                }
                if (dr["TRD_NOWOFFLINE"].ToString() == "Y")
                {
                    Mobile = "Y";
                }
                if (dr["TRD_OFFLINE"].ToString() == "Y")
                {
                    Offline = "Y";
                }

                IDbCommand cmdTrd = null;
                sqlQry = null;
                cmdTrd = CreateCommand();
                // Request flags map to columns as follows: TRD_ODIN to USERDEFINED16, TRD_IBT to
                // 17, TRD_MOBILE through DataClient to 23, TRD_NOWOFFLINE through Mobile to 24,
                // TRD_NOW to 27 and TRD_OFFLINE to 15. All six columns are written on every run,
                // whichever flags changed.
                sqlQry = "UPDATE PARTYMST_USERDEF SET USERDEFINED17=:PUSERDEFINED17,USERDEFINED24=:PUSERDEFINED24,USERDEFINED27=:PUSERDEFINED27,USERDEFINED16=:PUSERDEFINED16,USERDEFINED23=:PUSERDEFINED23,USERDEFINED15=:PUSERDEFINED15";
                sqlQry = sqlQry + " WHERE PARTY_CD=:PPARTY_CD";

                cmdTrd.CommandText = sqlQry;
                // PARTYMST_USERDEF is keyed by the client code itself, not by the party code from
                // getParCodeBYShortnm. The statement only updates, so a client with no row there
                // receives no platform flags.
                AddParameter(cmdTrd, "PPARTY_CD", ClientCode);

                AddParameter(cmdTrd, "PUSERDEFINED17", IBT);
                AddParameter(cmdTrd, "PUSERDEFINED24", Mobile);
                AddParameter(cmdTrd, "PUSERDEFINED27", NOW);
                AddParameter(cmdTrd, "PUSERDEFINED16", ODIN);
                AddParameter(cmdTrd, "PUSERDEFINED23", DataClient);
                AddParameter(cmdTrd, "PUSERDEFINED15", Offline);

                ExecuteNonQuery(cmdTrd);
            }

            if (dr["CHKACTIVE"].ToString() == "Y")
            {
                AddParameter(xcmd, "PACSTATUS", GetDatabaseValue(dr["AC_STATUS"], 15));
            }

            // Exchange activation flags PARTY_SEGMENT rows, runs MASTER_UPDATE and may add
            // CLIENTDETAIL rows, but it adds nothing to the PARTYMST statement.
            if (dr["CHKEXCHANGE"].ToString() == "Y")
            {
                sqlQry = null;
                IDbCommand xseg = null;
                xseg = CreateCommand();
                // Segment and exchange codes are concatenated and mapped to exchange names, for
                // example '02'+'01' gives "NFO". Segments 04 and 05 are excluded, and an unmapped
                // pair yields a null EXCH.
                sqlQry = "SELECT B.CLIENT_CODE,  DECODE(A.SEGMENT||A.EXCH,'0101','NSE','0102','BSE','0103','MCX','0104','NSEM','0105','BSEM','0201','NFO','0202','BFO','0203','MFO','0301','NSE-SX','0302','BSE-SX','0303','MCX-SX','0304','USE-SX') EXCH FROM KDC_CLIENT_SEGMENTS A, KDC_MASTER B WHERE A.EXCH_STATUS='Y' AND  A.SEGMENT NOT IN ('04' ,'05' ) AND A.REG_NO=B.REG_NO AND B.REG_NO=:PREG_NO";
                xseg.CommandText = sqlQry;
                AddParameter(xseg, "PREG_NO", RegNo);
                dt1 = null;
                dt1 = GetDataTable(xseg);


                // The loop makes one pass per active exchange of the registration. drm carries the
                // mapped EXCH and the CLIENT_CODE joined from KDC_MASTER.
                foreach (DataRow drm in dt1.Rows)
                {
                    xseg = null;
                    xseg = CreateCommand();
                    // The check looks only for a row already flagged 'Y'. A row whose flag is
                    // unset leads to the update below.
                    sqlQry = "SELECT * FROM PARTY_SEGMENT WHERE PARTY_CD = :PCODE AND EXCH=:PEXCH AND UCC_FLAG='Y'";
                    xseg.CommandText = sqlQry;
                    AddParameter(xseg, "PEXCH", GetDatabaseValue(drm["EXCH"], 15));
                    AddParameter(xseg, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
                    DataTable dtUCC = GetDataTable(xseg);
                    // UCC_FLAG is set to 'Y' only for exchanges where the party does not already
                    // have a 'Y' row, so a rerun changes nothing.
                    if (dtUCC.Rows.Count == 0)
                    {
                        sqlQry = null;
                        xseg = null;
                        xseg = CreateCommand();
                        // Only existing PARTY_SEGMENT rows can be flagged. An exchange with no
                        // PARTY_SEGMENT row for the party is not added by this statement.
                        sqlQry = " UPDATE PARTY_SEGMENT SET UCC_FLAG=:PUCC_FLAG WHERE PARTY_CD=:PPARTY_CD AND EXCH =:PEXCH";
                        xseg.CommandText = sqlQry;
                        AddParameter(xseg, "PPARTY_CD", GetDatabaseValue(drm["CLIENT_CODE"], 13));
                        AddParameter(xseg, "PEXCH", GetDatabaseValue(drm["EXCH"], 13));
                        AddParameter(xseg, "PUCC_FLAG", 'Y');
                        ExecuteNonQuery(xseg);
                    }
                }
                IDbCommand mcmd = null;
                mcmd = CreateCommand();
                // MASTER_UPDATE is keyed by the party code resolved from SHORTNM, not by the
                // client code itself.
                mcmd.CommandText = "MASTER_UPDATE";
                mcmd.CommandType = CommandType.StoredProcedure;
                AddParameter(mcmd, "PCODE", getParCodeBYShortnm("CAP", ClientCode));
                // The stored procedure runs once per request after the UCC loop, even when no
                // PARTY_SEGMENT row changed.
                ExecuteNonQuery(mcmd);


                DataTable dtClient;
                IDbCommand cmdClient;
                dtClient = null;
                cmdClient = CreateCommand();
                cmdClient = CreateCommand();
                sqlQry = "  SELECT A.CLIENT_CODE,A.CLIENTNAME,A.SEGMENT_TYPE, A.ENTRYDATETIME,C.RMCODE   RM_BACODE,C.RMSHARE RM_BACODE_PER,C.INTRODCODE INTRO_CODE, INTRODSHARE INTRO_CODE_PER,A.MACHINEIP,A.ADD_USERID ,A.ENTRYDATETIME SDATE,'01MARCH2099' EDATE ";
                // KDC_REG is joined only to require that the registration exists there, and none
                // of its columns are selected.
                sqlQry = sqlQry + "  FROM KDC_MASTER A,CLIENTDETAIL C , KDC_REG B ";
                sqlQry = sqlQry + " WHERE A.REG_NO=B.REG_NO ";
                sqlQry = sqlQry + " AND A.REG_NO=:PREG_NO ";
                sqlQry = sqlQry + " AND C.CLIENTCODE=A.CLIENT_CODE ";
                // Only open-ended CLIENTDETAIL rows, those with an end date in year 2999, provide
                // the RM and introducer shares.
                sqlQry = sqlQry + " AND   EXTRACT(YEAR FROM C.ENDDATE)='2999' ";
                cmdClient.CommandText = sqlQry;
                AddParameter(cmdClient, "PREG_NO", RegNo);
                dtClient = GetDataTable(cmdClient);
                DataRow drC = null;
                // Without an open-ended CLIENTDETAIL row there is no RM or introducer data to
                // copy, so no CLIENTDETAIL rows are added. When several open-ended rows exist,
                // only the first supplies the values.
                if (dtClient.Rows.Count != 0)
                {
                    drC = dtClient.Rows[0];
                    sqlQry = null;
                    IDbCommand xcmdSeg = CreateCommand();
                    // Segments 01 and 02 both map to "EQ" and 03 maps to "CURR". DISTINCT then
                    // leaves at most one row per mapped value.
                    sqlQry = "SELECT DISTINCT DECODE(B.SEGMENT,'01','EQ','02','EQ','03','CURR') SEGMENT  FROM KDC_MASTER A, KDC_CLIENT_SEGMENTS B  WHERE A.REG_NO=B.REG_NO AND B.EXCH_STATUS='Y'  AND B.SEGMENT||B.EXCH NOT IN ('0401','0402','0403','0404','0405','0501','0502') AND A.SEGMENT_TYPE='01' AND CLIENT_CODE=:PCLIENTCODE";
                    xcmdSeg.CommandText = sqlQry;
                    AddParameter(xcmdSeg, "PCLIENTCODE", GetDatabaseValue(drC["CLIENT_CODE"], 20));
                    DataTable dtSeg = GetDataTable(xcmdSeg);
                    if (dtSeg.Rows.Count != 0)
                    {
                        foreach (DataRow drSeg in dtSeg.Rows)
                        {
                            sqlQry = null;
                            IDbCommand xSCD = CreateCommand();
                            // The existence check has no date filter, so any CLIENTDETAIL row for
                            // that exchange, open-ended or closed, stops a new one from being
                            // inserted.
                            sqlQry = "SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE=:PCLIENTCODE AND EXCHANGE=:PEXCHANGE ";
                            xSCD.CommandText = sqlQry;
                            AddParameter(xSCD, "PEXCHANGE", drSeg["SEGMENT"].ToString());
                            AddParameter(xSCD, "PCLIENTCODE", GetDatabaseValue(drC["CLIENT_CODE"], 20));
                            DataTable dtSCD = GetDataTable(xSCD);
                            // A CLIENTDETAIL row is inserted only when none exists for that
                            // exchange. Its end date of 31-12-2999 matches the open-ended filter
                            // above, so the next run finds it.
                            if (dtSCD.Rows.Count == 0)
                            {
                                sqlQry = null;
                                cmdClient = null;
                                cmdClient = CreateCommand();
                                sqlQry = "INSERT INTO  CLIENTDETAIL ( CONTROLNO,TRCODE,CLIENTCODE,CLIENTNAME,EXCHANGE,ACTDATE,RMCODE,RMSHARE,INTRODCODE,INTRODSHARE,IPADDRESS,CUSER,ISTRANSFER ,STARTDATE,ENDDATE)\r\n ";
                                // CONTROLNO comes from SYSDBSEQUENCE, so every insert takes a new
                                // sequence value.
                                sqlQry = sqlQry + "VALUES ( SYSDBSEQUENCE.NEXTVAL,:PTRCODE,:PCLIENTCODE,:PCLIENTNAME,:PEXCHANGE,TO_DATE(:PACTDATE,'DD-MM-YYYY'),:PRMCODE,:PRMSHARE,:PINTRODCODE,:PINTRODSHARE,:PIPADDRESS,:PCUSER,:PISTRANSFER ,TO_DATE(:PSTARTDATE,'DD-MM-YYYY'),TO_DATE(:PENDDATE,'DD-MM-YYYY'))\r\n ";

                                cmdClient.CommandText = sqlQry;
                                // TRCODE and CLIENTCODE both receive the client code, and
                                // ISTRANSFER is always "Y" for rows added here.
                                AddParameter(cmdClient, "PTRCODE", GetDatabaseValue(drC["CLIENT_CODE"], 20));
                                AddParameter(cmdClient, "PCLIENTCODE", GetDatabaseValue(drC["CLIENT_CODE"], 20));
                                AddParameter(cmdClient, "PCLIENTNAME", GetDatabaseValue(drC["CLIENTNAME"], 100));
                                AddParameter(cmdClient, "PEXCHANGE", drSeg["SEGMENT"].ToString());
                                AddParameter(cmdClient, "PRMCODE", GetDatabaseValue(drC["RM_BACODE"], 20));
                                AddParameter(cmdClient, "PRMSHARE", GetDatabaseValue(drC["RM_BACODE_PER"], 20));
                                AddParameter(cmdClient, "PINTRODCODE", GetDatabaseValue(drC["INTRO_CODE"], 20));
                                AddParameter(cmdClient, "PINTRODSHARE", GetDatabaseValue(drC["INTRO_CODE_PER"], 20));
                                AddParameter(cmdClient, "PIPADDRESS", GetDatabaseValue(drC["MACHINEIP"], 100));
                                AddParameter(cmdClient, "PCUSER", GetDatabaseValue(drC["ADD_USERID"], 100));
                                AddParameter(cmdClient, "PISTRANSFER", "Y");

                                // STARTDATE and ACTDATE both take the request's entry time and,
                                // like ENDDATE below, are parsed with the DD-MM-YYYY mask.
                                AddParameter(cmdClient, "PSTARTDATE", GetDatabaseValue(drC["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                AddParameter(cmdClient, "PACTDATE", GetDatabaseValue(drC["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                AddParameter(cmdClient, "PENDDATE", GetDatabaseValue(new DateTime(2999, 12, 31), GlobalVariable.DateFormat));
                                ExecuteNonQuery(cmdClient);
                            }
                        }
                    }
                }
            }
            if (dr["CHKDP"].ToString() == "Y")
            {

                DataTable dtdpUp = null;
                if (dr["DP_PRIMERY"].ToString() == "1")
                {
                    // Only the first DP slot, DPID1 and DP_BEN_ID1, reaches PARTYMST. Its DPCODE
                    // and DPACCOUNTNO placeholders were added under the same DP_PRIMERY test.
                    AddParameter(cmd, "PDPACCOUNTNO", GetDatabaseValue(dr["DP_BEN_ID1"], 9));
                    AddParameter(cmd, "PDPCODE", GetDatabaseValue(dr["DPID1"], 9));

                    xcmd = null;
                    xcmd = CreateCommand();
                    xcmd.CommandText = "SELECT * from SUBCLIENT WHERE CLIENTCD =:PCLIENTCD AND DPACNO=:PDPACNO";
                    // SUBCLIENT is keyed by the party code and the DP account number. An existing
                    // pair is left untouched and never updated.
                    AddParameter(xcmd, "PCLIENTCD", getParCodeBYShortnm("CAP", ClientCode));
                    // The account number is bound with ToString rather than GetDatabaseValue, so
                    // the request text is compared as it stands.
                    AddParameter(xcmd, "PDPACNO", dr["DP_BEN_ID1"].ToString());
                    dtdpUp = null;
                    dtdpUp = GetDataTable(xcmd);
                    if (dtdpUp.Rows.Count == 0)
                    {
                        xcmd = null;
                        xcmd = CreateCommand();
                        // A new SUBCLIENT row always starts with POAFLAG 'N', whatever the POA
                        // status in the request.
                        xcmd.CommandText = "INSERT INTO SUBCLIENT (CLIENTCD,DPCODE,DPACNO,DPTYPE,ACCOUNT_TYPE,POAFLAG) VALUES (:PCLIENTCD,:PDPCODE,:PDPACNO,:PDPTYPE,:PACCOUNT_TYPE,:PPOAFLAG)";
                        AddParameter(xcmd, "PCLIENTCD", getParCodeBYShortnm("CAP", ClientCode));
                        AddParameter(xcmd, "PDPCODE", dr["DPID1"].ToString());
                        AddParameter(xcmd, "PDPACNO", dr["DP_BEN_ID1"].ToString());
                        string NMSDP = "";
                        // DP type "01" is stored as CDSL and "02" as NSDL. Any other code is
                        // stored as an empty string.
                        if (dr["DP_TYPE1"].ToString() == "01")
                        {
                            NMSDP = "CDSL";
                        }
                        if (dr["DP_TYPE1"].ToString() == "02")
                        {
                            NMSDP = "NSDL";
                        }
                        AddParameter(xcmd, "PDPTYPE", NMSDP);
                        // The primary branch writes the account type "Client A/c" and the other
                        // branch writes "Client Ac". Lookups that compare this text see two
                        // distinct values.
                        AddParameter(xcmd, "PACCOUNT_TYPE", "Client A/c");
                        AddParameter(xcmd, "PPOAFLAG", "N");

                        ExecuteNonQuery(xcmd);
                    }
                }
                else
                {

                    // A non-primary DP still reads the first DP slot. It differs from the primary
                    // branch only in not touching PARTYMST and in the account type text.
                    xcmd = null;
                    xcmd = CreateCommand();
                    xcmd.CommandText = "SELECT * from SUBCLIENT WHERE CLIENTCD =:PCLIENTCD AND DPACNO=:PDPACNO";
                    AddParameter(xcmd, "PCLIENTCD", getParCodeBYShortnm("CAP", ClientCode));
                    AddParameter(xcmd, "PDPACNO", dr["DP_BEN_ID1"].ToString());
                    dtdpUp = null;
                    dtdpUp = GetDataTable(xcmd);
                    if (dtdpUp.Rows.Count == 0)
                    {
                        xcmd = null;
                        xcmd = CreateCommand();
                        xcmd.CommandText = " INSERT INTO SUBCLIENT (CLIENTCD,DPCODE,DPACNO,DPTYPE,ACCOUNT_TYPE,POAFLAG) VALUES (:PCLIENTCD,:PDPCODE,:PDPACNO,:PDPTYPE,:PACCOUNT_TYPE,:PPOAFLAG)";
                        AddParameter(xcmd, "PCLIENTCD", getParCodeBYShortnm("CAP", ClientCode));
                        AddParameter(xcmd, "PDPCODE", dr["DPID1"].ToString());
                        AddParameter(xcmd, "PDPACNO", dr["DP_BEN_ID1"].ToString());
                        string NMSDP = "";
                        if (dr["DP_TYPE1"].ToString() == "01")
                        {
                            NMSDP = "CDSL";
                        }
                        if (dr["DP_TYPE1"].ToString() == "02")
                        {
                            NMSDP = "NSDL";
                        }
                        AddParameter(xcmd, "PDPTYPE", NMSDP);
                        AddParameter(xcmd, "PACCOUNT_TYPE", "Client Ac");
                        AddParameter(xcmd, "PPOAFLAG", "N");

                        ExecuteNonQuery(xcmd);
                    }
                }
            }
            // Bank changes touch only BANKDETAILS and add nothing to the PARTYMST statement.
            if (dr["CHKBANK"].ToString() == "Y")
            {
                IDbCommand bcmd = null;

                IDbCommand Query = CreateCommand();
                sqlQry = "SELECT * FROM BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                Query.CommandText = sqlQry;
                // Bank rows are keyed by party code and account number, so a changed account
                // number counts as a new account and is inserted next to the old one.
                AddParameter(Query, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO1"], 51));
                AddParameter(Query, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                DataTable dtb = GetDataTable(Query);
                // Bank account 1 is inserted when it is not on file and the request actually
                // carries an account number. Otherwise the existing row is updated.
                if (dtb.Rows.Count == 0)
                {
                    // With no row on file and no account number in the request, account 1 is
                    // skipped entirely.
                    if (dr["BANK_ACNO1"] != DBNull.Value)
                    {
                        sqlQry = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";

                        bcmd = CreateCommand();
                        bcmd.CommandText = sqlQry;
                        AddParameter(bcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                        AddParameter(bcmd, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO1"], 51));
                        AddParameter(bcmd, "PBANKNAME", GetDatabaseValue(dr["BANK_NAME1"], 51));
                        tRes = GetDatabaseValue(dr["BANK_ADDRESS1"]);
                        if (tRes == "")
                        {
                            AddParameter(bcmd, "PBANKADD1", "");
                            AddParameter(bcmd, "PBANKADD2", "");
                            AddParameter(bcmd, "PBANKADD3", "");
                        }
                        else
                        {
                            // The bank address is cut into three 20-character pieces at offsets 0,
                            // 20 and 40. For example, a 50-character address fills 20, 20 and 10
                            // characters, and anything beyond 60 characters is dropped.
                            AddParameter(bcmd, "PBANKADD1", Mid(tRes, 0, 20));
                            AddParameter(bcmd, "PBANKADD2", Mid(tRes, 20, 20));
                            AddParameter(bcmd, "PBANKADD3", Mid(tRes, 40, 20));
                        }

                        // BANKPRI "1" makes account 1 the primary with SLNO 1. Any other value
                        // inserts it with a null SLNO.
                        if (dr["BANKPRI"].ToString() == "1")
                        {
                            int NMSBANK = 1;

                            xcmd = null;
                            xcmd = CreateCommand();
                            // SLNO is cleared on every bank row of the client before this account
                            // is given SLNO 1. That keeps a single primary, so the clearing must
                            // run before the insert or update executes.
                            xcmd.CommandText = "UPDATE BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                            AddParameter(xcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                            ExecuteNonQuery(xcmd);

                            AddParameter(bcmd, "PSLNO", NMSBANK);
                        }
                        else
                        {
                            AddParameter(bcmd, "PSLNO", System.DBNull.Value);
                        }

                        // AC_TYPE is the result of getcodeName called with "19" and the request's
                        // BANK_ACTYPE1, and PROOF is always set to "Y".
                        AddParameter(bcmd, "PAC_TYPE", getcodeName("19", dr["BANK_ACTYPE1"].ToString()));
                        AddParameter(bcmd, "PMICRNO", GetDatabaseValue(dr["BANK_MICR1"], 51));
                        AddParameter(bcmd, "PPROOF", "Y");
                        AddParameter(bcmd, "PIFCCODE", GetDatabaseValue(dr["BANK_IFSC1"], 51));

                        ExecuteNonQuery(bcmd);
                    }
                }
                else
                {
                    // An account 1 row already on file has every detail column rewritten from the
                    // request, including SLNO.
                    sqlQry = "UPDATE  BANKDETAILS SET BANKNAME=:PBANKNAME,BANKADD1=:PBANKADD1,BANKADD2=:PBANKADD2,BANKADD3=:PBANKADD3,SLNO=:PSLNO,AC_TYPE=:PAC_TYPE,MICRNO=:PMICRNO,PROOF=:PPROOF,IFCCODE=:PIFCCODE  WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";

                    bcmd = CreateCommand();
                    bcmd.CommandText = sqlQry;
                    AddParameter(bcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                    AddParameter(bcmd, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO1"], 51));
                    AddParameter(bcmd, "PBANKNAME", GetDatabaseValue(dr["BANK_NAME1"], 51));
                    tRes = GetDatabaseValue(dr["BANK_ADDRESS1"]);
                    if (tRes == "")
                    {
                        AddParameter(bcmd, "PBANKADD1", "");
                        AddParameter(bcmd, "PBANKADD2", "");
                        AddParameter(bcmd, "PBANKADD3", "");
                    }
                    else
                    {
                        AddParameter(bcmd, "PBANKADD1", Mid(tRes, 0, 20));
                        AddParameter(bcmd, "PBANKADD2", Mid(tRes, 20, 20));
                        AddParameter(bcmd, "PBANKADD3", Mid(tRes, 40, 20));
                    }
                    if (dr["BANKPRI"].ToString() == "1")
                    {
                        int NMSBANK2 = 1;
                        xcmd = null;
                        xcmd = CreateCommand();


                        xcmd.CommandText = "UPDATE BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                        AddParameter(xcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                        ExecuteNonQuery(xcmd);
                        AddParameter(bcmd, "PSLNO", NMSBANK2);
                    }
                    else
                    {
                        // On the update path a non-primary account gets SLNO 0, whereas the insert
                        // path stores null.
                        int NMSBANK1 = 0;
                        AddParameter(bcmd, "PSLNO", NMSBANK1);
                    }

                    AddParameter(bcmd, "PAC_TYPE", getcodeName("19", dr["BANK_ACTYPE1"].ToString()));
                    AddParameter(bcmd, "PMICRNO", GetDatabaseValue(dr["BANK_MICR1"], 51));
                    AddParameter(bcmd, "PPROOF", "Y");
                    AddParameter(bcmd, "PIFCCODE", GetDatabaseValue(dr["BANK_IFSC1"], 51));

                    ExecuteNonQuery(bcmd);
                }

                // Account 2 is handled after account 1. BANKPRI "2" therefore clears whatever SLNO
                // account 1 has just received and leaves account 2 as the only primary. With
                // BANKPRI "1", account 2 is inserted with a null SLNO and account 1 stays primary.
                Query = CreateCommand();
                // Bank account 2 is inserted when new; an existing row for it is only marked primary
                // when BANKPRI is "2".
                sqlQry = "SELECT * FROM BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                Query.CommandText = sqlQry;
                AddParameter(Query, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO2"], 51));
                AddParameter(Query, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                dtb = null;
                dtb = GetDataTable(Query);


                if (dtb.Rows.Count == 0)
                {
                    // A request with no second account number adds nothing here.
                    if (dr["BANK_ACNO2"] != DBNull.Value)
                    {
                        sqlQry = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";

                        bcmd = CreateCommand();
                        bcmd.CommandText = sqlQry;
                        AddParameter(bcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                        AddParameter(bcmd, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO2"], 51));
                        AddParameter(bcmd, "PBANKNAME", GetDatabaseValue(dr["BANK_NAME2"], 51));
                        tRes = GetDatabaseValue(dr["BANK_ADDRESS2"]);
                        if (tRes == "")
                        {
                            AddParameter(bcmd, "PBANKADD1", "");
                            AddParameter(bcmd, "PBANKADD2", "");
                            AddParameter(bcmd, "PBANKADD3", "");
                        }
                        else
                        {
                            AddParameter(bcmd, "PBANKADD1", Mid(tRes, 0, 20));
                            AddParameter(bcmd, "PBANKADD2", Mid(tRes, 20, 20));
                            AddParameter(bcmd, "PBANKADD3", Mid(tRes, 40, 20));
                        }

                        if (dr["BANKPRI"].ToString() == "2")
                        {
                            int NMSBANK = 1;
                            xcmd = null;
                            xcmd = CreateCommand();
                            xcmd.CommandText = "UPDATE BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                            AddParameter(xcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                            ExecuteNonQuery(xcmd);

                            AddParameter(bcmd, "PSLNO", NMSBANK);
                        }
                        else
                        {
                            AddParameter(bcmd, "PSLNO", System.DBNull.Value);
                        }

                        AddParameter(bcmd, "PAC_TYPE", getcodeName("19", dr["BANK_ACTYPE2"].ToString()));
                        AddParameter(bcmd, "PMICRNO", GetDatabaseValue(dr["BANK_MICR2"], 51));
                        AddParameter(bcmd, "PPROOF", "Y");
                        AddParameter(bcmd, "PIFCCODE", GetDatabaseValue(dr["BANK_IFSC2"], 51));

                        ExecuteNonQuery(bcmd);
                    }
                }
                else if (dr["BANKPRI"].ToString() == "2")
                {
                    // Account 2 on file becomes the one primary row of the client.
                    xcmd = CreateCommand();
                    // DECODE sets SLNO to '1' on the matching account and to '' on every other row
                    // of the client in one statement. For accounts X and Y with BANK_ACNO2 equal
                    // to Y, X gets '' and Y gets '1'. The name, address, MICR and IFSC of an
                    // existing account 2 are never rewritten.
                    xcmd.CommandText = "UPDATE BANKDETAILS SET SLNO=DECODE(BANKACNO,:PBANKACNO,'1','') WHERE CLIENTCODE=:PCLIENTCODE ";
                    AddParameter(xcmd, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO2"], 51));
                    AddParameter(xcmd, "PCLIENTCODE", getParCodeBYShortnm("CAP", ClientCode));
                    ExecuteNonQuery(xcmd);
                }
                // Runs after both accounts are written, so it sees their final SLNO values.
                UpdateBankPriCapital(getParCodeBYShortnm("CAP", ClientCode));
            }//End IF BAnk Approval
            if (dr["CHKFATCA"].ToString() == "Y")
            {
                // The FATCA declaration is read from the request column spelled FATKA_DECL.
                AddParameter(cmd, "PFATCA_FLAG", GetDatabaseValue(dr["FATKA_DECL"], 2));

                tRes = string.Empty;

                // AINI_FLAG is 1 for income only, 2 for net worth only and 3 for both. It stays
                // empty when neither value is present.
                if (dr["INCOME_FLAG"].ToString() == "Y")
                {
                    if (dr["ANNUAL_INCOME"].ToString() != "")
                    {
                        tRes = "1";
                    }
                    else if (dr["NET_WORTH"].ToString() != "")
                    {
                        tRes = "2";
                    }
                    // Trace: an income code with a net worth present first sets "1", and this test
                    // then overwrites it with "3". A net worth alone skips the first test and
                    // gives "2".
                    if (dr["ANNUAL_INCOME"].ToString() != "" && dr["NET_WORTH"].ToString() != "")
                    {
                        tRes = "3";
                    }
                    AddParameter(cmd, "PAINI_FLAG", tRes);

                    // Income values are bound under the same non-empty ANNUAL_INCOME test that
                    // added MIN_INCOME, MAX_INCOME and GROSS_INCOME to the SET list.
                    if (dr["ANNUAL_INCOME"].ToString() != "")
                    {
                        tRes = null;

                        tRes = GetDatabaseValue(dr["ANNUAL_INCOME"], 11);

                        // If the formatted income comes back empty although the raw column was
                        // not, all three income columns are bound with that empty value.
                        if (string.IsNullOrEmpty(tRes))
                        {
                            AddParameter(cmd, "PMIN_INCOME", tRes);
                            AddParameter(cmd, "PMAX_INCOME", tRes);
                            AddParameter(cmd, "PGROSS_INCOME", tRes);
                        }
                        else if (tRes == "01")
                        {
                            // Income codes map to bands: 01 is 0 to 300000, 02 is 300000 to 500000
                            // and 03 is 500000 to 1000000. Any other non-empty code goes to
                            // 1000000 to 999999999 and is stored as "05".
                            AddParameter(cmd, "PMIN_INCOME", 0);
                            AddParameter(cmd, "PMAX_INCOME", 300000);
                            AddParameter(cmd, "PGROSS_INCOME", "01");
                        }
                        else if (tRes == "02")
                        {

                            AddParameter(cmd, "PMIN_INCOME", 300000);
                            AddParameter(cmd, "PMAX_INCOME", 500000);
                            AddParameter(cmd, "PGROSS_INCOME", "02");

                        }
                        else if (tRes == "03")
                        {
                            AddParameter(cmd, "PMIN_INCOME", 500000);
                            AddParameter(cmd, "PMAX_INCOME", 1000000);
                            AddParameter(cmd, "PGROSS_INCOME", "03");

                        }
                        else
                        {
                            // For example, code "04" lands here and is stored as GROSS_INCOME "05"
                            // in the top band.
                            AddParameter(cmd, "PMIN_INCOME", 1000000);
                            AddParameter(cmd, "PMAX_INCOME", 999999999);
                            AddParameter(cmd, "PGROSS_INCOME", "05");

                        }

                    }
                    if (dr["NET_WORTH"].ToString() != "")
                    {
                        // Net worth is bound as text, and NET_WORTH_ASON supplies its date,
                        // formatted with GlobalVariable.DateFormat.
                        AddParameter(cmd, "PNET_WORTH", GetDatabaseValue(dr["NET_WORTH"]));
                        AddParameter(cmd, "PNET_WORTHDATE", GetDatabaseValue(dr["NET_WORTH_ASON"], GlobalVariable.DateFormat));
                    }


                    if (dr["POL_EXP_PERSON"].ToString() != "")
                    {
                        string PepAff = "";
                        if (dr["POL_EXP_PERSON"] != DBNull.Value)
                            PepAff = (Convert.ToInt32(dr["POL_EXP_PERSON"]) - 1).ToString();
                        AddParameter(cmd, "PPEP_AFF", PepAff);
                    }

                }
            }

            if (dr["CHKADDRESS"].ToString() == "Y")
            {

                // Current address lines CADD to CADD4 go to PAR_ADD1 to PAR_ADD4. Permanent lines
                // PADD to PADD4 go to PAR_ADD11 to PAR_ADD41, and PCITY, PPIN and PSTATE feed the
                // PER_ columns. PSTATE is written unchanged into PER_UCCSTATECODE, while the
                // current state goes through the lookup below.
                AddParameter(cmd, "PPAR_ADD1", GetDatabaseValue(dr["CADD"], 46));
                AddParameter(cmd, "PPAR_ADD2", GetDatabaseValue(dr["CADD2"], 46));
                AddParameter(cmd, "PPAR_ADD3", GetDatabaseValue(dr["CADD3"], 46));
                AddParameter(cmd, "PPAR_ADD4", GetDatabaseValue(dr["CADD4"], 36));
                AddParameter(cmd, "PPAR_ADD11", GetDatabaseValue(dr["PADD"], 36));
                AddParameter(cmd, "PPAR_ADD21", GetDatabaseValue(dr["PADD2"], 36));
                AddParameter(cmd, "PPAR_ADD31", GetDatabaseValue(dr["PADD3"], 36));
                AddParameter(cmd, "PPAR_ADD41", GetDatabaseValue(dr["PADD4"], 36));
                AddParameter(cmd, "PPER_CITY", GetDatabaseValue(dr["PCITY"], 26));
                AddParameter(cmd, "PPER_PINCODE", GetDatabaseValue(dr["PPIN"], 21));
                AddParameter(cmd, "PCP_FLAG", GetDatabaseValue(dr["ADD_SAME"], 3));
                AddParameter(cmd, "PPER_UCCSTATECODE", GetDatabaseValue(dr["PSTATE"], 36));

                AddParameter(cmd, "PCITY", GetDatabaseValue(dr["CCITY"], 21));
                AddParameter(cmd, "PPINCODE", GetDatabaseValue(dr["CPIN"], 8));
                // State and country are resolved through the static lookup and upper-cased before
                // being written.
                AddParameter(cmd, "PSTATE", GetDatabaseValue(dr["CSTATE"], 36, StaticDataType.State).ToUpper());
                AddParameter(cmd, "PCOUNTRY", GetDatabaseValue(dr["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());
            }

            if (dr["CHKAADHAR"].ToString() == "Y")
            {
                IDbCommand cmdAadhar = null;
                // Aadhaar goes to PERSONAL_DETAIL keyed by the client code. The statement only
                // updates, so a client without a PERSONAL_DETAIL row gets nothing written.
                sqlQry = "UPDATE PERSONAL_DETAIL SET AADHARNO = :PAADHARNO WHERE CODE = :PCODE ";
                cmdAadhar = CreateCommand();
                cmdAadhar.CommandText = sqlQry;
                AddParameter(cmdAadhar, "PCODE", ClientCode);
                AddParameter(cmdAadhar, "PAADHARNO", GetDatabaseValue(dr["AADHAR"], 13));
                ExecuteNonQuery(cmdAadhar);


            }

            if (dr["CHKEMAIL"].ToString() == "Y" || dr["CHKMOBILE"].ToString() == "Y")
            {
                //EMUL_NAME

                string NmsEmulName = "M" + dr["REL_MOBILE"].ToString() + "E" + dr["REL_EMAIL"].ToString();

                // EMUL_NAME joins "M", REL_MOBILE, "E" and REL_EMAIL, so relations "01" and "02"
                // give "M01E02". A DBNull converts to an empty string, so missing relations give
                // "ME".
                AddParameter(cmd, "PEMUL_NAME", NmsEmulName);
            }


            if (dr["CHKEMAIL"].ToString() == "Y")
            {
                // Email is bound only under CHKEMAIL, the same flag that added EMAILNO to the SET
                // list.
                AddParameter(cmd, "PEMAILNO", GetDatabaseValue(dr["EMAIL"], 151));
            }

            if (dr["CHKMOBILE"].ToString() == "Y")
            {

                string EmulRel = "";
                if (dr["EMUL_REL"] != DBNull.Value)
                    EmulRel = (Convert.ToInt32(dr["EMUL_REL"])).ToString();

                if (dr["MOBILE"].ToString() != "")
                {
                    // MOBILENOS is bound under the same non-empty test that added its placeholder.
                    AddParameter(cmd, "PMOBILENOS", GetDatabaseValue(dr["MOBILE"], 21));

                }
                // With both an STD code and a landline, PHNOS holds the landline, followed by a
                // comma and the second mobile when one exists, for example "2345678,9876543210".
                if (dr["ISDSTD"].ToString() != "" && dr["PHONENO"].ToString() != "")
                {
                    string phnos1 = "";
                    if (dr["MOBILE2"].ToString() != "")
                    {
                        phnos1 = dr["PHONENO"].ToString() + "," + dr["MOBILE2"].ToString();
                    }
                    else
                    {
                        phnos1 = dr["PHONENO"].ToString();
                    }
                    if (dr["ISDSTD"].ToString() != "")
                    {
                        AddParameter(cmd, "PSTDCODE", GetDatabaseValue(dr["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(cmd, "PSTDCODE", "091");
                    }

                    AddParameter(cmd, "PPHNOS", phnos1);
                }
                else if (dr["MOBILE2"].ToString() != "")
                {
                    // Without a landline, PHNOS takes the second mobile alone, and STDCODE keeps
                    // its stored value.
                    AddParameter(cmd, "PPHNOS", GetDatabaseValue(dr["MOBILE2"], 21));
                }
            }
            // PPAR_CODE fills the WHERE SHORTNM condition. It is the one parameter cmd always
            // receives, whatever flags are set.
            AddParameter(cmd, "PPAR_CODE", ClientCode);

            // The PARTYMST update runs only after all side-table writes, so a failure here leaves
            // those writes already done.
            ExecuteNonQuery(cmd);

            // The currency-segment update runs last, and true is returned after it.
            UpdateToCurrency(ClientCode, scode, RegNo);

            // Reaching this line always returns true. Failures in the steps above surface only as
            // exceptions, since none are caught here.
            return true;
        }
    }
}
