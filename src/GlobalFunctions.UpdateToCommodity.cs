/*
 * Copies one client's approved KYC changes from KDC_MASTER into the commodity tables, section by
 * section, driven by the CHK* flags on a single KYC row. The COMM.PARTYMST change is one UPDATE
 * whose SET list is assembled early from the flags. Its parameters are then bound further down,
 * inside blocks that test the same flags again. Interleaved with that binding, the other tables
 * (nominee detail, user-defined party fields, bank details, personal detail) are each written by
 * their own command as soon as it is built. The PARTYMST UPDATE is executed last, so its columns
 * change only after every side-table statement above it has run.
 */
using Ionic.Zip;
using System;
using System.Data.OracleClient;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Copies the approved KYC changes for one client, segment and registration number from
        /// KDC_MASTER into the commodity tables. When no KYC row exists, a message box is shown and
        /// false is returned; when the client has no commodity PARTYMST row, false is returned
        /// before any write. Every other path returns true once the final PARTYMST update has run.
        /// Each section runs only when its CHK* column in the KYC row is exactly "Y".
        /// </summary>
        public static bool UpdateToCommodity(string ClientCode, string scode, string RegNo)
        {
            bool chkclient = false;
            // Holds the fourth character of the PARTYMST ITAXNO value. It is read once while the
            // SET list is built and again just before the final execute. Both places must see the
            // same value, so that the personal-detail placeholders added to the SQL text are
            // exactly the ones that get bound.
            string iTaxno = string.Empty;




            System.Data.IDbCommand iDbCom = null;
            iDbCom = CreateCommand();
            // The KYC row is keyed by client code, segment type and registration number together.
            // The same client can have several KYC rows that differ only in segment or
            // registration number, and only the matching one drives this update.
            iDbCom.CommandText = "SELECT * FROM KDC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE AND REG_NO=:PREG_NO";
            AddParameter(iDbCom, "PCLIENTCODE", ClientCode);
            AddParameter(iDbCom, "STYPE", scode);
            AddParameter(iDbCom, "PREG_NO", RegNo);
            System.Data.DataTable dt = GetDataTable(iDbCom);
            string strcode = string.Empty;
            if (dt.Rows.Count <= 0)
            {
                MessageBox.Show("Client Code " + ClientCode + " Not Found in KDC Master");
                return false;
            }
            // Only the first matching row is used. Every CHK* test and every value bound below
            // reads from this single row.
            System.Data.DataRow dRow = dt.Rows[0];

            iDbCom = null; iDbCom = CreateCommand();
            // PARTYMST is matched on SHORTNM equal to the caller's client code. The bank-detail
            // steps further down instead key COMM.BANKDETAILS by the code that getParCodeBYShortnm
            // returns for the same client.
            iDbCom.CommandText = "SELECT * FROM COMM.PARTYMST WHERE SHORTNM = :PPAR_CODE ";
            AddParameter(iDbCom, "PPAR_CODE", ClientCode);
            System.Data.DataTable dtins = GetDataTable(iDbCom);

            string strSql = string.Empty;
            string strmemeber = string.Empty;
            if (dtins.Rows.Count > 0)
            {
                chkclient = true;
                // Setting PAR_NAME to itself gives the statement a valid SET list before any flag
                // is checked. Every fragment appended afterwards can then start with a comma, and
                // with no flags set the statement still runs and leaves the row's values as they
                // are.
                strSql = "UPDATE COMM.PARTYMST  SET PAR_NAME=PAR_NAME ";
                //<!-------------Personal Master for Update-------------->

                iTaxno = dtins.Rows[0]["ITAXNO"].ToString().Substring(3, 1);
                // The personal columns are added only when that fourth ITAXNO character is "P".
                // Their parameters are bound near the end under the same iTaxno test. For any
                // other character neither the columns nor the parameters appear.
                if (iTaxno == "P")
                {
                    strSql += " ,FNAME=:PFNAME,GENDER=:PGENDER,MARITAL_STATUS=:PMARITAL_STATUS,MAIDEN_NAME=:PMAIDEN_NAME,MOTHER_NAME=:PMOTHER_NAME, " +
                    "OCCUPATION=:POCCUPATION,OCCUPATION_MCX=:POCCUPATION_MCX,OCC_ICEX=:POCC_ICEX ";
                }
                if (dRow["CHKLOA"].ToString() == "Y")
                {
                }
                if (dRow["CHKPOA"].ToString() == "Y")
                {
                }
                // Bank columns in PARTYMST are written only when the KYC row marks account 1 as
                // primary (BANKPRI "1"). With BANKPRI "2" the PARTYMST bank fields are left
                // unchanged, and only COMM.BANKDETAILS is touched in the bank section below.
                if (dRow["CHKBANK"].ToString() == "Y")
                {
                    if (dRow["BANKPRI"].ToString() == "1")
                    {
                        strSql += ",BANKACNO1=:PBANKACNO1,BANKNAME1=:PBANKNAME1,BANKADD11=:PBANKADD11,BANKADD12=:PBANKADD12";
                    }
                }
                // Each placeholder appended here needs an AddParameter call on iDbComm under the
                // identical condition further down. Adding a column to the text without binding
                // it, or the reverse, makes the final execute fail. The account status is bound in
                // the CHKACTIVE block after the trading-platform section.
                if (dRow["CHKACTIVE"].ToString() == "Y")
                {
                    strSql += ",ACSTATUS=:PACSTATUS";
                }

                if (dRow["CHKEXCHANGE"].ToString() == "Y")
                {
                }
                if (dRow["CHKDP"].ToString() == "Y")
                {
                    // The DP account and DP code placeholders are bound from DP_BEN_ID1 and DPID1
                    // in the CHKDP block further down.
                    strSql += ",DPACCOUNTNO=:PDPACCOUNTNO,DPCODE=:PDPCODE";
                }
                // The FATCA flag is always added when CHKFATCA is "Y". The three income-related
                // columns are added one by one only when INCOME_FLAG is "Y" and that KYC value is
                // non-empty. The binding block repeats these exact tests so that placeholders and
                // parameters stay paired.
                if (dRow["CHKFATCA"].ToString() == "Y")
                {
                    strSql += ",FATCA_FLAG=:PFATCA_FLAG";

                    if (dRow["INCOME_FLAG"].ToString() == "Y")
                    {
                        if (dRow["ANNUAL_INCOME"].ToString() != "")
                        {
                            // The date placeholders are converted with the 'DD-MM-YYYY' mask. The
                            // text bound for them therefore has to come out of GetDatabaseValue in
                            // that day-month-year shape.
                            strSql += ",GROSS_ANN_INCOME=:PGROSS_ANN_INCOME,GROSSDATE=TO_DATE(:PGROSSDATE,'DD-MM-YYYY')";
                        }
                        if (dRow["NET_WORTH"].ToString() != "")
                        {
                            strSql += ",NET_WORTH=:PNET_WORTH,NET_WORTH_DATE=TO_DATE(:PNET_WORTH_DATE,'DD-MM-YYYY')";
                        }
                        if (dRow["POL_EXP_PERSON"].ToString() != "")
                        {
                            strSql += ",POLITICAL_AFF=:PPOLITICAL_AFF";
                        }
                    }

                }
                if (dRow["CHKADDRESS"].ToString() == "Y")
                {
                    // One block covers both address sets. PAR_ADD1..4 with CITY, PINCODE, STATE
                    // and COUNTRY take the correspondence address (CADD*, C* columns).
                    // PAR_ADD11..41 with PER_PINCODE and PER_UCCSTATECODE take the permanent
                    // address (PADD*, P* columns).
                    strSql += ",PAR_ADD1=:PPAR_ADD1,PAR_ADD2=:PPAR_ADD2,PAR_ADD3=:PPAR_ADD3,PAR_ADD4=:PPAR_ADD4,CITY=:PCITY," +
                                "PINCODE=:PPINCODE,STATE=:PSTATE,COUNTRY=:PCOUNTRY,PAR_ADD11=:PPAR_ADD11,PAR_ADD21=:PPAR_ADD21," +
                                "PAR_ADD31=:PPAR_ADD31,PAR_ADD41=:PPAR_ADD41,PER_PINCODE=:PPER_PINCODE,PER_UCCSTATECODE=:PPER_UCCSTATECODE";
                }
                if (dRow["CHKEMAIL"].ToString() == "Y")
                {
                    strSql += ",EMAILNO=:PEMAILNO";
                }
                // The mobile section has two independent parts. MOBILENOS is added when MOBILE is
                // present. Separately, the landline pair (PHNOS and STDCODE) is added when both
                // ISDSTD and PHONENO are present. Only when that pair is not added does a
                // non-empty MOBILE2 go into MOBILENO, reusing the same :PPHNOS placeholder name.
                if (dRow["CHKMOBILE"].ToString() == "Y")
                {
                    if (dRow["MOBILE"].ToString() != "")
                    {
                        strSql += ",MOBILENOS=:PMOBILENOS";
                    }
                    if (dRow["ISDSTD"].ToString() != "" && dRow["PHONENO"].ToString() != "")
                    {
                        strSql += ", PHNOS=:PPHNOS, STDCODE=:PSTDCODE ";
                    }
                    else
                    {
                        if (dRow["MOBILE2"].ToString() != "")
                        {
                            strSql += ",MOBILENO=:PPHNOS";
                        }
                    }

                }


                // The WHERE clause is always appended last, so it follows whichever SET fragments
                // were added. Its :PPAR_CODE parameter is bound just before the final execute.
                strSql += "  WHERE SHORTNM = :PPAR_CODE ";

            }
            else
            {
                return false;
            }

            // The PARTYMST command is created here but not executed until the end of the method.
            // Parameters for it are added step by step in the flag blocks that follow.
            System.Data.IDbCommand iDbComm = CreateCommand();
            iDbComm.CommandText = strSql;


            //<!------------ NOMINEE_DETAIL table values updated ------------->
            if (dRow["CHKNOMINEE"].ToString() == "Y")
            {
                iDbCom = null;
                iDbCom = CreateCommand();
                // Nominee data is looked up by registration number alone, not by client code, and
                // only the first nominee row is used. When no nominee row exists, the CHKNOMINEE
                // section writes nothing.
                iDbCom.CommandText = "SELECT * FROM SYSADM.KDC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
                AddParameter(iDbCom, "PREG_NO", RegNo);
                System.Data.DataTable dtNom = GetDataTable(iDbCom);
                if (dtNom.Rows.Count > 0)
                {
                    iDbCom = null;
                    iDbCom = CreateCommand();
                    iDbCom.CommandText = "SELECT * FROM COMM.NOMINEE_DETAIL WHERE CODE=:PCODE";
                    AddParameter(iDbCom, "PCODE", ClientCode);
                    System.Data.DataTable dtNomcom = GetDataTable(iDbCom);
                    // An existing NOMINEE_DETAIL row for the client leads to an UPDATE. Otherwise
                    // a new row is inserted. Both branches bind the same set of parameter names,
                    // so the two SQL texts must keep matching placeholder lists.
                    if (dtNomcom.Rows.Count == 0)
                    {
                        string strSqlNom = string.Empty;
                        System.Data.IDbCommand iDbComNom = CreateCommand();
                        // The CR/LF pairs inside the SQL text are only whitespace between clauses
                        // and do not change the statement.
                        strSqlNom = "INSERT INTO COMM.NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
                        strSqlNom += "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
                        strSqlNom += "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
                        strSqlNom += "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,:PNOM_DOB,:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
                        strSqlNom += ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
                        strSqlNom += ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";

                        iDbComNom.CommandText = strSqlNom;
                        string strnomFname = "";
                        string strnomMname = "";
                        string strnomLname = "";
                        string strnom_NAME = dtNom.Rows[0]["NOM_NAME"].ToString().Trim();
                        // The name is split on single spaces. The first word becomes the first
                        // name, and the middle name always ends up empty. The remaining words are
                        // joined in order into the last name. For example, "A B" gives F=A, L=B;
                        // "A B C" gives F=A, L="B C"; "A B C D" gives F=A, L="B C D".
                        // Two spaces in a row produce an empty word that still counts toward the
                        // position.
                        string[] splitnom_NAME = strnom_NAME.Split(' ');
                        int strcountNom_NAME = 0;
                        foreach (string spnom_NAME in splitnom_NAME)
                        {
                            strcountNom_NAME = strcountNom_NAME + 1;
                            if (strcountNom_NAME == 1)
                            {
                                strnomFname = spnom_NAME;
                            }
                            if (strcountNom_NAME == 2)
                            {
                                strnomMname = spnom_NAME;
                            }
                            if (strcountNom_NAME > 2)
                            {
                                strnomLname = strnomLname + " " + spnom_NAME;
                            }
                            else
                            {
                                strnomLname = strnomMname;
                                strnomMname = "";
                            }
                        }


                        string strnomGurfname = "";
                        string strnomGurMname = "";
                        string strnomGurlname = "";
                        string strnomGurFullName = dtNom.Rows[0]["GRDN_NAME"].ToString().Trim();
                        // This uses the same split rules as the nominee name: the first word is
                        // the first name, the middle name stays empty, and the later words make
                        // up the last name.
                        string[] splitnomGurFullName = strnomGurFullName.Split(' ');
                        int strcountnomGurFullName = 0;
                        foreach (string spnomGurFullName in splitnomGurFullName)
                        {
                            strcountnomGurFullName = strcountnomGurFullName + 1;
                            if (strcountnomGurFullName == 1)
                            {
                                strnomGurfname = spnomGurFullName;
                            }
                            if (strcountnomGurFullName == 2)
                            {
                                strnomGurMname = spnomGurFullName;
                            }
                            if (strcountnomGurFullName > 2)
                            {
                                strnomGurlname = strnomGurlname + " " + spnomGurFullName;
                            }
                            else
                            {
                                strnomGurlname = strnomGurMname;
                                strnomGurMname = "";
                            }
                        }


                        string strnom_ADD1 = "";
                        string strnom_ADD2 = "";
                        string strnom_ADD3 = "";
                        string strnom_CITY = "";
                        string strnom_STATE = "";
                        string strNom_FullADD = dtNom.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                        // The nominee address is split on commas into at most five parts: ADD1,
                        // ADD2, ADD3, CITY and STATE, in that order. Parts are not trimmed, and
                        // any parts after the fifth are dropped. For example, "12 Road, Area,
                        // Town, Pune, MH, X" gives ADD1 "12 Road", ADD2 " Area", ADD3 " Town",
                        // CITY " Pune" and STATE " MH".
                        string[] splitNom_FullADD = strNom_FullADD.Split(',');
                        int strcountNom_FullADD = 0;
                        foreach (string spNom_FullADD in splitNom_FullADD)
                        {
                            strcountNom_FullADD = strcountNom_FullADD + 1;
                            if (strcountNom_FullADD == 1)
                            {
                                strnom_ADD1 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 2)
                            {
                                strnom_ADD2 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 3)
                            {
                                strnom_ADD3 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 4)
                            {
                                strnom_CITY = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 5)
                            {
                                strnom_STATE = spNom_FullADD;
                            }
                        }

                        // The CODE value comes from the KYC row's CLIENT_CODE, passed through
                        // GetDatabaseValue, and not from the ClientCode argument that the
                        // NOMINEE_DETAIL existence check used.
                        AddParameter(iDbComNom, "PCODE", GetDatabaseValue(dRow["CLIENT_CODE"], 13));
                        AddParameter(iDbComNom, "PNOM_FNAME", strnomFname);
                        AddParameter(iDbComNom, "PNOM_MNAME", strnomMname);
                        AddParameter(iDbComNom, "PNOM_LNAME", strnomLname);
                        AddParameter(iDbComNom, "PNOM_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["NOM_RELATIONS"], 21));
                        AddParameter(iDbComNom, "PNOM_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PAN"], 21));


                        strmemeber = null;
                        // The date of birth is formatted with GlobalVariable.DateFormat. A null or
                        // empty result is replaced with string.Empty, so the parameter always gets
                        // a non-null string.
                        strmemeber = GetDatabaseValue(dtNom.Rows[0]["NOM_DOB"], GlobalVariable.DateFormat);
                        if (String.IsNullOrEmpty(strmemeber))
                        {
                            strmemeber = string.Empty;
                        }

                        AddParameter(iDbComNom, "PNOM_DOB", strmemeber);
                        AddParameter(iDbComNom, "PNOM_ADD1", strnom_ADD1);
                        AddParameter(iDbComNom, "PNOM_ADD2", strnom_ADD2);
                        AddParameter(iDbComNom, "PNOM_ADD3", strnom_ADD3);
                        AddParameter(iDbComNom, "PNOM_CITY", strnom_CITY);
                        AddParameter(iDbComNom, "PNOM_STATE", strnom_STATE);
                        // Country is fixed to "India" for both the nominee and the guardian,
                        // whatever the KYC data holds. The guardian's father/husband name is
                        // always bound as an empty string.
                        AddParameter(iDbComNom, "PNOM_COUNTRY", "India");
                        AddParameter(iDbComNom, "PNOM_PINCODE", GetDatabaseValue(dtNom.Rows[0]["NOM_PIN"], 21));
                        AddParameter(iDbComNom, "PNOM_PHNOS", GetDatabaseValue(dtNom.Rows[0]["NOM_MOBILE"], 21));

                        AddParameter(iDbComNom, "PNOM_GUR_FNAME", strnomGurfname);
                        AddParameter(iDbComNom, "PNOM_GUR_MNAME", strnomGurMname);
                        AddParameter(iDbComNom, "PNOM_GUR_LNAME", strnomGurlname);
                        AddParameter(iDbComNom, "PNOM_GUR_FHNAME", "");
                        AddParameter(iDbComNom, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["GRDN_RELATION"], 21));
                        AddParameter(iDbComNom, "PNOM_GUR_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PANGRD"], 21));

                        string strGrdn_ADD1 = "";
                        string strGrdn_ADD2 = "";
                        string strGrdn_ADD3 = "";
                        string strGrdn_CITY = "";
                        string strGrdn_STATE = "";
                        string strGRDN_FullADD = dtNom.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                        // The guardian address follows the same comma split into five positional
                        // parts as the nominee address. A guardian address with no commas ends up
                        // entirely in ADD1, with the other parts left empty.
                        string[] splitGRDN_FullADD = strGRDN_FullADD.Split(',');
                        int strcountGRDN_FullADD = 0;
                        foreach (string spGRDN_FullADD in splitGRDN_FullADD)
                        {
                            strcountGRDN_FullADD = strcountGRDN_FullADD + 1;
                            if (strcountGRDN_FullADD == 1)
                            {
                                strGrdn_ADD1 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 2)
                            {
                                strGrdn_ADD2 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 3)
                            {
                                strGrdn_ADD3 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 4)
                            {
                                strGrdn_CITY = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 5)
                            {
                                strGrdn_STATE = spGRDN_FullADD;
                            }
                        }
                        AddParameter(iDbComNom, "PNOM_GUR_ADD1", strGrdn_ADD1);
                        AddParameter(iDbComNom, "PNOM_GUR_ADD2", strGrdn_ADD2);
                        AddParameter(iDbComNom, "PNOM_GUR_ADD3", strGrdn_ADD3);
                        AddParameter(iDbComNom, "PNOM_GUR_CITY", strGrdn_CITY);
                        AddParameter(iDbComNom, "PNOM_GUR_STATE", strGrdn_STATE);
                        AddParameter(iDbComNom, "PNOM_GUR_COUNTRY", "India");
                        AddParameter(iDbComNom, "PNOM_GUR_PINCODE", GetDatabaseValue(dtNom.Rows[0]["GRDN_PIN"], 21));
                        AddParameter(iDbComNom, "PNOM_GUR_PHNOS", GetDatabaseValue(dtNom.Rows[0]["GRDN_MOBILE"], 21));

                        // The nominee insert runs right away, on its own command. It does not wait
                        // for the PARTYMST UPDATE at the end of the method.
                        ExecuteNonQuery(iDbComNom);
                    }
                    else
                    {

                        string strSqlNom = string.Empty;
                        System.Data.IDbCommand iDbComNom = CreateCommand();
                        // The UPDATE matches on CODE only, so every NOMINEE_DETAIL row with that
                        // code is overwritten with the same nominee and guardian values.
                        strSqlNom = "UPDATE COMM.NOMINEE_DETAIL SET NOM_FNAME=:PNOM_FNAME,NOM_MNAME=:PNOM_MNAME,NOM_LNAME=:PNOM_LNAME,NOM_RELATIONSHIP=:PNOM_RELATIONSHIP,NOM_PANNO=:PNOM_PANNO,NOM_DOB=:PNOM_DOB,NOM_ADD1=:PNOM_ADD1,NOM_ADD2=:PNOM_ADD2,NOM_ADD3=:PNOM_ADD3,NOM_CITY=:PNOM_CITY,NOM_STATE=:PNOM_STATE,NOM_COUNTRY=:PNOM_COUNTRY, \r\n";
                        strSqlNom += "NOM_PINCODE=:PNOM_PINCODE,NOM_PHNOS=:PNOM_PHNOS,NOM_GUR_FNAME=:PNOM_GUR_FNAME,NOM_GUR_MNAME=:PNOM_GUR_MNAME,NOM_GUR_LNAME=:PNOM_GUR_LNAME,NOM_GUR_FHNAME=:PNOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP=:PNOM_GUR_RELATIONSHIP,NOM_GUR_PANNO=:PNOM_GUR_PANNO, \r\n";
                        strSqlNom += "NOM_GUR_ADD1=:PNOM_GUR_ADD1,NOM_GUR_ADD2=:PNOM_GUR_ADD2,NOM_GUR_ADD3=:PNOM_GUR_ADD3,NOM_GUR_CITY=:PNOM_GUR_CITY,NOM_GUR_STATE=:PNOM_GUR_STATE,NOM_GUR_COUNTRY=:PNOM_GUR_COUNTRY,NOM_GUR_PINCODE=:PNOM_GUR_PINCODE,NOM_GUR_PHNOS=:PNOM_GUR_PHNOS WHERE CODE=:PCODE \r\n";
                        iDbComNom.CommandText = strSqlNom;


                        string strnomFname = "";
                        string strnomMname = "";
                        string strnomLname = "";
                        string strnom_NAME = dtNom.Rows[0]["NOM_NAME"].ToString().Trim();
                        // The split follows the same positional rules as the insert branch. A
                        // one-word name such as "A" leaves both the middle and last names empty,
                        // and an empty NOM_NAME gives an empty first name as well.
                        string[] splitnom_NAME = strnom_NAME.Split(' ');
                        int strcountNom_NAME = 0;
                        foreach (string spnom_NAME in splitnom_NAME)
                        {
                            strcountNom_NAME = strcountNom_NAME + 1;
                            if (strcountNom_NAME == 1)
                            {
                                strnomFname = spnom_NAME;
                            }
                            if (strcountNom_NAME == 2)
                            {
                                strnomMname = spnom_NAME;
                            }
                            if (strcountNom_NAME > 2)
                            {
                                strnomLname = strnomLname + " " + spnom_NAME;
                            }
                            else
                            {
                                strnomLname = strnomMname;
                                strnomMname = "";
                            }
                        }

                        string strnomGurfname = "";
                        string strnomGurMname = "";
                        string strnomGurlname = "";
                        // The guardian name is split the same way as the nominee name. For "A B"
                        // the first name is A, the middle name is empty and the last name is B.
                        string strnomGurFullName = dtNom.Rows[0]["GRDN_NAME"].ToString().Trim();
                        string[] splitnomGurFullName = strnomGurFullName.Split(' ');
                        int strcountnomGurFullName = 0;
                        foreach (string spnomGurFullName in splitnomGurFullName)
                        {
                            strcountnomGurFullName = strcountnomGurFullName + 1;
                            if (strcountnomGurFullName == 1)
                            {
                                strnomGurfname = spnomGurFullName;
                            }
                            if (strcountnomGurFullName == 2)
                            {
                                strnomGurMname = spnomGurFullName;
                            }
                            if (strcountnomGurFullName > 2)
                            {
                                strnomGurlname = strnomGurlname + " " + spnomGurFullName;
                            }
                            else
                            {
                                strnomGurlname = strnomGurMname;
                                strnomGurMname = "";
                            }
                        }


                        string strnom_ADD1 = "";
                        string strnom_ADD2 = "";
                        string strnom_ADD3 = "";
                        string strnom_CITY = "";
                        string strnom_STATE = "";
                        string strNom_FullADD = dtNom.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                        // The address split matches the insert branch. An empty NOM_ADDRESS yields
                        // a single empty part, so all five address fields are bound as empty
                        // strings.
                        string[] splitNom_FullADD = strNom_FullADD.Split(',');
                        int strcountNom_FullADD = 0;
                        foreach (string spNom_FullADD in splitNom_FullADD)
                        {
                            strcountNom_FullADD = strcountNom_FullADD + 1;
                            if (strcountNom_FullADD == 1)
                            {
                                strnom_ADD1 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 2)
                            {
                                strnom_ADD2 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 3)
                            {
                                strnom_ADD3 = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 4)
                            {
                                strnom_CITY = spNom_FullADD;
                            }
                            if (strcountNom_FullADD == 5)
                            {
                                strnom_STATE = spNom_FullADD;
                            }
                        }

                        AddParameter(iDbComNom, "PCODE", GetDatabaseValue(dRow["CLIENT_CODE"], 13));
                        AddParameter(iDbComNom, "PNOM_FNAME", strnomFname);
                        AddParameter(iDbComNom, "PNOM_MNAME", strnomMname);
                        AddParameter(iDbComNom, "PNOM_LNAME", strnomLname);
                        AddParameter(iDbComNom, "PNOM_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["NOM_RELATIONS"], 21));
                        AddParameter(iDbComNom, "PNOM_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PAN"], 21));

                        strmemeber = null;
                        // The result is again normalised so that a null or empty date is bound as
                        // string.Empty rather than as null.
                        strmemeber = GetDatabaseValue(dtNom.Rows[0]["NOM_DOB"]);
                        if (String.IsNullOrEmpty(strmemeber))
                        {
                            strmemeber = string.Empty;
                        }

                        AddParameter(iDbComNom, "PNOM_DOB", strmemeber);
                        AddParameter(iDbComNom, "PNOM_ADD1", strnom_ADD1);
                        AddParameter(iDbComNom, "PNOM_ADD2", strnom_ADD2);
                        AddParameter(iDbComNom, "PNOM_ADD3", strnom_ADD3);
                        AddParameter(iDbComNom, "PNOM_CITY", strnom_CITY);
                        AddParameter(iDbComNom, "PNOM_STATE", strnom_STATE);
                        AddParameter(iDbComNom, "PNOM_COUNTRY", "India");
                        AddParameter(iDbComNom, "PNOM_PINCODE", GetDatabaseValue(dtNom.Rows[0]["NOM_PIN"], 21));
                        AddParameter(iDbComNom, "PNOM_PHNOS", GetDatabaseValue(dtNom.Rows[0]["NOM_MOBILE"], 21));

                        AddParameter(iDbComNom, "PNOM_GUR_FNAME", strnomGurfname);
                        AddParameter(iDbComNom, "PNOM_GUR_MNAME", strnomGurMname);
                        AddParameter(iDbComNom, "PNOM_GUR_LNAME", strnomGurlname);
                        AddParameter(iDbComNom, "PNOM_GUR_FHNAME", "");

                        AddParameter(iDbComNom, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["GRDN_RELATION"], 21));
                        AddParameter(iDbComNom, "PNOM_GUR_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PANGRD"], 21));

                        string strGrdn_ADD1 = "";
                        string strGrdn_ADD2 = "";
                        string strGrdn_ADD3 = "";
                        string strGrdn_CITY = "";
                        string strGrdn_STATE = "";
                        string strGRDN_FullADD = dtNom.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                        string[] splitGRDN_FullADD = strGRDN_FullADD.Split(',');
                        int strcountGRDN_FullADD = 0;
                        foreach (string spGRDN_FullADD in splitGRDN_FullADD)
                        {
                            strcountGRDN_FullADD = strcountGRDN_FullADD + 1;
                            if (strcountGRDN_FullADD == 1)
                            {
                                strGrdn_ADD1 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 2)
                            {
                                strGrdn_ADD2 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 3)
                            {
                                strGrdn_ADD3 = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 4)
                            {
                                strGrdn_CITY = spGRDN_FullADD;
                            }
                            if (strcountGRDN_FullADD == 5)
                            {
                                strGrdn_STATE = spGRDN_FullADD;
                            }
                        }
                        AddParameter(iDbComNom, "PNOM_GUR_ADD1", strGrdn_ADD1);
                        AddParameter(iDbComNom, "PNOM_GUR_ADD2", strGrdn_ADD2);
                        AddParameter(iDbComNom, "PNOM_GUR_ADD3", strGrdn_ADD3);
                        AddParameter(iDbComNom, "PNOM_GUR_CITY", strGrdn_CITY);
                        AddParameter(iDbComNom, "PNOM_GUR_STATE", strGrdn_STATE);
                        AddParameter(iDbComNom, "PNOM_GUR_COUNTRY", "India");
                        AddParameter(iDbComNom, "PNOM_GUR_PINCODE", GetDatabaseValue(dtNom.Rows[0]["GRDN_PIN"], 21));
                        AddParameter(iDbComNom, "PNOM_GUR_PHNOS", GetDatabaseValue(dtNom.Rows[0]["GRDN_MOBILE"], 21));

                        // The nominee update is executed immediately, independently of the
                        // PARTYMST update that runs later.
                        ExecuteNonQuery(iDbComNom);
                    }
                }

            }


            // The letter-of-authority values go into PARTYMST_USERDEF and not into PARTYMST. No
            // SQL fragment is added for them in the SET list built above.
            if (dRow["CHKLOA"].ToString() == "Y")
            {
                strSql = string.Empty;
                System.Data.IDbCommand iDbComLOA = null;
                iDbComLOA = null; strSql = null;
                iDbComLOA = CreateCommand();
                iDbComLOA.CommandText = "select count(*) from COMM.PARTYMST_USERDEF where PARTY_CD = :PCLIENTCD";
                AddParameter(iDbComLOA, "PCLIENTCD", ClientCode);
                System.Data.DataTable dtLoa = GetDataTable(iDbComLOA);
                // The update runs only when a PARTYMST_USERDEF row already exists for the client.
                // With a count of zero, nothing is inserted and the LOA values are not stored.
                if (Convert.ToInt32(dtLoa.Rows[0][0]) != 0)
                {
                    iDbComLOA = null;
                    iDbComLOA = CreateCommand();
                    strSql = "UPDATE COMM.PARTYMST_USERDEF SET USERDEFINED14=:PUSERDEFINED14,USERDEFINED29=:PUSERDEFINED29,USERDEFINED6=:PUSERDEFINED6 WHERE PARTY_CD=:PPARTY_CD";
                    iDbComLOA.CommandText = strSql;
                    AddParameter(iDbComLOA, "PPARTY_CD", ClientCode);
                    // The mapping is fixed: LOA_PAN goes to USERDEFINED14, LOA_NAME to
                    // USERDEFINED29 and LOA_MOBILE to USERDEFINED6. Each value is bound as the
                    // plain string of the column, so a DBNull becomes an empty string.
                    AddParameter(iDbComLOA, "PUSERDEFINED14", dRow["LOA_PAN"].ToString());
                    AddParameter(iDbComLOA, "PUSERDEFINED29", dRow["LOA_NAME"].ToString());
                    AddParameter(iDbComLOA, "PUSERDEFINED6", dRow["LOA_MOBILE"].ToString());
                    ExecuteNonQuery(iDbComLOA);
                }

            }
            if (dRow["CHKPOA"].ToString() == "Y")
            {
            }
            if (dRow["CHKBROKRAGE"].ToString() == "Y")
            {
            }
            if (dRow["CHKTRDPLTFM"].ToString() == "Y")
            {
                // Each platform variable becomes "Y" only when its TRD_* column is exactly "Y",
                // and otherwise stays empty. The update below writes all six columns every time,
                // so a platform not marked "Y" is stored as an empty string.
                string CHIBT = string.Empty;
                string CHINOW = string.Empty;
                string CHINOWOFF = string.Empty;
                string CHIODIN = string.Empty;
                string CHIMOB = string.Empty;
                string CHIOFFLINE = string.Empty;

                if (dRow["TRD_ODIN"].ToString() == "Y")
                {
                    CHIODIN = "Y";
                }
                if (dRow["TRD_IBT"].ToString() == "Y")
                {
                    CHIBT = "Y";
                }
                if (dRow["TRD_MOBILE"].ToString() == "Y")
                {
                    CHIMOB = "Y";
                }
                if (dRow["TRD_NOW"].ToString() == "Y")
                {
                    CHINOW = "Y";
                }
                if (dRow["TRD_MOBILE"].ToString() == "Y")
                {
                    CHIMOB = "Y";
                }
                if (dRow["TRD_NOW"].ToString() == "Y")
                {
                    CHINOW = "Y";
                }
                if (dRow["TRD_NOWOFFLINE"].ToString() == "Y")
                {
                    CHINOWOFF = "Y";
                }
                if (dRow["TRD_OFFLINE"].ToString() == "Y")
                {
                    CHIOFFLINE = "Y";
                }
                System.Data.IDbCommand iDvCom = null;
                strSql = null;
                iDvCom = CreateCommand();
                // The fixed column mapping is: IBT to USERDEFINED17, NOW-offline to USERDEFINED24,
                // NOW to USERDEFINED27, ODIN to USERDEFINED16, mobile to USERDEFINED23 and offline
                // to USERDEFINED15.
                strSql = "UPDATE COMM.PARTYMST_USERDEF SET USERDEFINED17=:PUSERDEFINED17,USERDEFINED24=:PUSERDEFINED24,USERDEFINED27=:PUSERDEFINED27,USERDEFINED16=:PUSERDEFINED16,"
                         + "USERDEFINED23=:PUSERDEFINED23,USERDEFINED15=:PUSERDEFINED15";

                strSql += " WHERE PARTY_CD=:PPARTY_CD";
                iDvCom.CommandText = strSql;
                AddParameter(iDvCom, "PPARTY_CD", ClientCode);
                AddParameter(iDvCom, "PUSERDEFINED17", CHIBT);
                AddParameter(iDvCom, "PUSERDEFINED24", CHINOWOFF);
                AddParameter(iDvCom, "PUSERDEFINED27", CHINOW);
                AddParameter(iDvCom, "PUSERDEFINED16", CHIODIN);
                AddParameter(iDvCom, "PUSERDEFINED23", CHIMOB);
                AddParameter(iDvCom, "PUSERDEFINED15", CHIOFFLINE);
                // Unlike the LOA block, this update runs without first checking that a
                // PARTYMST_USERDEF row exists. When none exists, it simply affects no rows.
                ExecuteNonQuery(iDvCom);
            }
            if (dRow["CHKACTIVE"].ToString() == "Y")
            {
                // The account status placeholder was added to the SET list under the same
                // CHKACTIVE test.
                AddParameter(iDbComm, "PACSTATUS", GetDatabaseValue(dRow["AC_STATUS"], 15));
            }

            if (dRow["CHKEXCHANGE"].ToString() == "Y")
            {
                iDbCom = null;
                iDbCom = CreateCommand();
                // The query lists every segment/exchange pair defined in KYC_CODES type '01'
                // (parent segment code joined to child exchange code). It outer-joins the client's
                // segments that have EXCH_STATUS 'Y'. ACTIVE_FLAG is 1 when such a row has an
                // ACTIVE_DATE and 0 otherwise, and the result is sorted numerically by segment
                // code and then exchange code.
                iDbCom.CommandText = "SELECT B.SEG_CODE,B.SEG_DES,B.EXCH_CODE,B.EXCH_DES,A.ACTIVE_DATE,DECODE(A.ACTIVE_DATE,NULL,0,1) ACTIVE_FLAG " +
                                     "FROM   (SELECT SEGMENT||EXCH CODE,ACTIVE_DATE FROM   KYC_CLIENT_SEGMENTS WHERE REG_NO = :PREG_NO AND EXCH_STATUS='Y' ) A,  " +
                                     "(SELECT  A.CODE||B.CODE CODE,  A.CODE SEG_CODE,A.DES SEG_DES,  B.CODE EXCH_CODE,B.DES EXCH_DES   FROM KYC_CODES A,KYC_CODES B WHERE   " +
                                     "A.TYPE = '01' AND A.PCODE IS NULL  AND A.TYPE=B.TYPE AND A.CODE=B.PCODE) B   WHERE  A.CODE(+) = B.CODE   " +
                                     "ORDER BY TO_NUMBER(B.SEG_CODE),TO_NUMBER(B.EXCH_CODE)";

                string StrNCDEX = string.Empty;
                string StrNCDEXF = string.Empty;
                string StrNCDEXOPT = string.Empty;
                AddParameter(iDbCom, "PREG_NO", GetDatabaseValue(dRow["REG_NO"]));


                System.Data.DataTable dtSegmentFlag = GetDataTable(iDbCom);

                // Positions are filled in the order of i, not in row order. Each i picks one
                // segment+exchange code and appends that row's flag, sometimes padded with zeros.
                // For example, 0101 active, 0102 inactive and 0201 active give "1" + "0" + "10000"
                // = "1010000".
                for (int i = 1; i <= 18; i++)
                {

                    foreach (System.Data.DataRow dr in dtSegmentFlag.Rows)
                    {
                        if (i == 1 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0101")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 2 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0102")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                            StrNCDEX = "Y";
                        }
                        else if (i == 3 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0201")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString() + "0000";
                        }
                        else if (i == 8 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0202")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString() + "0";
                            StrNCDEXF = "Y";
                        }
                        else if (i == 10 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0401")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 11 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0402")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString() + "0";
                        }
                        else if (i == 13 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0301")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 14 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0303")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 15 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0304")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 16 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0302")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                            StrNCDEXOPT = "Y";
                        }
                        else if (i == 17 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0103")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }
                        else if (i == 18 && dr["SEG_CODE"].ToString() + dr["EXCH_CODE"].ToString() == "0105")
                        {
                            strcode += dr["ACTIVE_FLAG"].ToString();
                        }


                    }
                }
                iDbCom = null;
                iDbCom = CreateCommand();
                iDbCom.CommandText = "SELECT NVL(FOBROKUPTODEC,9) FOBROKUPTODEC ,NVL(CAPBROKUPTODEC,4) CAPBROKUPTODEC FROM ACCOUNTFIX";
                System.Data.DataTable dtfix = GetDataTable(iDbCom);


            }
            if (dRow["CHKDP"].ToString() == "Y")
            {
                // The DP columns take the first DP entry of the KYC row (DP_BEN_ID1 and DPID1).
                AddParameter(iDbComm, "PDPACCOUNTNO", GetDatabaseValue(dRow["DP_BEN_ID1"], 9));
                AddParameter(iDbComm, "PDPCODE", GetDatabaseValue(dRow["DPID1"], 9));
            }
            if (dRow["CHKBANK"].ToString() == "Y")
            {


                // BANK_ADDRESS1 is passed to Mid twice, with start 0 and start 20, to fill the two
                // PARTYMST bank address columns.
                if (dRow["BANKPRI"].ToString() == "1")
                {
                    strmemeber = null;
                    strmemeber = dRow["BANK_ADDRESS1"].ToString();
                    AddParameter(iDbComm, "PBANKACNO1", GetDatabaseValue(dRow["BANK_ACNO1"], 26));
                    AddParameter(iDbComm, "PBANKNAME1", GetDatabaseValue(dRow["BANK_NAME1"], 51));
                    AddParameter(iDbComm, "PBANKADD11", Mid(strmemeber, 0, 20));
                    AddParameter(iDbComm, "PBANKADD12", Mid(strmemeber, 20, 20));
                }

                System.Data.IDbCommand iBankSaveCom = null;
                System.Data.IDbCommand iBankCom = CreateCommand();
                // COMM.BANKDETAILS holds one row per client and account number. This lookup
                // decides whether account 1 is inserted or only has its primary marker (SLNO)
                // updated.
                strSql = "SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                iBankCom.CommandText = strSql;
                AddParameter(iBankCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO1"], 51));
                // Bank rows are keyed by the code that getParCodeBYShortnm returns for "COM" and
                // the client's short name, not by the short name stored in PARTYMST.SHORTNM.
                AddParameter(iBankCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                System.Data.DataTable dt1 = GetDataTable(iBankCom);
                if (dt1.Rows.Count == 0)
                {
                    // A null account number on the KYC row means there is no account 1 to add, so
                    // nothing is inserted for it.
                    if (dRow["BANK_ACNO1"] != DBNull.Value)
                    {
                        strSql = "INSERT INTO COMM.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)" +
                                "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";

                        iBankSaveCom = CreateCommand();
                        iBankSaveCom.CommandText = strSql;
                        AddParameter(iBankSaveCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                        AddParameter(iBankSaveCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO1"], 51));
                        AddParameter(iBankSaveCom, "PBANKNAME", GetDatabaseValue(dRow["BANK_NAME1"], 51));
                        strmemeber = GetDatabaseValue(dRow["BANK_ADDRESS1"]);
                        // An empty bank address binds all three address parameters as empty
                        // strings. Otherwise Mid supplies the parts starting at offsets 0, 20 and
                        // 40.
                        if (strmemeber == "")
                        {
                            AddParameter(iBankSaveCom, "PBANKADD1", "");
                            AddParameter(iBankSaveCom, "PBANKADD2", "");
                            AddParameter(iBankSaveCom, "PBANKADD3", "");
                        }
                        else
                        {
                            AddParameter(iBankSaveCom, "PBANKADD1", Mid(strmemeber, 0, 20));
                            AddParameter(iBankSaveCom, "PBANKADD2", Mid(strmemeber, 20, 20));
                            AddParameter(iBankSaveCom, "PBANKADD3", Mid(strmemeber, 40, 20));
                        }
                        // Every existing bank row of the client is cleared first, and only then is
                        // the new row inserted with SLNO 1. Doing it in the other order would
                        // clear the new row as well. Either way, this order leaves exactly one
                        // primary account.
                        if (dRow["BANKPRI"].ToString() == "1")
                        {
                            iDbCom = null;
                            iDbCom = CreateCommand();
                            iDbCom.CommandText = "UPDATE COMM.BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                            AddParameter(iDbCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                            ExecuteNonQuery(iDbCom);

                            AddParameter(iBankSaveCom, "PSLNO", 1);
                        }
                        else
                        {
                            AddParameter(iBankSaveCom, "PSLNO", "");
                        }
                        // The account type stored is the name that getcodeName returns for code
                        // group "19" and the KYC account-type code.
                        AddParameter(iBankSaveCom, "PAC_TYPE", getcodeName("19", dRow["BANK_ACTYPE1"].ToString()));
                        AddParameter(iBankSaveCom, "PMICRNO", GetDatabaseValue(dRow["BANK_MICR1"], 51));
                        AddParameter(iBankSaveCom, "PIFCCODE", GetDatabaseValue(dRow["BANK_IFSC1"], 51));

                        ExecuteNonQuery(iBankSaveCom);
                    }
                }
                else
                {

                    // For an account that already exists, only SLNO changes. When BANKPRI is "1",
                    // all of the client's rows are cleared and this row is set to 1. Otherwise
                    // this row's SLNO is set to empty.
                    strSql = "UPDATE  COMM.BANKDETAILS SET SLNO=TO_NUMBER(:PSLNO) WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                    iBankSaveCom = CreateCommand();
                    iBankSaveCom.CommandText = strSql;
                    AddParameter(iBankSaveCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                    AddParameter(iBankSaveCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO1"], 51));
                    if (dRow["BANKPRI"].ToString() == "1")
                    {
                        iDbCom = null;
                        iDbCom = CreateCommand();
                        iDbCom.CommandText = "UPDATE COMM.BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                        AddParameter(iDbCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                        ExecuteNonQuery(iDbCom);

                        AddParameter(iBankSaveCom, "PSLNO", 1);
                    }
                    else
                    {
                        AddParameter(iBankSaveCom, "PSLNO", "");
                    }
                    ExecuteNonQuery(iBankSaveCom);
                }
                iBankCom = null;
                iBankCom = CreateCommand();
                // Account 2 goes through the same lookup and then insert or update as account 1,
                // reading the *2 columns. Here it is BANKPRI "2" that makes this row the primary
                // one.
                strSql = "SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                iBankCom.CommandText = strSql;
                AddParameter(iBankCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO2"], 51));
                AddParameter(iBankCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                dt1 = null;
                dt1 = GetDataTable(iBankCom);
                if (dt1.Rows.Count == 0)
                {
                    if (dRow["BANK_ACNO2"] != DBNull.Value)
                    {
                        strSql = "INSERT INTO COMM.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)" +
                                "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";

                        iBankSaveCom = CreateCommand();
                        iBankSaveCom.CommandText = strSql;
                        AddParameter(iBankSaveCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                        AddParameter(iBankSaveCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO2"], 51));
                        AddParameter(iBankSaveCom, "PBANKNAME", GetDatabaseValue(dRow["BANK_NAME2"], 51));
                        strmemeber = GetDatabaseValue(dRow["BANK_ADDRESS2"]);
                        if (strmemeber == "")
                        {
                            AddParameter(iBankSaveCom, "PBANKADD1", "");
                            AddParameter(iBankSaveCom, "PBANKADD2", "");
                            AddParameter(iBankSaveCom, "PBANKADD3", "");
                        }
                        else
                        {
                            AddParameter(iBankSaveCom, "PBANKADD1", Mid(strmemeber, 0, 20));
                            AddParameter(iBankSaveCom, "PBANKADD2", Mid(strmemeber, 20, 20));
                            AddParameter(iBankSaveCom, "PBANKADD3", Mid(strmemeber, 40, 20));

                        }
                        // The clearing update runs before the insert for the same reason as with
                        // account 1, so that the newly inserted row keeps SLNO "1".
                        if (dRow["BANKPRI"].ToString() == "2")
                        {
                            iDbCom = null;
                            iDbCom = CreateCommand();
                            iDbCom.CommandText = "UPDATE COMM.BANKDETAILS SET SLNO='' WHERE CLIENTCODE=:PCLIENTCODE ";
                            AddParameter(iDbCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                            ExecuteNonQuery(iDbCom);

                            AddParameter(iBankSaveCom, "PSLNO", "1");
                        }
                        else
                        {
                            AddParameter(iBankSaveCom, "PSLNO", "");
                        }

                        AddParameter(iBankSaveCom, "PAC_TYPE", getcodeName("19", dRow["BANK_ACTYPE2"].ToString()));
                        AddParameter(iBankSaveCom, "PMICRNO", GetDatabaseValue(dRow["BANK_MICR2"], 51));
                        AddParameter(iBankSaveCom, "PIFCCODE", GetDatabaseValue(dRow["BANK_IFSC2"], 51));
                        ExecuteNonQuery(iBankSaveCom);
                    }
                }
                else
                {
                    // When account 2 already exists and is not primary, its row is left unchanged.
                    if (dRow["BANKPRI"].ToString() == "2")
                    {
                        iDbCom = null;
                        iDbCom = CreateCommand();
                        // Account 2 becomes the one primary row of the client.
                        iDbCom.CommandText = "UPDATE COMM.BANKDETAILS SET SLNO=DECODE(BANKACNO,:PBANKACNO,'1','') WHERE CLIENTCODE=:PCLIENTCODE ";
                        AddParameter(iDbCom, "PBANKACNO", GetDatabaseValue(dRow["BANK_ACNO2"], 51));
                        AddParameter(iDbCom, "PCLIENTCODE", getParCodeBYShortnm("COM", ClientCode));
                        ExecuteNonQuery(iDbCom);
                        UpdateBankPriCommodity(ClientCode);
                    }
                    else
                    {
                    }
                }

                // This runs on every CHKBANK path, after both accounts have been processed, so it
                // sees the final SLNO values.
                UpdateBankPriCommodity(getParCodeBYShortnm("COM", ClientCode));
            }
            //<!------------ BANK DETAILS table update end ------------->

            if (dRow["CHKFATCA"].ToString() == "Y")
            {
                // These bindings repeat the tests used when the FATCA and income columns were
                // added to the SQL text. Changing one side without the other would leave
                // placeholders and parameters mismatched.
                AddParameter(iDbComm, "PFATCA_FLAG", GetDatabaseValue(dRow["FATKA_DECL"], 2));
                if (dRow["INCOME_FLAG"].ToString() == "Y")
                {
                    if (dRow["ANNUAL_INCOME"].ToString() != "")
                    {
                        AddParameter(iDbComm, "PGROSS_ANN_INCOME", GetDatabaseValue(dRow["ANNUAL_INCOME"], 2));
                        // The gross-income date comes from OPEN_DATE, and the net-worth date from
                        // NET_WORTH_ASON. Both are formatted with GlobalVariable.DateFormat before
                        // the SQL applies TO_DATE with 'DD-MM-YYYY'.
                        AddParameter(iDbComm, "PGROSSDATE", GetDatabaseValue(dRow["OPEN_DATE"], GlobalVariable.DateFormat));
                    }
                    if (dRow["NET_WORTH"].ToString() != "")
                    {
                        AddParameter(iDbComm, "PNET_WORTH", GetDatabaseValue(dRow["NET_WORTH"], 10));
                        AddParameter(iDbComm, "PNET_WORTH_DATE", GetDatabaseValue(dRow["NET_WORTH_ASON"], GlobalVariable.DateFormat));
                    }
                    if (dRow["POL_EXP_PERSON"].ToString() != "")
                    {
                        // KYC codes for political exposure are remapped for the commodity table:
                        // 01 becomes 03, 02 becomes 01 and 03 becomes 02. Any other non-empty
                        // value binds an empty string.
                        string strpolexpCode = "";
                        if (dRow["POL_EXP_PERSON"] != DBNull.Value)
                        //TO GIVE POLITICALLY EXPOSED PERSONS 
                        {
                            if (dRow["POL_EXP_PERSON"].ToString() == "01")
                                strpolexpCode = "03";

                            if (dRow["POL_EXP_PERSON"].ToString() == "02")
                                strpolexpCode = "01";

                            if (dRow["POL_EXP_PERSON"].ToString() == "03")
                                strpolexpCode = "02";
                        }
                        AddParameter(iDbComm, "PPOLITICAL_AFF", strpolexpCode);
                    }
                }

            }
            if (dRow["CHKADDRESS"].ToString() == "Y")
            {
                // The correspondence address maps to PAR_ADD1..4, CITY, PINCODE, STATE and
                // COUNTRY. The permanent address maps to PAR_ADD11..41, PER_PINCODE and
                // PER_UCCSTATECODE.
                AddParameter(iDbComm, "PPAR_ADD1", GetDatabaseValue(dRow["CADD"], 46));
                AddParameter(iDbComm, "PPAR_ADD2", GetDatabaseValue(dRow["CADD2"], 46));
                AddParameter(iDbComm, "PPAR_ADD3", GetDatabaseValue(dRow["CADD3"], 46));
                AddParameter(iDbComm, "PPAR_ADD4", GetDatabaseValue(dRow["CADD4"], 36));
                AddParameter(iDbComm, "PPAR_ADD11", GetDatabaseValue(dRow["PADD"], 36));
                AddParameter(iDbComm, "PPAR_ADD21", GetDatabaseValue(dRow["PADD2"], 36));
                AddParameter(iDbComm, "PPAR_ADD31", GetDatabaseValue(dRow["PADD3"], 36));
                AddParameter(iDbComm, "PPAR_ADD41", GetDatabaseValue(dRow["PADD4"], 36));
                AddParameter(iDbComm, "PPER_PINCODE", GetDatabaseValue(dRow["PPIN"], 21));
                AddParameter(iDbComm, "PPER_UCCSTATECODE", GetDatabaseValue(dRow["PSTATE"], 36));
                AddParameter(iDbComm, "PCITY", GetDatabaseValue(dRow["CCITY"], 21));
                AddParameter(iDbComm, "PPINCODE", GetDatabaseValue(dRow["CPIN"], 8));
                // State and country are looked up through GetDatabaseValue with their
                // StaticDataType and then upper-cased before binding.
                AddParameter(iDbComm, "PSTATE", GetDatabaseValue(dRow["CSTATE"], 36, StaticDataType.State).ToUpper());
                AddParameter(iDbComm, "PCOUNTRY", GetDatabaseValue(dRow["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());
            }
            // The Aadhaar number is written straight to COMM.PERSONAL_DETAIL, keyed by the
            // ClientCode argument. It runs immediately and does not depend on the PARTYMST update.
            if (dRow["CHKAADHAR"].ToString() == "Y")
            {
                System.Data.IDbCommand iAadharCom = null;
                strSql = "UPDATE COMM.PERSONAL_DETAIL SET AADHARNO = :PAADHARNO WHERE CODE = :PCODE ";
                iAadharCom = CreateCommand();
                iAadharCom.CommandText = strSql;
                AddParameter(iAadharCom, "PCODE", ClientCode);
                AddParameter(iAadharCom, "PAADHARNO", GetDatabaseValue(dRow["AADHAR"], 13));
                ExecuteNonQuery(iAadharCom);
            }
            if (dRow["CHKEMAIL"].ToString() == "Y")
            {
                // The email placeholder was added to the SET list under the same CHKEMAIL test.
                AddParameter(iDbComm, "PEMAILNO", GetDatabaseValue(dRow["EMAIL"], 151));
            }
            if (dRow["CHKMOBILE"].ToString() == "Y")
            {
                if (dRow["MOBILE"].ToString() != "")
                {
                    AddParameter(iDbComm, "PMOBILENOS", GetDatabaseValue(dRow["MOBILE"], 21));
                }
                // This test must match the one used when building the SQL text, because only then
                // do :PPHNOS and :PSTDCODE exist in the statement.
                if (dRow["ISDSTD"].ToString() != "" && dRow["PHONENO"].ToString() != "")
                {
                    string STRMOBLNO = "";
                    if (dRow["MOBILE2"].ToString() != "")
                    {
                        // PHONENO and MOBILE2 are joined with a comma into PHNOS. For example,
                        // "2345678" and "9876543210" give "2345678,9876543210", and PHONENO is
                        // used alone when MOBILE2 is empty.
                        STRMOBLNO = dRow["PHONENO"].ToString() + "," + dRow["MOBILE2"].ToString();
                    }
                    else
                    {
                        STRMOBLNO = dRow["PHONENO"].ToString();
                    }
                    if (dRow["ISDSTD"].ToString() != "")
                    {
                        AddParameter(iDbComm, "PSTDCODE", GetDatabaseValue(dRow["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(iDbComm, "PSTDCODE", "091");
                    }

                    AddParameter(iDbComm, "PPHNOS", STRMOBLNO);


                }
                else
                {
                    // In this branch the SQL maps :PPHNOS to MOBILENO, so MOBILE2 is stored there
                    // instead of in PHNOS.
                    if (dRow["MOBILE2"].ToString() != "")
                    {
                        AddParameter(iDbComm, "PPHNOS", GetDatabaseValue(dRow["MOBILE2"], 21));
                    }
                }

            }


            // PPAR_CODE is bound on every path because the WHERE clause is always present.
            AddParameter(iDbComm, "PPAR_CODE", ClientCode);

            if (iTaxno == "P")
            {
                AddParameter(iDbComm, "PFNAME", GetDatabaseValue(dRow["FATHER_NAME"], 51));
                // Gender codes are converted to letters: 01 to M, 02 to F and 03 to U. Any other
                // value is bound as GetDatabaseValue returned it.
                strmemeber = GetDatabaseValue(dRow["GENDER"], 5);
                if (strmemeber == "01")
                {
                    strmemeber = "M";
                }
                else if (strmemeber == "02")
                {
                    strmemeber = "F";
                }
                else if (strmemeber == "03")
                {
                    strmemeber = "U";
                }
                AddParameter(iDbComm, "PGENDER", strmemeber);
                // Marital status codes are converted to letters: 01 to S, 02 to M, 03 to W and 04
                // to D. Other values pass through unchanged.
                strmemeber = GetDatabaseValue(dRow["MARRITAL_STATUS"], 6);
                if (strmemeber == "01")
                {
                    strmemeber = "S";
                }
                else if (strmemeber == "02")
                {
                    strmemeber = "M";
                }
                else if (strmemeber == "03")
                {
                    strmemeber = "W";
                }
                else if (strmemeber == "04")
                {
                    strmemeber = "D";
                }
                AddParameter(iDbComm, "PMARITAL_STATUS", strmemeber);
                AddParameter(iDbComm, "PMAIDEN_NAME", GetDatabaseValue(dRow["MAIDEN_NAME"], 101));
                AddParameter(iDbComm, "PMOTHER_NAME", GetDatabaseValue(dRow["MOTHER_NAME"], 101));

                string strOCCUPATION = string.Empty;
                string strTempOccupation = string.Empty;

                // Exactly one POCC_ICEX value is bound. Code 99 gives "SELF EMPLOYED". A non-null
                // code is translated through the list below, and codes not in that list (05, for
                // instance) bind an empty string. A DBNull gives "NOT CATEGORISED" in the block
                // after this one.
                if (dRow["OCCUPATION"].ToString() == "99")
                {
                    strOCCUPATION = "SELF EMPLOYED";
                    AddParameter(iDbComm, "POCC_ICEX", strOCCUPATION);
                }
                else if (dRow["OCCUPATION"] != DBNull.Value)
                {

                    strOCCUPATION = dRow["OCCUPATION"].ToString();
                    if (strOCCUPATION == "02")
                    {
                        strTempOccupation = "PRIVATE SERVICE";
                    }
                    else if (strOCCUPATION == "01")
                    {
                        strTempOccupation = "PUBLIC SECTOR";
                    }
                    else if (strOCCUPATION == "03")
                    {
                        strTempOccupation = "GOVR. SERVICE";
                    }
                    else if (strOCCUPATION == "04")
                    {
                        strTempOccupation = "BUSINESS";
                    }
                    else if (strOCCUPATION == "06")
                    {
                        strTempOccupation = "AGRICULTURIST";
                    }
                    else if (strOCCUPATION == "07")
                    {
                        strTempOccupation = "RETIRED";
                    }
                    else if (strOCCUPATION == "08")
                    {
                        strTempOccupation = "HOUSEWIFE";
                    }
                    else if (strOCCUPATION == "09")
                    {
                        strTempOccupation = "STUDENT";
                    }
                    AddParameter(iDbComm, "POCC_ICEX", strTempOccupation.ToUpper());

                }
                if (dRow["OCCUPATION"] == DBNull.Value)
                {
                    strOCCUPATION = "NOT CATEGORISED";
                    AddParameter(iDbComm, "POCC_ICEX", strOCCUPATION);
                }

                // The occupation code is remapped for the OCCUPATION column: 02 becomes 01, 01
                // becomes 02, 03 to 06 stay the same and 99 becomes 07. Any other code, such as
                // 09, binds an empty string, while OCCUPATION_MCX still receives the raw KYC code.
                string strOCCD = string.Empty;
                if (dRow["OCCUPATION"].ToString() == "02")
                {
                    strOCCD = "01";
                }
                if (dRow["OCCUPATION"].ToString() == "01")
                {
                    strOCCD = "02";
                }
                if (dRow["OCCUPATION"].ToString() == "03")
                {
                    strOCCD = "03";
                }
                if (dRow["OCCUPATION"].ToString() == "04")
                {
                    strOCCD = "04";
                }
                if (dRow["OCCUPATION"].ToString() == "05")
                {
                    strOCCD = "05";
                }
                if (dRow["OCCUPATION"].ToString() == "06")
                {
                    strOCCD = "06";
                }
                if (dRow["OCCUPATION"].ToString() == "99")
                {
                    strOCCD = "07";
                }
                AddParameter(iDbComm, "POCCUPATION", strOCCD);
                AddParameter(iDbComm, "POCCUPATION_MCX", dRow["OCCUPATION"].ToString());
            }
            // The PARTYMST update runs only here, after every side-table write above has already
            // been executed.
            ExecuteNonQuery(iDbComm);
            return true;
        }
    }
}
