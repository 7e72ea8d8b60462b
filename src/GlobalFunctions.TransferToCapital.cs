/*
 * Copies one client's KYC record, found by client code, segment type and registration number, into
 * the back-office tables. TransferToCapital reads the KYC_MASTER row once into dr and derives
 * flags, names, codes and slabs from it. It binds them to one large PARTYMST insert, then runs a
 * chain of select-then-insert or update steps for signatories, segments, user-defined flags,
 * personal dates, nominee, bank, client detail, tax, brokerage and depository rows. It returns
 * false only when the KYC row is missing. It returns true at once, writing nothing, when the code
 * already exists in PARTYMST. It opens no transaction of its own.
 */
using System;
using System.Windows.Forms;
using System.Data;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#region << iRLOS BackOffice References >>
#endregion

namespace Utility
{
    public partial class GlobalFunctions
    {

        /// <summary>
        /// ClientCode is trimmed for the KYC lookup, the signatory updates and the short name, but
        /// is passed as given to the PARTYMST existence check and to the bank, tax and depository
        /// rows. Surrounding spaces therefore change which rows those steps match. RegNo keys every
        /// KYC side query, and scode only filters KYC_MASTER.
        /// </summary>
        public static bool TransferToCapital(string ClientCode, string scode, string RegNo)
        {
            

            // Becomes true only on the path that builds the PARTYMST insert. The other path
            // returns early, so by the time the bank, client-detail, tax and ACCOUNTFIX block is
            // reached this flag is always true.
            bool TransferNew = false;
            IDbCommand objSel = null;
            DataTable dt;
            DataRow dr;

            // The first KYC_MASTER query supplies dr, the source row for almost every value bound
            // below. The parameters are added by name.
            objSel = CreateCommand();
            objSel.CommandText = "SELECT * FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE AND REG_NO=:PREG_NO";
            AddParameter(objSel, "PCLIENTCODE", ClientCode.Trim());
            AddParameter(objSel, "PREG_NO", RegNo);
            AddParameter(objSel, "STYPE", scode);
            dt = GetDataTable(objSel);

            string ECNFLAG = string.Empty;
            // A missing KYC row is the only case that returns false. It is reported with a message
            // box, so this method expects to run on a thread that can show UI.
            if (dt.Rows.Count <= 0)
            {
                MessageBox.Show("Client Code " + ClientCode + " Not Found in KYC Master");
                return false;
            }

            // Only the first matching KYC row is used. Any further rows for the same code, segment
            // type and registration number are ignored.
            dr = dt.Rows[0];

            // ACTIVE FLAG 

            string ACTIVEFLAG = "";
            // ACTIVEFLAG is built as a positional string of 0/1 characters, one group per
            // segment/exchange code, and is stored in PARTYMST.ACTIVEFLAG.
            objSel = CreateCommand();

            // B lists every parent/child code pair of code type 01 in KYC_CODES. A is left-joined
            // to it, holding only this registration's segments with EXCH_STATUS 'Y'. Every listed
            // code therefore yields a row, and ACTIVE_FLAG is 1 only when a matching segment row
            // has a non-null ACTIVE_DATE. Otherwise it is 0, including codes the client never
            // chose.
            objSel.CommandText = "  SELECT  " +
                    "   B.SEG_CODE,B.SEG_DES,B.EXCH_CODE,B.EXCH_DES, " +
                    "   A.ACTIVE_DATE,DECODE(A.ACTIVE_DATE,NULL,0,1) ACTIVE_FLAG " +
                    "   FROM   " +
                    "   (SELECT SEGMENT||EXCH CODE,ACTIVE_DATE FROM   KYC_CLIENT_SEGMENTS WHERE  " +
                    "   REG_NO = :PREG_NO AND EXCH_STATUS='Y' ) A, " +
                    "   (SELECT  A.CODE||B.CODE CODE,  A.CODE SEG_CODE,A.DES SEG_DES," +
                    "    B.CODE EXCH_CODE,B.DES EXCH_DES  " +
                    "    FROM KYC_CODES A,KYC_CODES B WHERE  A.TYPE = '01' AND A.PCODE IS NULL " +
                    "   AND A.TYPE=B.TYPE AND A.CODE=B.PCODE) B  " +
                    "   WHERE  A.CODE(+) = B.CODE  " +
                    "   ORDER BY TO_NUMBER(B.SEG_CODE),TO_NUMBER(B.EXCH_CODE)";

            // Each of these becomes "Y" only when one specific code is active: CASH for 0102,
            // EQDER for 0202 and CURDER for 0302. They later decide the PCASH, PEQ_DERIVATIVES and
            // PCURR_DERIVATIVES parameters. SLB is never set here.
            string CASH = string.Empty;
            string EQDER = string.Empty;
            string CURDER = string.Empty;
            string SLB = string.Empty;

            // The segment rows in temp are reused later for the PERSONAL_DETAIL activation dates,
            // so this query must stay before that step.
            AddParameter(objSel, "PREG_NO", GetDatabaseValue(dr["REG_NO"]));
            DataTable temp = GetDataTable(objSel);

            // The outer counter fixes the character order, so the result does not depend on the
            // order of rows in temp. Each i value matches at most one code, and i values with no
            // branch add nothing. If every code appears exactly once, the string is 23 characters
            // long. If a code is missing from KYC_CODES, every later character shifts left.
            for (int i = 1; i <= 22; i++)
            {
                foreach (DataRow d in temp.Rows)
                {


                    //NSE
                    if (i == 1 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0101")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }

                    //BSE EQ
                    else if (i == 2 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0102")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                        if (d["ACTIVE_FLAG"].ToString() == "1")
                        {
                            CASH = "Y";
                        }
                    }

                    //NSE-FO
                    else if (i == 3 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0201")
                    {
                        // Code 0201 appends its flag plus four literal zeros. Example: 0101
                        // active, 0102 inactive and 0201 active give "10" then "10000", so
                        // ACTIVEFLAG = "1010000" at this point.
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString() + "0000";
                    }

                    //BSE-FO
                    else if (i == 8 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0202")
                    {
                        // Codes 0202, 0402, 0105 and 0205 each append one literal 0 after their
                        // own flag, so each takes two positions in the string.
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString() + "0";
                        if (d["ACTIVE_FLAG"].ToString() == "1")
                        {
                            EQDER = "Y";
                        }

                    }
                    //NSE-CURR
                    else if (i == 10 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0401")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //NCDEX
                    else if (i == 11 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0402")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString() + "0";
                    }
                    //NSE-SX--CURRENCY
                    else if (i == 13 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0301")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //MCX-SX CURRENCY
                    else if (i == 14 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0303")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //USE CURRENCY
                    else if (i == 15 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0304")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //BSE CURRENCY
                    else if (i == 16 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0302")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                        if (d["ACTIVE_FLAG"].ToString() == "1")
                        {
                            CURDER = "Y";
                        }
                    }
                    //MCDX
                    else if (i == 17 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0103")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //BSE MUTUAL FUND
                    else if (i == 18 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0105")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString() + "0";
                    }
                    //NSE-MUTUAL FUND
                    else if (i == 20 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0104")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                    //BSE-COMMODITY
                    else if (i == 21 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0205")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString() + "0";
                    }
                    //NSE-COMMODITY 
                    else if (i == 22 && d["SEG_CODE"].ToString() + d["EXCH_CODE"].ToString() == "0204")
                    {
                        ACTIVEFLAG = ACTIVEFLAG + d["ACTIVE_FLAG"].ToString();
                    }
                }
            }

            objSel = CreateCommand();

            // NVL substitutes fixed defaults when these ACCOUNTFIX columns are null. Rows[0] of
            // this table is read unguarded at the end of the insert, so ACCOUNTFIX must hold at
            // least one row.
            objSel.CommandText = "SELECT NVL(FOBROKUPTODEC,9) FOBROKUPTODEC ,NVL(CAPBROKUPTODEC,4) CAPBROKUPTODEC FROM ACCOUNTFIX";
            DataTable dtAccountFix = GetDataTable(objSel);

            objSel = null;
            objSel = CreateCommand();
            // This check on the untrimmed ClientCode decides between a full transfer and an
            // immediate return.
            objSel.CommandText = "SELECT * FROM PARTYMST WHERE PAR_CODE = :PPAR_CODE ";
            AddParameter(objSel, "PPAR_CODE", ClientCode);
            DataTable dt_temp = GetDataTable(objSel);

            //CAPITAL MASTER INSERT
            //PAR_CODE: Master Client ID
            //PAR_NAME: Full Name of the Client
            //PAR_ADD1: Correspondence Address- Row1
            //PAR_ADD2: Correspondence Address- Row2
            //PAR_ADD3: Correspondence Address- Row3
            //CITY: Correspondence Address- City
            //PINCODE: Correspondence Address- Pincode 
            //STATE: Correspondence Address- State
            //COUNTRY: Correspondence Address- Country
            //ALTNAME: Cheque Name
            //FATHER_NAME: Father Name
            //GENDER: Male/Female
            //MARITAL_STATUS: Single / Married / Widow / Divorce Based on the Marital Status
            //DOB: DOB of the client
            //MIN_INCOME: Minimum Income as per the slabs
            //MAX_INCOME: Maximum Income as per the slabs
            //NET_WORTH: Net Worth
            //NET_WORTHDATE: Net Worth Dated
            //OCCUPATION_CD: Occupation Code
            //BENFCODE: Blank
            //TRADING_MODE: OnLine / OffLine Client 
            //BANKNAME1: Bank Name
            //BANKADD11: Bank Row 1
            //BANKADD12: Bank Row 2
            //BANKACNO1: Bank A/c No
            //MICRNO: MICR Code of the Bank
            //IFSCCODE: Bank IFSC Code
            //CONTRACT: ECN Flag
            //LOA_NAME: LOA Holder Name
            //LOA_MOBILE: LOA Holder No
            //LOA_PAN: LOA Holder Pan
            //INTRODATE: System Date
            //GROUPCODE: “Sundry Debtors/Creditors”
            //GROUPLEVEL1: “Sundry Debtors/Creditors”
            //ACTIVEFLAG: Segment Active Flags
            //UCCSTATECODE: State Code
            //UCCCITYSTATE: City Code
            //STATECODE: State Code
            //GSTSTATECODE: GST Code
            //UCICATG: Category Master
            //FIRSTNAME: First Name
            //MIDDLENAME: Middle Name
            //LASTNAME: Last Name
            //BRANCHIND: BRANCH CODE
            //INTROBY: Branch Code
            //RMCODE: RM Code

            // NEW  **
            objSel = CreateCommand();
            string PARTYMST;

            if (dt_temp.Rows.Count <= 0)
            {
                // NEW  **
                TransferNew = true;
                // Date columns are bound as text and converted with the DD-MM-YYYY mask. The
                // strings produced with GlobalVariable.DateFormat therefore have to match that
                // mask. INTRODATE takes today's date truncated to midnight, and both group columns
                // take a fixed literal.
                PARTYMST = "INSERT INTO PARTYMST ( " +
                    "ITAXNO,PAR_NAME,PAR_CODE,PAR_ADD1,PAR_ADD2,PAR_ADD3,PAR_ADD4,CITY,PINCODE,STATE,COUNTRY, " +
                    "ALTNAME,FATHER_NAME,GENDER,MARITAL_STATUS,DOB,MAIDEN_NAME,NATIONALITY,MOTHER_NAME, " +
                    "CIN,MOBILENO,MOBILENOS,STDCODE,PHNOS,EMAILNO,MIN_INCOME,MAX_INCOME,GROSS_INCOME,GROSS_INCOMEDATE, " +
                    "NET_WORTH,NET_WORTHDATE,OCCUPATION_CD,TRADING_MODE,BENFCODE,CLIENT_LOGIN_MODE, " +
                    "BANKNAME1,BANKADD11,BANKADD12,BANKACNO1,MICRNO,IFSCCODE,CONTRACT,LOA_NAME,LOA_MOBILE,LOA_PAN, " +
                    "INTRODATE,GROUPCODE,GROUPLEVEL1,ACTIVEFLAG,UCCSTATECODE,UCCCITYSTATE,STATECODE,GSTSTATECODE, " +
                    "UCICATG,FIRSTNAME,MIDDLENAME,LASTNAME,BRANCHIND,INTROBY,RMCODE, " +
                    "PAR_ADD11,PAR_ADD21,PAR_ADD31,PAR_ADD41,PER_CITY,PER_PINCODE,CP_FLAG,PER_UCCSTATECODE,BUSINESSDATE,PEP_AFF, " +
                    "AINI_FLAG,NOMIEE,LOA_RELATION,EMUL_NAME,EMUL_FLAG,EMUL_RELATION,EMUL_DATE,FATCA_FLAG,SHORTNM, " +
                    "POAFLAG,POASECDATE,POA_MARGIN,CASH,EQ_DERIVATIVES,SLB,CURR_DERIVATIVES,DEBT, " +
                    "BROKUPTODEC,BROKUPTODEC_CAP,DPCODE,DPACCOUNTNO,DPTYPE,INTRODRMCODE,PENPER,DEMCHARGES)" +
                    "VALUES ( " +
                    ":PITAXNO,:PPAR_NAME,:PPAR_CODE,:PPAR_ADD1,:PPAR_ADD2,:PPAR_ADD3,:PPAR_ADD4,:PCITY,:PPINCODE,:PSTATE,:PCOUNTRY, " +
                    ":PALTNAME,:PFATHER_NAME,:PGENDER,:PMARITAL_STATUS,TO_DATE(:PDOB,'DD-MM-YYYY'),:PMAIDEN_NAME,:PNATIONALITY,:PMOTHER_NAME, " +
                    ":PCIN,:PMOBILENO,:PMOBILENOS,:PSTDCODE,:PPHNOS,:PEMAILNO,:PMIN_INCOME,:PMAX_INCOME,:PGROSS_INCOME,TO_DATE(:PGROSS_INCOMEDATE,'DD-MM-YYYY'),  " +
                    ":PNET_WORTH,TO_DATE(:PNET_WORTHDATE,'DD-MM-YYYY'),:POCCUPATION_CD,:PTRADING_MODE,:PBENFCODE,:PCLIENT_LOGIN_MODE, " +
                    ":PBANKNAME1,:PBANKADD11,:PBANKADD12,:PBANKACNO1,:PMICRNO,:PIFSCCODE,:PCONTRACT,:PLOA_NAME,:PLOA_MOBILE,:PLOA_PAN, " +
                    "trunc(SYSDATE),'Sundry Debtors/Creditors','Sundry Debtors/Creditors',:PACTIVEFLAG,:PUCCSTATECODE,:PUCCCITYSTATE, " +
                    ":PSTATECODE,:PGSTSTATECODE,:PUCICATG,:PFIRSTNAME,:PMIDDLENAME,:PLASTNAME,:PBRANCHIND,:PINTROBY,:PRMCODE, " +
                    ":PPAR_ADD11,:PPAR_ADD21,:PPAR_ADD31,:PPAR_ADD41,:PPER_CITY,:PPER_PINCODE,:PCP_FLAG,:PPER_UCCSTATECODE,TO_DATE(:PBUSINESSDATE,'DD-MM-YYYY'),:PPEP_AFF, " +
                    ":PAINI_FLAG,:PNOMIEE,:PLOA_RELATION,:PEMUL_NAME,:PEMUL_FLAG,:PEMUL_RELATION,TO_DATE(:PEMUL_DATE,'DD-MM-YYYY'),:PFATCA_FLAG,:PSHORTNM, " +
                    ":PPOAFLAG,TO_DATE(:PPOASECDATE,'DD-MM-YYYY'),:PPOA_MARGIN,:PCASH,:PEQ_DERIVATIVES,:PSLB,:PCURR_DERIVATIVES,:PDEBT, " +
                    " :PBROKUPTODEC,:PBROKUPTODEC_CAP,:PDPCODE,:PDPACCOUNTNO,:PDPTYPE,:PINTRODRMCODE,:PPENPER,:PDEMCHARGES)";
            }
            else
            {
                // An existing PARTYMST row counts as success. No other table is touched, so an
                // earlier partial transfer is not completed by calling this again.
                MessageBox.Show("Code Already Found in Backoffice");
                return true;
            }

            objSel.CommandText = PARTYMST;
            //ADD PARAMTERT  FIRSTTIME
            string Firstname = "";
            string Middlename = "";
            string Lastname = "";
            // The client name is split on single spaces. The first word becomes Firstname and the
            // second Middlename. Each later word is put in front of Lastname with a space.
            // Example: "A B C D" gives Firstname "A", Middlename "B", Lastname "D C " with a
            // trailing space. Two spaces in a row produce an empty word that still counts.
            string NameAsYN = dr["CLIENTNAME"].ToString().Trim();
            string[] InName = NameAsYN.Split(' ');
            int nameWordNo = 0;
            foreach (string ch in InName)
            {
                nameWordNo = nameWordNo + 1;
                if (nameWordNo == 1)
                {
                    Firstname = ch;
                }
                if (nameWordNo == 2)
                {
                    Middlename = ch;
                }
                if (nameWordNo > 2)
                {
                    Lastname = ch + " " + Lastname;
                }
            }
            // For a two-word name the second word moves to Lastname and Middlename becomes empty.
            // Example: "A B" gives "A", "", "B". For a one-word name all but Firstname stay empty.
            if (Lastname == "")
            {
                Lastname = Middlename;
                Middlename = "";
            }

            // The three segment flags collected in the activation loop are turned into Y/N
            // parameters.
            if (CASH != "")
            {
                AddParameter(objSel, "PCASH", "Y");
            }
            else
            {
                AddParameter(objSel, "PCASH", "N");
            }

            if (EQDER != "")
            {
                AddParameter(objSel, "PEQ_DERIVATIVES", "Y");
            }
            else
            {
                AddParameter(objSel, "PEQ_DERIVATIVES", "N");
            }

            if (CURDER != "")
            {
                AddParameter(objSel, "PCURR_DERIVATIVES", "Y");
            }
            else
            {
                AddParameter(objSel, "PCURR_DERIVATIVES", "N");
            }



            //client namE
            AddParameter(objSel, "PITAXNO", GetDatabaseValue(dr["PAN"], 11));
            AddParameter(objSel, "PFIRSTNAME", GetDatabaseValue(Firstname, 101));
            AddParameter(objSel, "PMIDDLENAME", GetDatabaseValue(Middlename, 101));
            AddParameter(objSel, "PLASTNAME", GetDatabaseValue(Lastname, 101));
            // PAR_NAME keeps the full trimmed KYC name, while the split parts fill FIRSTNAME,
            // MIDDLENAME and LASTNAME. Branch code feeds both BRANCHIND and INTROBY.
            AddParameter(objSel, "PPAR_NAME", GetDatabaseValue(dr["CLIENTNAME"], 101).Trim());
            AddParameter(objSel, "PPAR_CODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
            AddParameter(objSel, "PBRANCHIND", GetDatabaseValue(dr["BRANCH_CODE"], 21));
            AddParameter(objSel, "PINTROBY", GetDatabaseValue(dr["BRANCH_CODE"], 21));
            AddParameter(objSel, "PRMCODE", GetDatabaseValue(dr["RMBA_CODE"], 21));
            AddParameter(objSel, "PPAR_CODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));

            //Correspondance Address
            AddParameter(objSel, "PPAR_ADD1", GetDatabaseValue(dr["CADD"], 46));
            AddParameter(objSel, "PPAR_ADD2", GetDatabaseValue(dr["CADD2"], 46));
            string CADD5 = dr["CADD3"].ToString() + " " + dr["CADD4"].ToString();
            AddParameter(objSel, "PPAR_ADD3", CADD5);
            AddParameter(objSel, "PPAR_ADD4", " ");

            //Permanent address
            AddParameter(objSel, "PPAR_ADD11", GetDatabaseValue(dr["PADD"], 36));
            AddParameter(objSel, "PPAR_ADD21", GetDatabaseValue(dr["PADD2"], 36));
            string PADD5 = dr["PADD3"].ToString() + " " + dr["PADD4"].ToString();
            AddParameter(objSel, "PPAR_ADD31", PADD5);
            AddParameter(objSel, "PPAR_ADD41", " ");
            AddParameter(objSel, "PPER_CITY", GetDatabaseValue(dr["PCITY"], 26));
            AddParameter(objSel, "PPER_PINCODE", GetDatabaseValue(dr["PPIN"], 21));
            AddParameter(objSel, "PCP_FLAG", GetDatabaseValue(dr["ADD_SAME"], 3));

            // The state code from getStateMSTNCode goes through Convert.ToInt32, so leading zeros
            // are dropped ("07" becomes "7"). A non-numeric result throws and stops the transfer
            // before anything is written.
            AddParameter(objSel, "PPER_UCCSTATECODE", Convert.ToInt32(getStateMSTNCode(dr["PSTATE"].ToString())).ToString());



            //Correspondance Add.
            AddParameter(objSel, "PCITY", GetDatabaseValue(dr["CCITY"], 21));

            AddParameter(objSel, "PPINCODE", GetDatabaseValue(dr["CPIN"], 8));
            // State and country are passed through GetDatabaseValue with a static-data type and
            // then upper-cased. The PSTATE value bound here is read back later to look up the
            // stamp and tax state codes.
            AddParameter(objSel, "PSTATE", GetDatabaseValue(dr["CSTATE"], 36, StaticDataType.State).ToUpper());
            AddParameter(objSel, "PCOUNTRY", GetDatabaseValue(dr["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());




            //FATCA DECLaRATION 
            AddParameter(objSel, "PFATCA_FLAG", GetDatabaseValue(dr["FATKA_DECL"], 2));

            //SHORT NAME
            AddParameter(objSel, "PSHORTNM", GetDatabaseValue(dr["CLIENT_CODE"], 13).Trim());
            // BENFCODE is always an empty string, and the short name is the trimmed client code.
            AddParameter(objSel, "PBENFCODE", "");

            //DP INFORMATION
            AddParameter(objSel, "PDPCODE", GetDatabaseValue(dr["DPID1"], 13).Trim());
            AddParameter(objSel, "PDPACCOUNTNO", GetDatabaseValue(dr["DP_BEN_ID1"], 13).Trim());
            // PENPER and DEMCHARGES get fixed literal values for every transferred client.
            AddParameter(objSel, "PPENPER", "18");
            AddParameter(objSel, "PDEMCHARGES", "10");
            string DPTYPE = null;

            // DP_TYPE1 "01" and "02" map to the two depository names. An empty code gives "". Any
            // other code leaves DPTYPE null for PDPTYPE.
            if (dr["DP_TYPE1"].ToString() == "01")
            {
                DPTYPE = "CDSL";
            }
            if (dr["DP_TYPE1"].ToString() == "02")
            {
                DPTYPE = "NSDL";
            }
            if (dr["DP_TYPE1"].ToString() == "")
            {
                DPTYPE = "";
            }
            AddParameter(objSel, "PDPTYPE", DPTYPE);

            // POAFLAG is "N" on both paths. A non-null POAID only adds the POA date, taken from
            // the KYC ENTRYDATETIME, and the margin label "POA". Otherwise the date is DBNull and
            // the label is empty.
            if (dr["POAID"] != System.DBNull.Value)
            {
                //Margin
                AddParameter(objSel, "PPOAFLAG", "N");

                // DPTYPE is reused from here on as a scratch string for unrelated values: dates,
                // gender, marital status, income codes and state codes.
                DPTYPE = GetDatabaseValue(dr["ENTRYDATETIME"], GlobalVariable.DateFormat);

                AddParameter(objSel, "PPOASECDATE", DPTYPE);
                AddParameter(objSel, "PPOA_MARGIN", "POA");

            }
            else
            {
                AddParameter(objSel, "PPOAFLAG", "N");
                AddParameter(objSel, "PPOASECDATE", System.DBNull.Value);
                AddParameter(objSel, "PPOA_MARGIN", "");
            }

            string P = "";
            if (dr["LOA_RELATION"] != System.DBNull.Value)
            {
                // Relation codes go through Convert.ToInt32 and back to text, so "03" is stored as
                // "3". A null relation gives an empty string, and a non-numeric value throws.
                int TBLD = Convert.ToInt32(dr["LOA_RELATION"]);
                P = TBLD.ToString();
            }
            AddParameter(objSel, "PLOA_RELATION", P, DbType.String);

            AddParameter(objSel, "PEMUL_NAME", GetDatabaseValue(dr["EMUL_NAME"], 51));
            AddParameter(objSel, "PEMUL_FLAG", GetDatabaseValue(dr["EMUL_FLAG"], 51));

            string M = "";
            if (dr["EMUL_REL"] != System.DBNull.Value)
            {
                int qt = Convert.ToInt32(dr["EMUL_REL"]);
                M = qt.ToString();
            }

            AddParameter(objSel, "PEMUL_RELATION", M, DbType.String);
            AddParameter(objSel, "PALTNAME", GetDatabaseValue(dr["CHQ_PRINT_NAME"], 51));
            AddParameter(objSel, "PFATHER_NAME", GetDatabaseValue(dr["FATHER_NAME"], 51));

            // Gender codes 01, 02 and 03 become words. Any other value from GetDatabaseValue is
            // stored unchanged.
            DPTYPE = GetDatabaseValue(dr["GENDER"], 5);
            if (DPTYPE == "01")
            {
                DPTYPE = "Male";
            }
            else if (DPTYPE == "02")
            {
                DPTYPE = "Female";
            }
            else if (DPTYPE == "03")
            {
                DPTYPE = "Unisex";
            }
            AddParameter(objSel, "PGENDER", DPTYPE);

            // Marital codes 01 to 04 become words. Other values pass through unchanged.
            DPTYPE = GetDatabaseValue(dr["MARRITAL_STATUS"], 6);
            if (DPTYPE == "01")
            {
                DPTYPE = "Single";
            }
            else if (DPTYPE == "02")
            {
                DPTYPE = "Married";
            }
            else if (DPTYPE == "03")
            {
                DPTYPE = "Widow";
            }
            else if (DPTYPE == "04")
            {
                DPTYPE = "Divorce";
            }
            AddParameter(objSel, "PMARITAL_STATUS", DPTYPE);

            DPTYPE = "";
            // AINI_FLAG records which financial details exist: "1" for income only, "2" for net
            // worth only, "3" for both (the second test overrides), and "" for neither.
            if (dr["ANNUAL_INCOME"].ToString() != "")
            {
                DPTYPE = "1";
            }
            else if (dr["NET_WORTH"].ToString() != "")
            {
                DPTYPE = "2";
            }

            if (dr["ANNUAL_INCOME"].ToString() != "" && dr["NET_WORTH"].ToString() != "")
            {
                DPTYPE = "3";
            }

            AddParameter(objSel, "PAINI_FLAG", DPTYPE);

            // When DOB is empty the date from DOI is used instead. BUSINESSDATE below falls back
            // the same way from DOC to DOI.
            DPTYPE = GetDatabaseValue(dr["DOB"], GlobalVariable.DateFormat);
            if (string.IsNullOrEmpty(DPTYPE))
            {
                DPTYPE = GetDatabaseValue(dr["DOI"], GlobalVariable.DateFormat);
            }
            AddParameter(objSel, "PDOB",  DPTYPE);

            DPTYPE = GetDatabaseValue(dr["DOC"], GlobalVariable.DateFormat);
            if (string.IsNullOrEmpty(DPTYPE))
            {
                DPTYPE = GetDatabaseValue(dr["DOI"], GlobalVariable.DateFormat);
            }
            AddParameter(objSel, "PBUSINESSDATE", DPTYPE);

            DPTYPE = GetDatabaseValue(dr["EMUL_DATE"], GlobalVariable.DateFormat);
            AddParameter(objSel, "PEMUL_DATE", DPTYPE);

            AddParameter(objSel, "PMAIDEN_NAME", GetDatabaseValue(dr["MAIDEN_NAME"], 101));

            // An empty nationality is passed as is, code 01 becomes "Indian", and any other code
            // becomes "Other".
            DPTYPE = GetDatabaseValue(dr["NATIONALITY"], 11);
            if (string.IsNullOrEmpty(DPTYPE))
            {
                AddParameter(objSel, "PNATIONALITY", DPTYPE);
            }
            else if (DPTYPE == "01")
            {
                AddParameter(objSel, "PNATIONALITY", "Indian");
            }
            else
            {
                AddParameter(objSel, "PNATIONALITY", "Other");
            }

            //NOMINEE NAME
            IDbCommand objNom = CreateCommand();
            // Nominee rows are matched by PAN, not by client code. dtNom is kept for the
            // NOMINEE_DETAIL insert near the end.
            objNom.CommandText = "SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE KYC_PAN=:PKYC_PAN";
            AddParameter(objNom, "PKYC_PAN", dr["PAN"].ToString());
            DataTable dtNom = GetDataTable(objNom);

            // Only the first nominee row supplies NOMIEE. With no nominee a single space is
            // stored.
            if (dtNom.Rows.Count > 0)
            {
                AddParameter(objSel, "PNOMIEE", GetDatabaseValue(dtNom.Rows[0]["NOM_NAME"], 21));
            }
            else
            {
                AddParameter(objSel, "PNOMIEE", " ");
            }
            AddParameter(objSel, "PMOTHER_NAME", GetDatabaseValue(dr["MOTHER_NAME"], 101));
            AddParameter(objSel, "PCIN", GetDatabaseValue(dr["CIN"], 22));

            //contact information
            AddParameter(objSel, "PMOBILENO", GetDatabaseValue(dr["MOBILE2"], 21));
            AddParameter(objSel, "PMOBILENOS", GetDatabaseValue(dr["MOBILE"], 21));
            string Phnos = "";


            // PHNOS joins landline and MOBILE2 as "landline,mobile" when both exist, or holds
            // whichever one exists. PSTDCODE uses ISDSTD when present and a fixed "091" otherwise.
            // When neither number exists, PSTDCODE still takes ISDSTD, empty or not.
            if (dr["MOBILE2"].ToString() != "")
            {
                if (dr["PHONENO"].ToString() != "")
                {
                    Phnos = dr["PHONENO"].ToString() + "," + dr["MOBILE2"].ToString();
                    if (dr["ISDSTD"].ToString() != "")
                    {
                        AddParameter(objSel, "PSTDCODE", GetDatabaseValue(dr["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(objSel, "PSTDCODE", "091");
                    }
                }
                else
                {
                    Phnos = dr["MOBILE2"].ToString();
                    AddParameter(objSel, "PSTDCODE", "091");
                }
            }
            else
            {
                if (dr["PHONENO"].ToString() != "")
                {
                    Phnos = dr["PHONENO"].ToString();
                    if (dr["ISDSTD"].ToString() != "")
                    {
                        AddParameter(objSel, "PSTDCODE", GetDatabaseValue(dr["ISDSTD"], 16));
                    }
                    else
                    {
                        AddParameter(objSel, "PSTDCODE", "091");
                    }

                }
                else
                {
                    AddParameter(objSel, "PSTDCODE", GetDatabaseValue(dr["ISDSTD"], 16));
                }
            }

            AddParameter(objSel, "PPHNOS", Phnos);
            AddParameter(objSel, "PEMAILNO", GetDatabaseValue(dr["EMAIL"], 151));


            // SLB and DEBT are always "N". The SLB activation string is never used here.
            AddParameter(objSel, "PSLB", "N");
            AddParameter(objSel, "PDEBT", "N");

            //net worth utility

            //One Lakh = 1 lac = 100000
            //Ten Lakh = 10 Lacs = 1 million = 1000000
            //Ten Million = 1 crore  = 10000000


            DPTYPE = null;
            // Income codes become numeric bounds plus the code itself in GROSS_INCOME. Example:
            // "03" gives 500000 to 1000000 with "03". An empty code passes empty values to all
            // three.
            DPTYPE = GetDatabaseValue(dr["ANNUAL_INCOME"], 11);
            if (string.IsNullOrEmpty(DPTYPE))
            {
                AddParameter(objSel, "PMIN_INCOME", DPTYPE);
                AddParameter(objSel, "PMAX_INCOME", DPTYPE);
                AddParameter(objSel, "PGROSS_INCOME", DPTYPE);
            }
            else if (DPTYPE == "01")
            { //0-1lac
                AddParameter(objSel, "PMIN_INCOME", 0);
                AddParameter(objSel, "PMAX_INCOME", 100000);
                AddParameter(objSel, "PGROSS_INCOME", "01");
            }
            else if (DPTYPE == "02")
            { //1-5lac
                AddParameter(objSel, "PMIN_INCOME", 100000);
                AddParameter(objSel, "PMAX_INCOME", 500000);
                AddParameter(objSel, "PGROSS_INCOME", "02");
            }
            else if (DPTYPE == "03")
            { //5-10lac
                AddParameter(objSel, "PMIN_INCOME", 500000);
                AddParameter(objSel, "PMAX_INCOME", 1000000);
                AddParameter(objSel, "PGROSS_INCOME", "03");
            }
            else if (DPTYPE == "04")
            { //10-25lac
                AddParameter(objSel, "PMIN_INCOME", 1000000);
                AddParameter(objSel, "PMAX_INCOME", 2500000);
                AddParameter(objSel, "PGROSS_INCOME", "04");
            }
            else if (DPTYPE == "05")
            { //25-100lac
                AddParameter(objSel, "PMIN_INCOME", 2500000);
                AddParameter(objSel, "PMAX_INCOME", 10000000);
                AddParameter(objSel, "PGROSS_INCOME", "05");
            }
            else
            { //ABOVE100lac
                AddParameter(objSel, "PMIN_INCOME", 10000000);
                AddParameter(objSel, "PMAX_INCOME", 999999999);
                AddParameter(objSel, "PGROSS_INCOME", "06");
            }

            // GROSS_INCOMEDATE is a fixed constructed date for every client, formatted with
            // GlobalVariable.DateFormat for the DD-MM-YYYY mask.
            AddParameter(objSel, "PGROSS_INCOMEDATE", GetDatabaseValue(new DateTime(2019, 3, 31), GlobalVariable.DateFormat));
            AddParameter(objSel, "PNET_WORTH", GetDatabaseValue(dr["NET_WORTH"]));
            AddParameter(objSel, "PNET_WORTHDATE", GetDatabaseValue(dr["NET_WORTH_ASON"], GlobalVariable.DateFormat));

            //Occupation details

            string OCCUCODE = "";
            // The occupation code is normalised through Convert.ToInt32, so leading zeros are
            // dropped, and null gives "".
            if (dr["OCCUPATION"] != System.DBNull.Value)
            {
                int qt = Convert.ToInt32(dr["OCCUPATION"]);
                OCCUCODE = qt.ToString();
            }
            AddParameter(objSel, "POCCUPATION_CD", OCCUCODE);

            string POL_EXP_PERSON = "";
            if (dr["POL_EXP_PERSON"] != System.DBNull.Value)
            {
                // The stored PEP value is one less than the KYC code. Example: 2 is stored as "1"
                // and 1 as "0". Null gives "".
                int qt = Convert.ToInt32(dr["POL_EXP_PERSON"]) - 1; 
                POL_EXP_PERSON = qt.ToString();
            }

            AddParameter(objSel, "PPEP_AFF", POL_EXP_PERSON);

            //Bank details
            AddParameter(objSel, "PBANKNAME1", GetDatabaseValue(dr["BANK_NAME1"], 51));

            // BANKADD11 takes Mid(BankAdd, 0, 70). When Mid(BankAdd, 70, 70) is empty, BANKADD12
            // is built from bank city and state joined by a space. Otherwise it takes that second
            // slice.
            string BankAdd = GetDatabaseValue(dr["BANK_ADDRESS1"]);
            AddParameter(objSel, "PBANKADD11", Mid(BankAdd, 0, 70));

            if (Mid(BankAdd, 70, 70) == "")
            {
                string BANKADD12 = dr["BANKCITY1"].ToString() + " " + dr["BANKSTATE1"].ToString();
                AddParameter(objSel, "PBANKADD12", BANKADD12);
            }
            else
            {
                AddParameter(objSel, "PBANKADD12", Mid(BankAdd, 70, 70));
            }

            AddParameter(objSel, "PBANKACNO1", GetDatabaseValue(dr["BANK_ACNO1"], 26).Trim());
            AddParameter(objSel, "PMICRNO", GetDatabaseValue(dr["BANK_MICR1"], 10));
            AddParameter(objSel, "PIFSCCODE", GetDatabaseValue(dr["BANK_IFSC1"], 12));

            AddParameter(objSel, "PCONTRACT", GetDatabaseValue(dr["ECN_FLAG"], 2));


            AddParameter(objSel, "PLOA_NAME", GetDatabaseValue(dr["LOA_NAME"], 101));
            AddParameter(objSel, "PLOA_MOBILE", GetDatabaseValue(dr["LOA_MOBILE"], 11));

            String TMODE = string.Empty;
            string CMODE = string.Empty;

            // The client is OnLine when any of the four trading-channel flags is "Y", and OffLine
            // otherwise. CLIENT_LOGIN_MODE is "NOW" only when TRD_NOW is "Y".
            if ((dr["TRD_ODIN"].ToString() == "Y") || (dr["TRD_IBT"].ToString() == "Y") ||
            (dr["TRD_MOBILE"].ToString() == "Y") || (dr["TRD_NOW"].ToString() == "Y"))
            {
                if (dr["TRD_NOW"].ToString() == "Y")
                {
                    CMODE = "NOW";
                }
                TMODE = "OnLine";
            }
            else
            {
                TMODE = "OffLine";
            }


            // These channel markers stay empty unless their KYC flag is "Y". They are handed to
            // updateUSERDEF after the segment rows are written.
            string IBT = string.Empty;
            string NOWL = string.Empty;
            string ODIN = string.Empty;
            string IMOB = string.Empty;
            string NOW = string.Empty;
            string CASH2 = string.Empty;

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
                IMOB = "Y";
            }

            if (dr["TRD_NOW"].ToString() == "Y")
            {
                NOW = "Y";
            }
            if (dr["TRD_MOBILE"].ToString() == "Y")
            {
                IMOB = "Y";
            }


            if (dr["TRD_NOW"].ToString() == "Y")
            {
                NOW = "Y";
            }

            if (dr["TRD_NOWOFFLINE"].ToString() == "Y")
            {
                NOWL = "Y";
            }

            // TRD_OFFLINE is stored under the CASH2 marker, not under the CASH segment flag.
            if (dr["TRD_OFFLINE"].ToString() == "Y")
            {
                CASH2 = "Y";
            }

            AddParameter(objSel, "PCLIENT_LOGIN_MODE", CMODE);
            AddParameter(objSel, "PTRADING_MODE", TMODE);
            AddParameter(objSel, "PLOA_PAN", GetDatabaseValue(dr["LOA_PAN"], 11));

            // ACTIVEFLAG is bound exactly as the activation loop built it.
            AddParameter(objSel, "PACTIVEFLAG", ACTIVEFLAG);


            // CSTATE goes through Convert.ToInt32, so a null or non-numeric state code throws
            // before the insert runs.
            AddParameter(objSel, "PUCCSTATECODE", Convert.ToInt32(dr["CSTATE"]).ToString());
            // The UCC city/state value is looked up from the permanent city and state, while
            // PSTATE above holds the correspondence state.
            AddParameter(objSel, "PUCCCITYSTATE", GetUCCStateCode(GetDatabaseValue(dr["PCITY"], 21),
                GetDatabaseValue(dr["PSTATE"], 36, StaticDataType.State).ToUpper()));
            // GetStampAndGSTStateCode is fed the value already bound to PSTATE, so PSTATE must be
            // added before this line. The result must contain a "~": part 0 goes to STATECODE and
            // part 1 to GSTSTATECODE, and a result without "~" throws.
            DPTYPE = GetStampAndGSTStateCode(((IDataParameter)objSel.Parameters["PSTATE"]).Value.ToString());
            AddParameter(objSel, "PSTATECODE", DPTYPE.Split('~')[0]);
            AddParameter(objSel, "PGSTSTATECODE", DPTYPE.Split('~')[1]);

            //START CLIENT_CATEGORY 
            DPTYPE = GetStaticCodeDesc(GetDatabaseValue(dr["CATEGORY"]), string.Empty, StaticDataType.ClientCategoty);
            // The client category description from GetStaticCodeDesc fills UCICATG.
            AddParameter(objSel, "PUCICATG", DPTYPE);
            //END CLIENT_CATEGORY


            AddParameter(objSel, "PBROKUPTODEC", dtAccountFix.Rows[0]["FOBROKUPTODEC"].ToString());

            AddParameter(objSel, "PBROKUPTODEC_CAP", dtAccountFix.Rows[0]["CAPBROKUPTODEC"].ToString());

            AddParameter(objSel, "PINTRODRMCODE", GetDatabaseValue(dr["INTRO_CODE"], 20));

            // The PARTYMST row must exist before this point. Every later UPDATE on PARTYMST and
            // every helper call keyed by ClientCode depends on it.
            ExecuteNonQuery(objSel);

            objSel = null;
            objSel = CreateCommand();
            // Lists authorised signatories with their status description (code type 27) and the
            // company's state description (code type 11). A signatory whose status or state code
            // has no description row is left out by the inner joins.
            PARTYMST = "SELECT C.DES TYPE , B.NAME,B.PAN,A.DOI,A.PLACE_OF_INCORP,A.CIN ,B.ADDRESS,B.DIN,B.AADHAR, D.DES STATE "; 
            PARTYMST += " FROM  KYC_MASTER A, KYC_AUTH_SIGNATORY B,KYC_CODES C,KYC_CODES D WHERE A.REG_NO=B.REG_NO AND C.TYPE='27'";
            PARTYMST += " AND C.CODE=B.STATUS AND A.REG_NO=:PREG_NO AND A.CSTATE=D.CODE AND D.TYPE='11'";

            objSel.CommandText = PARTYMST;
            AddParameter(objSel, "PREG_NO", RegNo);
            dt_temp = null;
            dt_temp = GetDataTable(objSel);

            // The first signatory row fills the main ROC fields and the incorporation date from
            // DOI. The second fills the second contact plus the total signatory count. Rows after
            // the second are ignored. The query has no ORDER BY, so which signatory counts as
            // first depends on the order the database returns.
            if (dt_temp.Rows.Count != 0)
            {
                int V = 0;
                foreach (DataRow d1 in dt_temp.Rows)
                {
                    if (V == 0)
                    {
                        PARTYMST = null;
                        objSel = null;
                        objSel = CreateCommand();
                        PARTYMST = " UPDATE  PARTYMST SET ROC_REGNO=:PROC_REGNO,ROC_AUTH=:PROC_AUTH,ROC_PLACE=:PROC_PLACE," +
                            "INCORPDATE=TO_DATE(:PINCORPDATE ,'DD-MM-YYYY'),ROC_CONTPERSON=:PROC_CONTPERSON,ROC_CONTDESG=:PROC_CONTDESG,ROC_CONTADD=:PROC_CONTADD,  " +
                            "DIN1=:PDIN1,ROC_AADHARNO1=:PROC_AADHARNO1,ROC_DR_NAME=:PROC_DR_NAME,ROC_DR_ADD=:PROC_DR_ADD, ROC_DR_ITAXNO=:PROC_DR_ITAXNO " +
                            "WHERE PAR_CODE=:PPAR_CODE ";

                        objSel.CommandText = PARTYMST;
                        AddParameter(objSel, "PPAR_CODE", ClientCode.Trim());
                        AddParameter(objSel, "PROC_REGNO", d1["CIN"].ToString());
                        AddParameter(objSel, "PROC_AUTH", d1["STATE"].ToString());
                        AddParameter(objSel, "PROC_PLACE", d1["PLACE_OF_INCORP"].ToString());
                        AddParameter(objSel, "PINCORPDATE", GetDatabaseValue(dr["DOI"], GlobalVariable.DateFormat));
                        AddParameter(objSel, "PROC_CONTPERSON", d1["NAME"].ToString());
                        AddParameter(objSel, "PROC_CONTDESG", d1["TYPE"].ToString());
                        AddParameter(objSel, "PROC_CONTADD", d1["ADDRESS"].ToString());
                        AddParameter(objSel, "PDIN1", d1["DIN"].ToString());
                        AddParameter(objSel, "PROC_AADHARNO1", d1["AADHAR"].ToString());
                        AddParameter(objSel, "PROC_DR_NAME", d1["NAME"].ToString());
                        AddParameter(objSel, "PROC_DR_ADD", d1["ADDRESS"].ToString());
                        AddParameter(objSel, "PROC_DR_ITAXNO", d1["PAN"].ToString());
                        ExecuteNonQuery(objSel);
                    }

                    if (V == 1)
                    {
                        PARTYMST = null;
                        objSel = null;
                        objSel = CreateCommand();
                        PARTYMST = " UPDATE  PARTYMST SET ROC_CONTPERSON2=:PROC_CONTPERSON2,ROC_CONTDESG2=:PROC_CONTDESG2," +
                            "NO_DR=:PNO_DR,DIN2=:PDIN2,ROC_AADHARNO2=:PROC_AADHARNO2 WHERE PAR_CODE=:PPAR_CODE ";

                        objSel.CommandText = PARTYMST;
                        IDbCommand objSel9 = null;
                        objSel9 = CreateCommand();
                        // NO_DR counts every KYC_AUTH_SIGNATORY row for the registration,
                        // including any that the joined query above left out.
                        objSel9.CommandText = "select count(*)total from KYC_AUTH_SIGNATORY where REG_NO=:PREG_NO";
                        AddParameter(objSel9, "PREG_NO", RegNo);
                        DataTable Dtotcnt = GetDataTable(objSel9);

                        AddParameter(objSel, "PPAR_CODE", ClientCode.Trim());
                        AddParameter(objSel, "PROC_CONTPERSON2", d1["NAME"].ToString());
                        AddParameter(objSel, "PROC_CONTDESG2", d1["TYPE"].ToString());
                        AddParameter(objSel, "PNO_DR", Dtotcnt.Rows[0]["total"].ToString());
                        AddParameter(objSel, "PDIN2", d1["DIN"].ToString());
                        AddParameter(objSel, "PROC_AADHARNO2", d1["AADHAR"].ToString());
                        ExecuteNonQuery(objSel);
                    }
                    V = V + 1;
                }
            }

            //PARTY_SEGMENT INSERT
            objSel = null;
            objSel = CreateCommand();
            // Segment rows are written only when the client has none yet, so an existing partial
            // set is never extended.
            PARTYMST = "SELECT * FROM PARTY_SEGMENT WHERE PARTY_CD = :PCODE";

            objSel.CommandText = PARTYMST;
            AddParameter(objSel, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13).Trim());
            dt_temp = GetDataTable(objSel);

            if (dt_temp.Rows.Count == 0)
            {
                PARTYMST = null;
                objSel = null;
                objSel = CreateCommand();
                // DECODE turns each segment/exchange pair into an exchange label, and a pair
                // outside its list gives null. Segments 04 and 05 are excluded. Unlike the
                // activation query, EXCH_STATUS is not filtered, so it is copied into UCC_FLAG as
                // is.
                PARTYMST = "SELECT DECODE(SEGMENT||EXCH,'0101','NSE','0102','BSE','0103','MCX','0104','NSEM','0105','BSEM','0201','NFO','0202','BFO','0203','MFO','0204','NCOM','0205','BCOM','0301','NSE-SX','0302','BSE-SX','0303','MCX-SX','0304','USE-SX') " +
                    "EXCH ,EXCH_STATUS FROM KYC_CLIENT_SEGMENTS WHERE   SEGMENT NOT IN ('04' ,'05' ) AND REG_NO=:PREG_NO";

                objSel.CommandText = PARTYMST;
                AddParameter(objSel, "PREG_NO", RegNo);
                dt_temp = null;
                dt_temp = GetDataTable(objSel);

                // A new command is created for each row, so parameters from one insert never carry
                // over to the next.
                foreach (DataRow d1 in dt_temp.Rows)
                {
                    PARTYMST = null;
                    objSel = null;
                    objSel = CreateCommand();
                    PARTYMST = " INSERT INTO PARTY_SEGMENT (PARTY_CD,EXCH,UCC_FLAG) VALUES (:PPARTY_CD,:PEXCH,:PUCC_FLAG)";

                    objSel.CommandText = PARTYMST;
                    AddParameter(objSel, "PPARTY_CD", GetDatabaseValue(dr["CLIENT_CODE"], 13));
                    AddParameter(objSel, "PEXCH", GetDatabaseValue(d1["EXCH"], 13));
                    AddParameter(objSel, "PUCC_FLAG", GetDatabaseValue(d1["EXCH_STATUS"], 13));
                    ExecuteNonQuery(objSel);
                }
            }


            string SQUERE_YN = "";
            // RUNNING_AC "Y" maps to Monthly and anything else to Quarterly. The value is passed
            // to updateUSERDEF.
            if (dr["RUNNING_AC"].ToString() == "Y")
            {
                SQUERE_YN = "Monthly";
            }
            else
            {
                SQUERE_YN = "Quarterly";
            }

            //INFORMATION
            string AADHARVERIFICATION = "";
            objSel = null;
            dt_temp = null;
            objSel = CreateCommand();
            // Any consent row for the registration sets the Aadhaar verification marker to "Y",
            // otherwise it stays empty.
            objSel.CommandText = "SELECT REG_NO "
                                + " FROM KYC_AADHAR_CONSENT WHERE REG_NO=:PREG_NO";
            AddParameter(objSel, "PREG_NO", RegNo);
            dt_temp = GetDataTable(objSel);
            if (dt_temp.Rows.Count != 0)
            {
                AADHARVERIFICATION = "Y";
            }

            // updateUSERDEF receives ClientCode, the channel markers, the settlement period and
            // the Aadhaar marker in this fixed order.
            updateUSERDEF(ClientCode, IBT, NOWL, NOW, ODIN, IMOB, CASH2, SQUERE_YN, AADHARVERIFICATION);


            //PERSONAL DETAIL INSERT
            objSel = CreateCommand();
            PARTYMST = "SELECT * FROM PERSONAL_DETAIL WHERE CODE = :PCODE";

            objSel.CommandText = PARTYMST;
            AddParameter(objSel, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
            dt_temp = GetDataTable(objSel);

            // PERSONAL_DETAIL is inserted when no row exists for the code and updated in place
            // otherwise. Both statements use the same parameter names, so the binding code below
            // serves either.
            if (dt_temp.Rows.Count <= 0)
            {
                //INSERT
                PARTYMST = "INSERT INTO PERSONAL_DETAIL (CODE,AADHARNO,NSEDATE,BSEDATE,FODATE,BSEFODATE,MCXDATE,NCDEXDATE,ICEXDATE,NSESXDATE,MCXSXDATE,BSESXDATE,MCXEQDATE,MUTDATE,BSE_MUTDATE,NCOM_DATE,BCOM_DATE ";
                PARTYMST = PARTYMST + ")";
                PARTYMST = PARTYMST + " VALUES (:PCODE,:PAADHARNO,TO_DATE(:PNSEDATE,'DD-MM-YYYY'),TO_DATE(:PBSEDATE,'DD-MM-YYYY'),TO_DATE(:PFODATE,'DD-MM-YYYY'),TO_DATE(:PBSEFODATE,'DD-MM-YYYY'),TO_DATE(:PMCXDATE,'DD-MM-YYYY'),TO_DATE(:PNCDEXDATE,'DD-MM-YYYY'),TO_DATE(:PICEXDATE,'DD-MM-YYYY'),TO_DATE(:PNSESXDATE,'DD-MM-YYYY'),TO_DATE(:PMCXSXDATE,'DD-MM-YYYY'),TO_DATE(:PBSESXDATE,'DD-MM-YYYY'),TO_DATE(:PMCXEQDATE,'DD-MM-YYYY'),TO_DATE(:PMUTDATE,'DD-MM-YYYY'),TO_DATE(:PBSE_MUTDATE,'DD-MM-YYYY'),TO_DATE(:PNCOM_DATE,'DD-MM-YYYY'),TO_DATE(:PBCOM_DATE,'DD-MM-YYYY')";
                PARTYMST = PARTYMST + ")";
            }
            else
            {
                // update
                PARTYMST = "UPDATE PERSONAL_DETAIL SET AADHARNO = :PAADHARNO," +
                    " NSEDATE = TO_DATE(:PNSEDATE,'DD-MM-YYYY')," +
                    "BSEDATE = TO_DATE(:PBSEDATE,'DD-MM-YYYY'), FODATE = TO_DATE(:PFODATE,'DD-MM-YYYY')," +
                    "BSEFODATE = TO_DATE(:PBSEFODATE,'DD-MM-YYYY')," +
                    " MCXDATE = TO_DATE(:PMCXDATE,'DD-MM-YYYY')," +
                    "NCDEXDATE = TO_DATE(:PNCDEXDATE,'DD-MM-YYYY')," +
                    " ICEXDATE = TO_DATE(:PICEXDATE,'DD-MM-YYYY')," +
                    "NSESXDATE = TO_DATE(:PNSESXDATE,'DD-MM-YYYY')," +
                    "MCXSXDATE = TO_DATE(:PMCXSXDATE,'DD-MM-YYYY')," +
                    "BSESXDATE = TO_DATE(:PBSESXDATE,'DD-MM-YYYY')," +
                    " MCXEQDATE = TO_DATE(:PMCXEQDATE,'DD-MM-YYYY')," +
                    "MUTDATE = TO_DATE(:PMUTDATE,'DD-MM-YYYY')," +
                    " BSE_MUTDATE=TO_DATE(:PBSE_MUTDATE,'DD-MM-YYYY'), " +
                    "NCOM_DATE = TO_DATE(:PNCOM_DATE,'DD-MM-YYYY')," +
                    "BCOM_DATE = TO_DATE(:PBCOM_DATE,'DD-MM-YYYY') " +
                    "WHERE CODE = :PCODE ";
            }

            objSel.CommandText = PARTYMST;
            AddParameter(objSel, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
            AddParameter(objSel, "PAADHARNO", GetDatabaseValue(dr["AADHAR"], 13));

            // The activation dates come from the same segment rows used for ACTIVEFLAG. Because
            // that query is an outer join over the code list, each listed code appears once with
            // its ACTIVE_DATE, null when the segment is absent.
            foreach (DataRow obj in temp.Rows)
            {
                //NSE-CM
                if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0101")
                {
                    AddParameter(objSel, "PNSEDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //BSE-CM
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0102")
                {
                    AddParameter(objSel, "PBSEDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }


                //NSE-FO
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0201")
                {
                    AddParameter(objSel, "PFODATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //BSE-FO
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0202")
                {
                    AddParameter(objSel, "PBSEFODATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //NSE-CURR
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0401")
                {
                    AddParameter(objSel, "PMCXDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //NCDEX
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0402")
                {
                    AddParameter(objSel, "PNCDEXDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //NSE-SX--CURRENCY
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0301")
                {
                    AddParameter(objSel, "PNSESXDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //MCX-SX CURRENCY
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0303")
                {
                    AddParameter(objSel, "PMCXSXDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //BSE CURRENCY
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0302")
                {
                    AddParameter(objSel, "PBSESXDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }


                //MCDX
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0103")
                {
                    AddParameter(objSel, "PMCXEQDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //NSE-MUTUAL FUND
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0104")
                {
                    AddParameter(objSel, "PMUTDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //BSE MUTUAL FUND
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0105")
                {
                    AddParameter(objSel, "PBSE_MUTDATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //BSE-COMMODITY 
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0205")
                {
                    AddParameter(objSel, "PBCOM_DATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }

                //NSE-COMMODITY  
                else if (obj["SEG_CODE"].ToString() + obj["EXCH_CODE"].ToString() == "0204")
                {
                    AddParameter(objSel, "PNCOM_DATE", GetDatabaseValue(obj["ACTIVE_DATE"], GlobalVariable.DateFormat));
                }
            }

            // ICEXDATE has no source code in the segment loop and is always bound as an empty
            // string.
            AddParameter(objSel, "PICEXDATE", string.Empty);
            ExecuteNonQuery(objSel);

            //NOMINEE

            if (dtNom.Rows.Count > 0)
            {
                string mCOMD = string.Empty;

                IDbCommand Insert = CreateCommand();

                
                // Only the first nominee row found by PAN is inserted. The guardian fields come
                // from the same row.
                mCOMD = "INSERT INTO NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
                mCOMD += "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
                mCOMD += "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
                mCOMD += "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,:PNOM_DOB,:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
                mCOMD += ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
                mCOMD += ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";

                Insert.CommandText = mCOMD;
                string NOM_FNAME = "";
                string NOM_MNAME = "";
                string NOM_LNAME = "";
                // The nominee and guardian names are split into first word, second word, then the
                // remaining words in their order as the last name.
                string NAMEAS = dtNom.Rows[0]["NOM_NAME"].ToString().Trim();
                // Unlike the client name, later words keep their order and are trimmed. Example:
                // "A B C D" gives "A", "B", "C D". With two words the second moves to the last
                // name.
                string[] InNAME2 = NAMEAS.Split(' ');
                int nomWordNo = 0;
                foreach (string ch in InNAME2)
                {
                    nomWordNo = nomWordNo + 1;
                    if (nomWordNo == 1)
                    {
                        NOM_FNAME = ch;
                    }
                    if (nomWordNo == 2)
                    {
                        NOM_MNAME = ch;
                    }
                    if (nomWordNo > 2)
                    {
                        NOM_LNAME = (NOM_LNAME + " " + ch).Trim();
                    }
                }
                if (NOM_LNAME == "")
                {
                    NOM_LNAME = NOM_MNAME;
                    NOM_MNAME = "";
                }

                string NOM_GUR_FNAME = "";
                string NOM_GUR_MNAME = "";
                string NOM_GUR_LNAME = "";
                NAMEAS = dtNom.Rows[0]["GRDN_NAME"].ToString().Trim();
                string[] InNAME3 = NAMEAS.Split(' ');
                int grdnWordNo = 0;
                foreach (string ch in InNAME3)
                {
                    grdnWordNo = grdnWordNo + 1;
                    if (grdnWordNo == 1)
                    {
                        NOM_GUR_FNAME = ch;
                    }
                    if (grdnWordNo == 2)
                    {
                        NOM_GUR_MNAME = ch;
                    }
                    if (grdnWordNo > 2)
                    {
                        NOM_GUR_LNAME = (NOM_GUR_LNAME + " " + ch).Trim();
                    }
                }
                if (NOM_GUR_LNAME == "")
                {
                    NOM_GUR_LNAME = NOM_GUR_MNAME;
                    NOM_GUR_MNAME = "";
                }

                string ADD = "";
                string ADD2 = "";
                string ADD3 = "";
                string CITYS = "";
                string STATED = "";
                NAMEAS = dtNom.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                // The nominee address is split on commas. Only the first three parts are used, and
                // any further parts are dropped. NOM_CITY and NOM_STATE come from their own
                // columns instead.
                string[] InADD = NAMEAS.Split(',');
                int nomAddrPartNo = 0;
                foreach (string ch in InADD)
                {
                    nomAddrPartNo = nomAddrPartNo + 1;
                    if (nomAddrPartNo == 1)
                    {
                        ADD = ch;
                    }
                    if (nomAddrPartNo == 2)
                    {
                        ADD2 = ch;
                    }
                    if (nomAddrPartNo == 3)
                    {
                        ADD3 = ch;
                    }
                }

                AddParameter(Insert, "PCODE", GetDatabaseValue(dr["CLIENT_CODE"], 13));
                AddParameter(Insert, "PNOM_FNAME", NOM_FNAME);
                AddParameter(Insert, "PNOM_MNAME", NOM_MNAME);
                AddParameter(Insert, "PNOM_LNAME", NOM_LNAME);
                AddParameter(Insert, "PNOM_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["NOM_RELATIONS"], 21));
                AddParameter(Insert, "PNOM_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PAN"], 21));

                DPTYPE = null;
                // The nominee date of birth is passed through GetDatabaseValue without
                // GlobalVariable.DateFormat, and null or empty becomes an empty string.
                DPTYPE = GetDatabaseValue(dtNom.Rows[0]["NOM_DOB"]);
                if (string.IsNullOrEmpty(DPTYPE))
                {
                    DPTYPE = string.Empty;
                }
                AddParameter(Insert, "PNOM_DOB", DPTYPE);
                AddParameter(Insert, "PNOM_ADD1", ADD);
                AddParameter(Insert, "PNOM_ADD2", ADD2);
                AddParameter(Insert, "PNOM_ADD3", ADD3);
                AddParameter(Insert, "PNOM_CITY", GetDatabaseValue(dtNom.Rows[0]["NOM_CITY"], 21));
                AddParameter(Insert, "PNOM_STATE", GetDatabaseValue(dtNom.Rows[0]["NOM_STATE"], 21));
                AddParameter(Insert, "PNOM_COUNTRY", "India");
                AddParameter(Insert, "PNOM_PINCODE", GetDatabaseValue(dtNom.Rows[0]["NOM_PIN"], 21));
                AddParameter(Insert, "PNOM_PHNOS", GetDatabaseValue(dtNom.Rows[0]["NOM_MOBILE"], 21));
                AddParameter(Insert, "PNOM_GUR_FNAME", NOM_GUR_FNAME);
                AddParameter(Insert, "PNOM_GUR_MNAME", NOM_GUR_MNAME);
                AddParameter(Insert, "PNOM_GUR_LNAME", NOM_GUR_LNAME);
                AddParameter(Insert, "PNOM_GUR_FHNAME", "");
                AddParameter(Insert, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dtNom.Rows[0]["GRDN_RELATION"], 21));
                AddParameter(Insert, "PNOM_GUR_PANNO", GetDatabaseValue(dtNom.Rows[0]["NOM_PANGRD"], 21));

                string GADD = "";
                string GADD2 = "";
                string GADD3 = "";
                string GCITYS = "";
                string GSTATED = "";
                NAMEAS = dtNom.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                // The guardian address is split on commas into three address lines, then city and
                // state from the fourth and fifth parts. Example: "L1,L2,L3,Town,State" fills all
                // five. Parts after the fifth are dropped.
                string[] InGADD = NAMEAS.Split(',');
                int grdnAddrPartNo = 0;
                foreach (string ch in InGADD)
                {
                    grdnAddrPartNo = grdnAddrPartNo + 1;
                    if (grdnAddrPartNo == 1)
                    {
                        GADD = ch;
                    }
                    if (grdnAddrPartNo == 2)
                    {
                        GADD2 = ch;
                    }
                    if (grdnAddrPartNo == 3)
                    {
                        GADD3 = ch;
                    }
                    if (grdnAddrPartNo == 4)
                    {
                        GCITYS = ch;
                    }
                    if (grdnAddrPartNo == 5)
                    {
                        GSTATED = ch;
                    }
                }
                AddParameter(Insert, "PNOM_GUR_ADD1", GADD);
                AddParameter(Insert, "PNOM_GUR_ADD2", GADD2);
                AddParameter(Insert, "PNOM_GUR_ADD3", GADD3);
                AddParameter(Insert, "PNOM_GUR_CITY", GCITYS);
                AddParameter(Insert, "PNOM_GUR_STATE", GSTATED);
                AddParameter(Insert, "PNOM_GUR_COUNTRY", "India");
                AddParameter(Insert, "PNOM_GUR_PINCODE", GetDatabaseValue(dtNom.Rows[0]["GRDN_PIN"], 21));
                AddParameter(Insert, "PNOM_GUR_PHNOS", GetDatabaseValue(dtNom.Rows[0]["GRDN_MOBILE"], 21));

                ExecuteNonQuery(Insert);
            }




            // Bank, client-detail, tax and ACCOUNTFIX-derived fields are written only on the
            // new-transfer path.
            if (TransferNew == true)
            {
                //BANK_DETAIL INSERT
                DPTYPE = null;
                PARTYMST = null;

                IDbCommand objSel1 = CreateCommand();

                // Each of the two KYC bank accounts gets its own BANKDETAILS row only when its
                // account number is not null. SLNO is 1 or 2 to match.
                if (dr["BANK_ACNO1"] != System.DBNull.Value)
                {
                    PARTYMST = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)" +
                      "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";

                    objSel1.CommandText = PARTYMST;
                    AddParameter(objSel1, "PCLIENTCODE", ClientCode);
                    AddParameter(objSel1, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO1"], 51));
                    AddParameter(objSel1, "PBANKNAME", GetDatabaseValue(dr["BANK_NAME1"], 51));
                    DPTYPE = GetDatabaseValue(dr["BANK_ADDRESS1"]);
                    // The bank address is spread over three columns from Mid slices at offsets 0,
                    // 20 and 40 with 20 as the other argument, so text past those three slices is
                    // not stored.
                    AddParameter(objSel1, "PBANKADD1", Mid(DPTYPE, 0, 20));
                    AddParameter(objSel1, "PBANKADD2", Mid(DPTYPE, 20, 20));
                    AddParameter(objSel1, "PBANKADD3", Mid(DPTYPE, 40, 20));
                    AddParameter(objSel1, "PSLNO", "1");

                    // For the first account, type "03" is stored as "Others" and any other type
                    // goes through getcodeName with code group 19. The second account always uses
                    // getcodeName.
                    if (dr["BANK_ACTYPE1"].ToString() != "03")
                    {
                        AddParameter(objSel1, "PAC_TYPE", getcodeName("19", dr["BANK_ACTYPE1"].ToString()));
                    }
                    else
                    {
                        AddParameter(objSel1, "PAC_TYPE", "Others");
                    }

                    AddParameter(objSel1, "PMICRNO", GetDatabaseValue(dr["BANK_MICR1"], 51));
                    AddParameter(objSel1, "PPROOF", "Y");
                    AddParameter(objSel1, "PIFCCODE", GetDatabaseValue(dr["BANK_IFSC1"], 51));
                    ExecuteNonQuery(objSel1);
                }

                if (dr["BANK_ACNO2"] != System.DBNull.Value)
                {
                    PARTYMST = "INSERT INTO BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,PROOF,IFCCODE)" +
                    "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PPROOF,:PIFCCODE)";

                    objSel1 = CreateCommand();
                    objSel1.CommandText = PARTYMST;
                    AddParameter(objSel1, "PCLIENTCODE", ClientCode);
                    AddParameter(objSel1, "PBANKACNO", GetDatabaseValue(dr["BANK_ACNO2"], 51).Trim());
                    AddParameter(objSel1, "PBANKNAME", GetDatabaseValue(dr["BANK_NAME2"], 51));
                    DPTYPE = GetDatabaseValue(dr["BANK_ADDRESS2"]);
                    AddParameter(objSel1, "PBANKADD1", Mid(DPTYPE, 0, 20));
                    AddParameter(objSel1, "PBANKADD2", Mid(DPTYPE, 20, 20));
                    AddParameter(objSel1, "PBANKADD3", Mid(DPTYPE, 40, 20));
                    AddParameter(objSel1, "PSLNO", "2");

                    AddParameter(objSel1, "PAC_TYPE", getcodeName("19", dr["BANK_ACTYPE2"].ToString()));
                    AddParameter(objSel1, "PMICRNO", GetDatabaseValue(dr["BANK_MICR2"], 51));
                    AddParameter(objSel1, "PPROOF", "Y");
                    AddParameter(objSel1, "PIFCCODE", GetDatabaseValue(dr["BANK_IFSC2"], 51));
                    ExecuteNonQuery(objSel1);
                }

                //CLIENTDETAIL INSERT


                DataTable dtC = null;
                IDbCommand objSelC = CreateCommand();

                objSelC = CreateCommand();

                // Joins KYC_MASTER with KYC_REG to get the RM and introducer codes and shares, the
                // entering machine and the user for CLIENTDETAIL.
                PARTYMST = "  SELECT A.CLIENT_CODE,A.CLIENTNAME,A.SEGMENT_TYPE, A.ENTRYDATETIME,B.RM_BACODE,B.RM_BACODE_PER,B.INTRO_CODE,B.INTRO_CODE_PER,A.MACHINEIP,A.ADD_USERID ," +
                "A.ENTRYDATETIME SDATE,'01MARCH2099' EDATE " +
                " FROM KYC_MASTER A , KYC_REG B " +
                " WHERE A.REG_NO=B.REG_NO AND A.REG_NO=:PREG_NO ";

                objSelC.CommandText = PARTYMST;
                AddParameter(objSelC, "PREG_NO", RegNo);
                dtC = GetDataTable(objSelC);

                

                if (dtC.Rows.Count != 0)
                {
                    // dr now points at this joined row, not the original KYC row. Any later read
                    // of dr must use a column selected here, such as CLIENT_CODE. If the query
                    // returns nothing, dr keeps the original row.
                    dr = dtC.Rows[0];

                    PARTYMST = null;
                    IDbCommand objSelG = CreateCommand();
                    // DISTINCT collapses segments 01 and 02 to one "EQ" row and 03 to "CURR". So
                    // at most one CLIENTDETAIL row per label is considered, and only for
                    // SEGMENT_TYPE '01'.
                    PARTYMST = "SELECT DISTINCT DECODE(B.SEGMENT,'01','EQ','02','EQ','03','CURR') SEGMENT " +
                    " FROM KYC_MASTER A, KYC_CLIENT_SEGMENTS B  WHERE A.REG_NO=B.REG_NO AND B.EXCH_STATUS='Y'  AND " +
                    "B.SEGMENT||B.EXCH NOT IN ('0401','0402','0403','0404','0405','0501','0502') " +
                    "AND A.SEGMENT_TYPE='01' AND CLIENT_CODE=:PCLIENTCODE";

                    objSelG.CommandText = PARTYMST;
                    AddParameter(objSelG, "PCLIENTCODE", GetDatabaseValue(dr["CLIENT_CODE"],20));
                    DataTable dt03 = GetDataTable(objSelG);

                    if (dt03.Rows.Count != 0)
                    {
                        foreach (DataRow obj in dt03.Rows)
                        {
                            

                            PARTYMST = null;
                            IDbCommand obj02 = CreateCommand();
                            PARTYMST = "SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE=:PCLIENTCODE" +
                            " AND EXCHANGE=:PEXCHANGE";

                            obj02.CommandText = PARTYMST;
                            AddParameter(obj02, "PEXCHANGE",obj["SEGMENT"].ToString());
                            AddParameter(obj02, "PCLIENTCODE", GetDatabaseValue(dr["CLIENT_CODE"], 20));
                            DataTable dt05 = GetDataTable(obj02);

                            // CLIENTDETAIL gets a row only for exchange labels not already present
                            // for the client. The control number comes from SYSDBSEQUENCE.
                            if (dt05.Rows.Count == 0)
                            {
                                PARTYMST = null;
                                objSelC = null;
                                objSelC = CreateCommand();
                                PARTYMST = "INSERT INTO  CLIENTDETAIL ( CONTROLNO,TRCODE,CLIENTCODE,CLIENTNAME,EXCHANGE,ACTDATE,RMCODE,RMSHARE,INTRODCODE,INTRODSHARE,IPADDRESS,CUSER,ISTRANSFER " +
                                ",STARTDATE,ENDDATE)\r\n ";
                                PARTYMST = PARTYMST + "VALUES ( SYSDBSEQUENCE.NEXTVAL,:PTRCODE,:PCLIENTCODE,:PCLIENTNAME,:PEXCHANGE,TO_DATE(:PACTDATE,'DD-MM-YYYY')," +
                                ":PRMCODE,:PRMSHARE,:PINTRODCODE,:PINTRODSHARE,:PIPADDRESS,:PCUSER,:PISTRANSFER " +
                                ",TO_DATE(:PSTARTDATE,'DD-MM-YYYY'),TO_DATE(:PENDDATE,'DD-MM-YYYY'))\r\n ";

                                objSelC.CommandText = PARTYMST;
                                AddParameter(objSelC, "PTRCODE", GetDatabaseValue(dr["CLIENT_CODE"], 20));
                                AddParameter(objSelC, "PCLIENTCODE", GetDatabaseValue(dr["CLIENT_CODE"],20));
                                AddParameter(objSelC, "PCLIENTNAME", GetDatabaseValue(dr["CLIENTNAME"],100));
                                AddParameter(objSelC, "PEXCHANGE", obj["SEGMENT"].ToString());
                                AddParameter(objSelC, "PRMCODE", GetDatabaseValue(dr["RM_BACODE"], 20));
                                AddParameter(objSelC, "PRMSHARE", GetDatabaseValue(dr["RM_BACODE_PER"], 20));
                                AddParameter(objSelC, "PINTRODCODE", GetDatabaseValue(dr["INTRO_CODE"], 20));
                                AddParameter(objSelC, "PINTRODSHARE", GetDatabaseValue(dr["INTRO_CODE_PER"], 20));
                                AddParameter(objSelC, "PIPADDRESS", GetDatabaseValue(dr["MACHINEIP"], 100));
                                AddParameter(objSelC, "PCUSER", GetDatabaseValue(dr["ADD_USERID"],100));
                                AddParameter(objSelC, "PISTRANSFER", "Y");
                                AddParameter(objSelC, "PSTARTDATE", GetDatabaseValue(dr["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                AddParameter(objSelC, "PACTDATE", GetDatabaseValue(dr["ENTRYDATETIME"], GlobalVariable.DateFormat));
                                // STARTDATE and ACTDATE both use the KYC entry time, while ENDDATE
                                // is a fixed far-future constructed date.
                                AddParameter(objSelC, "PENDDATE", GetDatabaseValue(new DateTime(2999, 12, 31), GlobalVariable.DateFormat));
                                ExecuteNonQuery(objSelC);
                            }
                        }
                    }
                }

                // STAXFILE INSERT
                objSel = CreateCommand();
                // Inserts three STAXFILE rows, stations N, B and M, for each ACCOUNTFIX row,
                // copying tax settings from that table. The :PCODE placeholder appears three times
                // but is added once.
                PARTYMST = "insert into STAXFILE(clientcd,station,brokerage,stax,nsetax,RSTAX_NSETAX,stax_stamp) " +
                " select :PCODE,'N','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix  UNION ALL " +
                " select :PCODE,'B','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix  UNION ALL " +
                " select :PCODE,'M','C', 'Y',capturntax,RSTAX_CAPNSETAX,STAX_CAPSTAMP from accountfix  ";

                objSel.CommandText = PARTYMST;
                AddParameter(objSel, "PCODE", ClientCode);
                ExecuteNonQuery(objSel);

                // PARTYMST FIXES 28.01.2019

                IDbCommand obj15 = null;
                DataTable dt13 = null;
                obj15 = null;
                dt13 = null;

                obj15 = CreateCommand();
                obj15 = CreateCommand();
                PARTYMST = "select * from ACCOUNTFIX ";

                obj15.CommandText = PARTYMST;
                dt13 = GetDataTable(obj15);

                // Copies firm-wide settings from the first ACCOUNTFIX row into this client's
                // PARTYMST row, mixed with fixed flags such as FOBROKFLAG "C" and SETTLE_AC
                // "DAILY".
                if (dt13.Rows.Count != 0)
                {
                    DataRow accountFix = dt13.Rows[0];

                    PARTYMST = null;
                    PARTYMST = "UPDATE PARTYMST SET  BROKUPTODEC=:PBROKUPTODEC,STAMPDUTYAPPLIED=:PSTAMPDUTYAPPLIED,FOMARGINAPPLIED=:PFOMARGINAPPLIED, demapplied=:Pdemapplied, \r\n ";
                    PARTYMST = PARTYMST + "CAPBROKUPTODEC=:PCAPBROKUPTODEC,StampApply=:PStampApply, AUTO_SQUAREOFF=:PAUTO_SQUAREOFF, stkvar=:Pstkvar, FOBROKFLAG=:PFOBROKFLAG, FOCONTGEN=:PFOCONTGEN, \r\n ";
                    PARTYMST = PARTYMST + "FOSTAX=:PFOSTAX,  STAX_FONSETAX=:PSTAX_FONSETAX, RSTAX_FOSTAMP=:PRSTAX_FOSTAMP, FONSETAX=:PFONSETAX,  FOSTT=:PFOSTT, STTCALCULATIONYN=:PSTTCALCULATIONYN, \r\n ";
                    PARTYMST = PARTYMST + "FO_TAX1=:PFO_TAX1, FO_TAX2=:PFO_TAX2, CAP_TAX1=:PCAP_TAX1,  CAP_TAX2=:PCAP_TAX2, CAP_TAX3=:PCAP_TAX3, FOTAX2APPL=:PFOTAX2APPL,  FOTAX1APPL=:PFOTAX1APPL, \r\n ";
                    PARTYMST = PARTYMST + "capmindelvbrok=:Pcapmindelvbrok, CAPTOTMINBROK=:PCAPTOTMINBROK,  penrequired=:Ppenrequired, SETTLE_AC=:PSETTLE_AC, CLTR_APPLY=:PCLTR_APPLY  WHERE PAR_CODE=:PPAR_CODE \r\n ";

                    obj15.CommandText = PARTYMST;
                    AddParameter(obj15, "PBROKUPTODEC", accountFix["fobrokuptodec"].ToString());
                    AddParameter(obj15, "PSTAMPDUTYAPPLIED", accountFix["fostamp"].ToString());
                    AddParameter(obj15, "PFOMARGINAPPLIED", accountFix["marginapplied"].ToString());
                    AddParameter(obj15, "Pdemapplied", accountFix["capdemat"].ToString());

                    AddParameter(obj15, "PCAPBROKUPTODEC", accountFix["capbrokuptodec"].ToString());
                    AddParameter(obj15, "PStampApply", accountFix["capstamp"].ToString());
                    AddParameter(obj15, "PAUTO_SQUAREOFF", accountFix["POA_FUND"].ToString());
                    AddParameter(obj15, "Pstkvar", accountFix["STKVARPER"].ToString());
                    AddParameter(obj15, "PFOBROKFLAG", "C");
                    AddParameter(obj15, "PFOCONTGEN", "Y");
                    AddParameter(obj15, "PFOSTAX", "Y");
                    AddParameter(obj15, "PSTAX_FONSETAX",accountFix["RSTAX_FONSETAX"].ToString());
                    AddParameter(obj15, "PRSTAX_FOSTAMP", accountFix["stax_fostamp"].ToString());

                    AddParameter(obj15, "PFONSETAX",accountFix["foturntax"].ToString());
                    AddParameter(obj15, "PFOSTT", "Y");
                    AddParameter(obj15, "PSTTCALCULATIONYN", "Y");
                    AddParameter(obj15, "PFO_TAX1",accountFix["FO_TAX1"].ToString());
                    AddParameter(obj15, "PFO_TAX2", accountFix["FO_TAX2"].ToString());

                    AddParameter(obj15, "PCAP_TAX1", accountFix["cap_tax1"].ToString());
                    AddParameter(obj15, "PCAP_TAX2", accountFix["cap_tax2"].ToString());
                    AddParameter(obj15, "PCAP_TAX3", accountFix["cap_tax3"].ToString());

                    AddParameter(obj15, "PFOTAX2APPL", accountFix["FO_STAX_TAX2"].ToString());

                    AddParameter(obj15, "PFOTAX1APPL", accountFix["FO_STAX_TAX1"].ToString());
                    AddParameter(obj15, "Pcapmindelvbrok", accountFix["MINDELVBROK"].ToString());
                    AddParameter(obj15, "PCAPTOTMINBROK", accountFix["CAPTOTMINBROK"].ToString());

                    AddParameter(obj15, "Ppenrequired", accountFix["PENREQUIRED"].ToString());
                    AddParameter(obj15, "PSETTLE_AC", "DAILY");

                    AddParameter(obj15, "PCLTR_APPLY", accountFix["CALL_TRADE_CHRG"].ToString());

                    // The client code here is read from dr, which is the joined client-detail row
                    // when that query found one.
                    AddParameter(obj15, "PPAR_CODE", GetDatabaseValue(dr["CLIENT_CODE"], 12));

                    ExecuteNonQuery(obj15);
                }


            }

            // These three calls run on every path that reaches this point, after PARTYMST has been
            // written.
            updatePARTYMSTFIXES(ClientCode, "NFO");
            updatePARTYMSTFIXES(ClientCode, "BFO");
            updatePARTYMSTFIXES(ClientCode, "MFO");

            objSel = null;
            dt_temp = null;
            objSel = CreateCommand();
            // KYC_MASTER is read again, this time for brokerage rates. NVL turns each null into 0
            // before StringtoInt converts it.
            objSel.CommandText = "SELECT NVL(BROK_EQNN_FIX,0)BROK_EQNN_FIX,NVL(BROK_EQNN_MIN,0)BROK_EQNN_MIN,NVL(BROK_EQDL_FIX,0)BROK_EQDL_FIX,NVL(BROK_EQDL_MIN,0)BROK_EQDL_MIN," +
                "NVL(BROK_FOFUT_FIX,0)BROK_FOFUT_FIX,NVL(BROK_FOFUT_MIN,0)BROK_FOFUT_MIN,NVL(EqtyFurLot,0)EqtyFurLot,NVL(BROK_FOOPT_FIX,0)BROK_FOOPT_FIX,NVL(BROK_FOOPT_MIN,0)BROK_FOOPT_MIN,NVL(EqtyOptLot,0)EqtyOptLot  ," +
                "NVL(BROK_CDFUT_FIX,0)BROK_CDFUT_FIX,NVL(BROK_CDFUT_MIN,0)BROK_CDFUT_MIN, NVL(CurryLot,0)CurryLot, NVL(BROK_CDOPT_FIX,0)BROK_CDOPT_FIX, NVL(BROK_CDOPT_MIN,0) BROK_CDOPT_MIN,NVL(CurryOptLot,0) CurryOptLot  " +
                ",NVL(BROK_COMFU_PER,0) BROK_COMFU_PER,NVL(BROK_COMFUT_MIN,0) BROK_COMFUT_MIN,NVL(BROK_COMFU_LOT,0) BROK_COMFU_LOT,NVL(BROK_COMOPT_PER,0) BROK_COMOPT_PER,NVL(BROK_COMOPT_MIN,0)BROK_COMOPT_MIN,NVL(BROK_COMOPT_LOT,0)BROK_COMOPT_LOT "
                + "FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE";
            AddParameter(objSel, "PCLIENTCODE", ClientCode);
            AddParameter(objSel, "STYPE", scode);

            dr = null;
            dt_temp = GetDataTable(objSel);
            if (dt_temp.Rows.Count != 0)
            {
                dr = dt_temp.Rows[0];

                PARTYMST = null;
                objSel = null;
                objSel = CreateCommand();
                // Unlike the client-detail query, segment 02 maps here to "EQFO", so up to three
                // distinct update calls can follow. The EQFO call also carries the commodity
                // rates.
                PARTYMST = "SELECT DECODE(B.SEGMENT,'01','EQ','02','EQFO','03','CURR') SEGMENT " +
                " FROM KYC_MASTER A, KYC_CLIENT_SEGMENTS B  WHERE A.REG_NO=B.REG_NO AND B.EXCH_STATUS='Y'  AND " +
                "B.SEGMENT||B.EXCH NOT IN ('0401','0402','0403','0404','0405','0501','0502') " +
                "AND A.SEGMENT_TYPE='01' AND CLIENT_CODE=:PCLIENTCODE";

                objSel.CommandText = PARTYMST;
                AddParameter(objSel, "PCLIENTCODE", ClientCode);
                dt_temp = null;
                dt_temp = GetDataTable(objSel);

                if (dt_temp.Rows.Count != 0)
                {
                    string eqDone = "";
                    string eqfoDone = "";
                    string currDone = "";
                    foreach (DataRow obj2 in dt_temp.Rows)
                    {
                        // Each segment type triggers its brokerage update once, even when several
                        // exchanges return the same type. The eqDone/eqfoDone/currDone markers record
                        // which updates have already run.
                        if ((obj2[0].ToString() == "EQ") && (eqDone == ""))
                        {
                            eqDone = "EQ";
                            updateEquityBrokrage(ClientCode, StringtoInt(dr["BROK_EQNN_FIX"].ToString()), StringtoInt(dr["BROK_EQNN_MIN"].ToString()), StringtoInt(dr["BROK_EQDL_FIX"].ToString()), StringtoInt(dr["BROK_EQDL_MIN"].ToString()));
                        }
                        if ((obj2[0].ToString() == "EQFO") && (eqfoDone == ""))
                        {
                            eqfoDone = "EQFO";
                            updateEquityDerivativeBrokrage(ClientCode, StringtoInt(dr["BROK_FOFUT_FIX"].ToString()), StringtoInt(dr["BROK_FOFUT_MIN"].ToString()), StringtoInt(dr["EqtyFurLot"].ToString()), StringtoInt(dr["BROK_FOOPT_FIX"].ToString()), StringtoInt(dr["BROK_FOOPT_MIN"].ToString()), StringtoInt(dr["EqtyOptLot"].ToString()), StringtoInt(dr["BROK_COMFU_PER"].ToString()), StringtoInt(dr["BROK_COMFUT_MIN"].ToString()), StringtoInt(dr["BROK_COMFU_LOT"].ToString()), StringtoInt(dr["BROK_COMOPT_PER"].ToString()), StringtoInt(dr["BROK_COMOPT_MIN"].ToString()), StringtoInt(dr["BROK_COMOPT_LOT"].ToString()));
                        }
                        if ((obj2[0].ToString() == "CURR") && (currDone == ""))
                        {
                            currDone = "CURR";
                            updateCurrencyBrokrage(ClientCode, StringtoInt(dr["BROK_CDFUT_FIX"].ToString()), StringtoInt(dr["BROK_CDFUT_MIN"].ToString()), StringtoInt(dr["CurryLot"].ToString()), StringtoInt(dr["BROK_CDOPT_FIX"].ToString()), StringtoInt(dr["BROK_CDOPT_MIN"].ToString()), StringtoInt(dr["CurryOptLot"].ToString()));
                        }
                    }
                }

            }

            PARTYMST = null;
            dt_temp = null;
            objSel = null;
            objSel = CreateCommand();
            // Lists the first and second DP accounts of the registration, each only when its
            // beneficiary id is not null. The depository type is decoded from 01/02, and any other
            // code gives null.
            PARTYMST = " SELECT DPID1 DPCODE ,DP_BEN_ID1 DPACNO , DECODE(DP_TYPE1,'01','CDSL','02','NSDL') DPTYPE " +
                 " FROM KYC_MASTER WHERE REG_NO=:PREG_NO AND DP_BEN_ID1 IS NOT NULL " +
                 " UNION ALL " +
                 " SELECT DPID2 DPCODE ,DP_BEN_ID2 DPACNO , DECODE(DP_TYPE2,'01','CDSL','02','NSDL') DPTYPE  " +
                 " FROM KYC_MASTER WHERE REG_NO=:PREG_NO AND DP_BEN_ID2 IS NOT NULL ";

            objSel.CommandText = PARTYMST;
            AddParameter(objSel, "PREG_NO", RegNo);
            dt_temp = null;
            dt_temp = GetDataTable(objSel);

            if (dt_temp.Rows.Count != 0)
            {
                // dt_temp is reassigned inside the loop, but foreach read the Rows collection
                // once, so iteration still walks the DP list.
                foreach (DataRow dd in dt_temp.Rows)
                {
                    PARTYMST = null;
                    objSel = null;
                    objSel = CreateCommand();
                    PARTYMST = "SELECT * from SUBCLIENT WHERE CLIENTCD =:PCLIENTCD AND DPACNO=:PDPACNO";

                    objSel.CommandText = PARTYMST;
                    AddParameter(objSel, "PCLIENTCD", ClientCode);
                    AddParameter(objSel, "PDPACNO", dd["DPACNO"].ToString());
                    dt_temp = null;
                    dt_temp = GetDataTable(objSel);

                    // A SUBCLIENT row is added only when the client has none for that DP account
                    // number. Each new row is marked as a client account with POA flag "N".
                    if (dt_temp.Rows.Count == 0)
                    {
                        PARTYMST = null;
                        objSel = null;
                        objSel = CreateCommand();
                        PARTYMST = " INSERT INTO SUBCLIENT (CLIENTCD,DPCODE,DPACNO,DPTYPE,ACCOUNT_TYPE,POAFLAG) " +
                            "VALUES (:PCLIENTCD,:PDPCODE,:PDPACNO,:PDPTYPE,:PACCOUNT_TYPE,:PPOAFLAG)";

                        objSel.CommandText = PARTYMST;
                        AddParameter(objSel, "PCLIENTCD", ClientCode);
                        AddParameter(objSel, "PDPCODE", dd["DPCODE"].ToString());
                        AddParameter(objSel, "PDPACNO", dd["DPACNO"].ToString());
                        AddParameter(objSel, "PDPTYPE", dd["DPTYPE"].ToString());
                        AddParameter(objSel, "PACCOUNT_TYPE", "Client A/c");
                        AddParameter(objSel, "PPOAFLAG", "N");
                        ExecuteNonQuery(objSel);
                    }
                }
            }

            // Runs last, after all rows for the client exist, with the fixed code "01".
            updatesegmentDate(RegNo, "01");

            // Reaching here means every step ran without throwing, so the result is true.
            return true;
        }
 


    }
}
