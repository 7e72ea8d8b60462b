/*
 * Copies one client's KYC record into the commodity back-office tables and reports whether a KYC
 * row was found for the client code, segment type and registration number. From that row it first
 * works out which of four commodity exchange flags are already active. It then builds a single
 * parameterised PARTYMST insert whose values are mostly KYC codes rewritten into the back-office
 * forms for gender, marital status, occupation, alert preference and similar fields. That one
 * command runs twice: first for the client code, then for the code with an "M" suffix. After it
 * come bank accounts, the Aadhaar number, user-defined flags, the CLIENTDETAIL row, per-exchange
 * fixes, brokerage, the segment date and nominee details, in that order. A client already in
 * PARTYMST stops the transfer at once with a message and a true result.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Returns false only when KYC_MASTER has no matching row, after showing a message box. It
        /// returns true both after a full transfer and when the party code already exists in
        /// COMM.PARTYMST. There is no try/catch here, so any exception from a database call leaves
        /// the method part way, with earlier inserts already executed.
        /// </summary>
        public static bool TransferToCommodity(String ClientCode, String scode, String RegNo)
        {
            // Set only in the branch where PARTYMST has no row. The other branch returns at once,
            // so this is true whenever the later AddNew check runs.
            Boolean AddNew = false;
            IDbCommand DbCmd = null;
            // The three LOA values are read from the KYC row just before the party insert and are
            // passed on to updateCommUSERDEF.
            String LOA_PAN = String.Empty;
            String LOA_NAME = String.Empty;
            String LOA_MOBILE = String.Empty;
            // Receives REG_NO of the fetched KYC row and later filters the per-exchange segment
            // query.
            String REGNO = String.Empty;

            DbCmd = CreateCommand();
            // Filters on client code, segment type and registration number. Only the first
            // returned row is used below.
            DbCmd.CommandText = "SELECT * FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE  AND REG_NO=:PREG_NO";
            AddParameter(DbCmd, "PCLIENTCODE", ClientCode);
            AddParameter(DbCmd, "PREG_NO", RegNo);
            AddParameter(DbCmd, "STYPE", scode);
            DataTable dtCodeMaster = GetDataTable(DbCmd);
            // The four exchange flags stay "N" unless the active-segment scan below finds the
            // matching code with ACTIVE_FLAG 1. They are then bound as the PMCX_ACTIVE,
            // PNCDEX_ACTIVE, PNMCE_ACTIVE and PICEX_ACTIVE columns.
            String NCDEXModify = "N";
            String NMCEModify = "N";
            String ICEXModify = "N";
            String MCXModify = "N";
            // With no KYC row the else branch shows a message and returns false before anything is
            // written.
            if (dtCodeMaster.Rows.Count > 0)
            {
                // Every later read of client data uses this row until it is replaced by the
                // brokerage query result.
                DataRow DrKYCMaster = dtCodeMaster.Rows[0];
                REGNO = DrKYCMaster["REG_NO"].ToString();

                // CHECK FOR ALREADY ACTIVE CODES  : START

                DbCmd = CreateCommand();
                // Lists every segment/exchange pair defined in KYC_CODES type '01', a parent code
                // joined to its child codes. The outer join attaches this registration's segment
                // rows that have EXCH_STATUS 'Y'. DECODE turns a present ACTIVE_DATE into
                // ACTIVE_FLAG 1 and a missing one into 0, so pairs with no segment row or no
                // active date get 0.
                DbCmd.CommandText = "SELECT B.SEG_CODE,B.SEG_DES,B.EXCH_CODE,B.EXCH_DES,A.ACTIVE_DATE,DECODE(A.ACTIVE_DATE,NULL,0,1) ACTIVE_FLAG FROM   (SELECT SEGMENT||EXCH CODE,ACTIVE_DATE FROM   KYC_CLIENT_SEGMENTS WHERE REG_NO = :PREG_NO AND EXCH_STATUS='Y' ) A,  (SELECT  A.CODE||B.CODE CODE,  A.CODE SEG_CODE,A.DES SEG_DES,  B.CODE EXCH_CODE,B.DES EXCH_DES   FROM KYC_CODES A,KYC_CODES B WHERE   A.TYPE = '01' AND A.PCODE IS NULL  AND A.TYPE=B.TYPE AND A.CODE=B.PCODE) B   WHERE  A.CODE(+) = B.CODE  ORDER BY TO_NUMBER(B.SEG_CODE),TO_NUMBER(B.EXCH_CODE)";

                // Binds the registration number taken from the KYC row, not the RegNo argument.
                // The two are equal because the first query filtered on it.
                AddParameter(DbCmd, "PREG_NO", GetDatabaseValue(DrKYCMaster["REG_NO"]));

                DataTable dtExistingCodes = GetDataTable(DbCmd);

                // Each pass scans all rows. Passes 1 to 4 each test one combined code, and a match
                // with ACTIVE_FLAG "1" sets that pass's flag to "Y". Flags are never reset to "N",
                // so any one matching row is enough.
                for (Int32 i = 1; i <= 18; i++)
                {
                    foreach (DataRow Dr in dtExistingCodes.Rows)
                    {
                        // SEG_CODE and EXCH_CODE are joined as text. For example SEG_CODE "04" and
                        // EXCH_CODE "01" give "0401", and with ACTIVE_FLAG "1" that sets MCXModify
                        // on pass 1.
                        if (i == 1 && Dr["SEG_CODE"].ToString() + Dr["EXCH_CODE"].ToString() == "0401" && Dr["ACTIVE_FLAG"].ToString() == "1")
                        { MCXModify = "Y"; }
                        else if (i == 2 && Dr["SEG_CODE"].ToString() + Dr["EXCH_CODE"].ToString() == "0402" && Dr["ACTIVE_FLAG"].ToString() == "1")
                        { NCDEXModify = "Y"; }
                        else if (i == 3 && Dr["SEG_CODE"].ToString() + Dr["EXCH_CODE"].ToString() == "0403" && Dr["ACTIVE_FLAG"].ToString() == "1")
                        { NMCEModify = "Y"; }
                        else if (i == 4 && Dr["SEG_CODE"].ToString() + Dr["EXCH_CODE"].ToString() == "0404" && Dr["ACTIVE_FLAG"].ToString() == "1")
                        { ICEXModify = "Y"; }
                    }
                }

                // CHECK FOR ALREADY ACTIVE CODES  : END

                DbCmd = null;

                DbCmd = CreateCommand();
                // Looks up the party by the raw ClientCode. An existing row ends the transfer;
                // none leads to the insert.
                DbCmd.CommandText = "SELECT * FROM COMM.PARTYMST WHERE PAR_CODE = :PPAR_CODE ";
                AddParameter(DbCmd, "PPAR_CODE", ClientCode);
                DataTable dtPartyMst = GetDataTable(DbCmd);
                String SQLPARTYMST = String.Empty;
                String DayofBirth = String.Empty;
                if (dtPartyMst.Rows.Count <= 0)
                {
                    AddNew = true;
                    // Fixed literals fill both group columns, RES_STATUS, UCICATGCODE and CLCATG.
                    // INTRODATE and ACTIVEDATE take trunc(SYSDATE). DOB, GROSSDATE and
                    // NET_WORTH_DATE pass through TO_DATE with 'DD-MM-YYYY', so those parameters
                    // must be text in that day-month-year pattern.
                    SQLPARTYMST = "INSERT INTO COMM.PARTYMST " +
                        " (" +
                        "ITAXNO,PAR_NAME,PAR_CODE,PAR_ADD1,PAR_ADD2,PAR_ADD3,PAR_ADD4,CITY,PINCODE,COUNTRY,CONTRACT,GROUPCODE,GROUPLEVEL1," +
                        "ALTNAME,FNAME,GENDER,MARITAL_STATUS,DOB,MAIDEN_NAME,NATIONALITY,MOTHER_NAME, CIN,MOBILENO,MOBILENOS,PHNOS,EMAILNO,POLITICAL_AFF," +
                        "BANKNAME1,BANKADD11,BANKADD12,BANKACNO1,MICRNO,IFSC,CORR_COUNTRY,OCCUPATION,OCCUPATION_MCX,OCC_ICEX,ADD_PROOF_CODE,ADD_PROOF_NAME," +
                        "INTRODATE,UCCSTATECODE,STATECODE,GSTSTATECODE,CONTRACT_TYPE,STATECITYCODE,STATE,GROSS_ANN_INCOME,GROSSDATE , NET_WORTH,NET_WORTH_DATE,REL_MOB,REL_EMAIL," +
                        "UCICATG,FIRSTNAME,MIDDLENAME,LASTNAME,BRANCHIND,INTROBY,RMCODE," +
                        "PAR_ADD11,PAR_ADD21,PAR_ADD31,PAR_ADD41,PER_PINCODE,PER_UCCSTATECODE," +
                        "FATCA_FLAG,ALERT_REG,EMAILENABLED," +
                        "MCX_ACTIVE,NCDEX_ACTIVE,KOTAK_ACTIVE,NMCE_ACTIVE,ICEX_ACTIVE,ACTIVEDATE,SHORTNM,RES_STATUS,PER_CITY,PER_COUNTRY,UCICATGCODE,CLCATG)" +
                        " VALUES " +
                        " (" +
                        "   :PITAXNO,:PPAR_NAME,:PPAR_CODE,:PPAR_ADD1,:PPAR_ADD2,:PPAR_ADD3,:PPAR_ADD4,:PCITY,:PPINCODE,:PCOUNTRY,:PCONTRACT,'Sundry Debtors/Creditors','Sundry Debtors/Creditors'," +
                        "  :PALTNAME,:PFNAME,:PGENDER,:PMARITAL_STATUS,TO_DATE(:PDOB,'DD-MM-YYYY'),:PMAIDEN_NAME,:PNATIONALITY,:PMOTHER_NAME," +
                        "   :PCIN,:PMOBILENO,:PMOBILENOS,:PPHNOS,:PEMAILNO, :PPOLITICAL_AFF, " +
                        "   :PBANKNAME1,:PBANKADD11,:PBANKADD12,:PBANKACNO1,:PMICRNO,:PIFSC,:PCORR_COUNTRY,:POCCUPATION,:POCCUPATION_MCX,:POCC_ICEX ,:PADD_PROOF_CODE,:PADD_PROOF_NAME," +
                        " trunc(SYSDATE),:PUCCSTATECODE,:PSTATECODE,:PGSTSTATECODE,:PCONTRACT_TYPE,:PSTATECITYCODE,:PSTATE,:PGROSS_ANN_INCOME,TO_DATE(:PGROSSDATE,'DD-MM-YYYY'), :PNET_WORTH,TO_DATE(:PNET_WORTH_DATE,'DD-MM-YYYY'),:PREL_MOB,:PREL_EMAIL,  " +
                        "   :PUCICATG,:PFIRSTNAME,:PMIDDLENAME,:PLASTNAME,:PBRANCHIND,:PINTROBY,:PRMCODE, " +
                        "   :PPAR_ADD11,:PPAR_ADD21,:PPAR_ADD31,:PPAR_ADD41,:PPER_PINCODE,:PPER_UCCSTATECODE," +
                        ":PFATCA_FLAG,:PALERT_REG,:PEMAILENABLED," +
                        ":PMCX_ACTIVE,:PNCDEX_ACTIVE,:PKOTAK_ACTIVE,:PNMCE_ACTIVE,:PICEX_ACTIVE,TRUNC(SYSDATE),:PSHORTNM,'RI',:PPER_CITY,:PPER_COUNTRY,'01','03-Retail  Individual'" +
                        ")";
                }
                else
                {
                    // Treats an existing party as success. Bank, nominee, brokerage and every
                    // other later step are skipped.
                    System.Windows.Forms.MessageBox.Show("Code Already Found in  Commodity Backoffice");
                    return true;
                }

                // This command object holds the full party insert and keeps every parameter bound.
                // It is executed once for the client code and again with changed PPAR_CODE and
                // PSHORTNM for the "M" code, so it must not be reassigned in between.
                DbCmd = CreateCommand();
                DbCmd.CommandText = SQLPARTYMST;
                String MCXfirstName = "";
                String MCXmiddleName = "";
                String MCXlastName = "";
                // The trimmed client name is split on single spaces. Consecutive spaces therefore
                // produce empty words, and these count toward the word positions.
                String CLIENTNAME = DrKYCMaster["CLIENTNAME"].ToString().Trim();
                String[] ClientNameParts = CLIENTNAME.Split(' ');
                int counter = 0;
                // The first word becomes the first name and the second the middle name. Every
                // later word is put in front of the last name built so far.
                foreach (string wrd in ClientNameParts)
                {
                    counter = counter + 1;
                    if (counter == 1) { MCXfirstName = wrd; }
                    if (counter == 2) { MCXmiddleName = wrd; }
                    if (counter > 2)
                    {
                        // Each new word is put before the earlier ones. For "A B C D" the last
                        // name becomes "C " after C and then "D C " after D, keeping a trailing
                        // space.
                        MCXlastName = wrd + " " + MCXlastName;
                    }
                }
                // With two words, "A B" ends as first "A", last "B" and an empty middle. A
                // one-word name leaves middle and last both empty.
                if (MCXlastName == "") { MCXlastName = MCXmiddleName; MCXmiddleName = ""; }
                AddParameter(DbCmd, "PITAXNO", GetDatabaseValue(DrKYCMaster["PAN"], 11));
                // PAR_NAME receives the whole CLIENTNAME column, not the split parts. The split
                // parts go only to the first, middle and last name columns.
                AddParameter(DbCmd, "PPAR_NAME", GetDatabaseValue(DrKYCMaster["CLIENTNAME"], 101));
                // Short name is the client code on the first run. The second, suffixed run blanks
                // it.
                AddParameter(DbCmd, "PSHORTNM", GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13));
                AddParameter(DbCmd, "PPAR_ADD1", GetDatabaseValue(DrKYCMaster["CADD"], 46));
                AddParameter(DbCmd, "PPAR_ADD2", GetDatabaseValue(DrKYCMaster["CADD2"], 46));
                AddParameter(DbCmd, "PPAR_ADD3", GetDatabaseValue(DrKYCMaster["CADD3"], 46));
                AddParameter(DbCmd, "PPAR_ADD4", GetDatabaseValue(DrKYCMaster["CADD4"], 36));
                AddParameter(DbCmd, "PCITY", GetDatabaseValue(DrKYCMaster["CCITY"], 21));
                AddParameter(DbCmd, "PPER_CITY", GetDatabaseValue(DrKYCMaster["PCITY"], 21));
                AddParameter(DbCmd, "PPINCODE", GetDatabaseValue(DrKYCMaster["CPIN"], 8));
                // Both country codes are resolved through the Country static lookup and then
                // upper-cased before binding.
                AddParameter(DbCmd, "PPER_COUNTRY", GetDatabaseValue(DrKYCMaster["PCOUNTRY"], 36, StaticDataType.Country).ToUpper());
                AddParameter(DbCmd, "PCOUNTRY", GetDatabaseValue(DrKYCMaster["CCOUNTRY"], 36, StaticDataType.Country).ToUpper());
                AddParameter(DbCmd, "PFATCA_FLAG", GetDatabaseValue(DrKYCMaster["FATKA_DECL"], 2));
                AddParameter(DbCmd, "PCONTRACT", GetDatabaseValue(DrKYCMaster["ECN_FLAG"], 2));
                // These flags are the results of the active-segment scan, each "Y" or "N".
                AddParameter(DbCmd, "PMCX_ACTIVE", MCXModify);
                AddParameter(DbCmd, "PNCDEX_ACTIVE", NCDEXModify);
                AddParameter(DbCmd, "PKOTAK_ACTIVE", "N");
                AddParameter(DbCmd, "PNMCE_ACTIVE", NMCEModify);
                AddParameter(DbCmd, "PICEX_ACTIVE", ICEXModify);
                String CONTRACT_TYPE = String.Empty;
                // Any non-empty EMAIL text, including blanks, selects "Digital". A null or empty
                // value selects "Normal".
                if ((DrKYCMaster["EMAIL"].ToString() != ""))
                { CONTRACT_TYPE = "Digital"; }
                else
                { CONTRACT_TYPE = "Normal"; }
                AddParameter(DbCmd, "PCONTRACT_TYPE", CONTRACT_TYPE);

                // Each trading flag stays an empty string unless its KYC column is exactly "Y".
                // They are not bound to the party insert; they go to updateCommUSERDEF.
                String TRD_IBT1 = String.Empty;
                String TRD_NOW1 = String.Empty;
                String COMM_ODIN = String.Empty;
                String COMM_NOWOFF = String.Empty;
                String COMM_MOB = String.Empty;
                String COMM_OFF = String.Empty;
                if (DrKYCMaster["TRD_ODIN"].ToString() == "Y") { COMM_ODIN = "Y"; }
                if (DrKYCMaster["TRD_IBT"].ToString() == "Y") { TRD_IBT1 = "Y"; }
                if (DrKYCMaster["TRD_MOBILE"].ToString() == "Y") { COMM_MOB = "Y"; }
                if (DrKYCMaster["TRD_NOW"].ToString() == "Y") { TRD_NOW1 = "Y"; }
                if (DrKYCMaster["TRD_MOBILE"].ToString() == "Y") { COMM_MOB = "Y"; }
                if (DrKYCMaster["TRD_NOW"].ToString() == "Y") { TRD_NOW1 = "Y"; }
                if (DrKYCMaster["TRD_NOWOFFLINE"].ToString() == "Y") { COMM_NOWOFF = "Y"; }
                if (DrKYCMaster["TRD_OFFLINE"].ToString() == "Y") { COMM_OFF = "Y"; }
                AddParameter(DbCmd, "PIFSC", GetDatabaseValue(DrKYCMaster["BANK_IFSC1"], 12));

                AddParameter(DbCmd, "PALTNAME", GetDatabaseValue(DrKYCMaster["CHQ_PRINT_NAME"], 51));
                AddParameter(DbCmd, "PFNAME", GetDatabaseValue(DrKYCMaster["FATHER_NAME"], 51));

                // Gender codes "01", "02" and "03" become "M", "F" and "U". Any other value,
                // including empty, is bound unchanged.
                String tempMaritalStatus = GetDatabaseValue(DrKYCMaster["GENDER"], 5);
                if (tempMaritalStatus == "01") { tempMaritalStatus = "M"; }
                else if (tempMaritalStatus == "02") { tempMaritalStatus = "F"; }
                else if (tempMaritalStatus == "03") { tempMaritalStatus = "U"; }

                AddParameter(DbCmd, "PGENDER", tempMaritalStatus);


                // Reuses the same scratch variable. "01" to "04" become "S", "M", "W" and "D", and
                // other values pass through unchanged.
                tempMaritalStatus = GetDatabaseValue(DrKYCMaster["MARRITAL_STATUS"], 6);
                if (tempMaritalStatus == "01") { tempMaritalStatus = "S"; }
                else if (tempMaritalStatus == "02") { tempMaritalStatus = "M"; }
                else if (tempMaritalStatus == "03") { tempMaritalStatus = "W"; }
                else if (tempMaritalStatus == "04") { tempMaritalStatus = "D"; }

                AddParameter(DbCmd, "PMARITAL_STATUS", tempMaritalStatus);

                // When DOB yields nothing, the DOI column is used instead, so a row without a
                // birth date still supplies a date for the DOB column.
                tempMaritalStatus = GetDatabaseValue(DrKYCMaster["DOB"], GlobalVariable.DateFormat);
                if (String.IsNullOrEmpty(tempMaritalStatus))
                    tempMaritalStatus = GetDatabaseValue(DrKYCMaster["DOI"], GlobalVariable.DateFormat);
                AddParameter(DbCmd, "PDOB", tempMaritalStatus);

                AddParameter(DbCmd, "PMAIDEN_NAME", GetDatabaseValue(DrKYCMaster["MAIDEN_NAME"], 101));

                tempMaritalStatus = GetDatabaseValue(DrKYCMaster["NATIONALITY"], 11);
                // An empty nationality is bound as empty. "01" becomes "I", and every other
                // non-empty code becomes "O".
                if (String.IsNullOrEmpty(tempMaritalStatus))
                     AddParameter(DbCmd, "PNATIONALITY", tempMaritalStatus);
                else
                {
                    if (tempMaritalStatus == "01")
                        AddParameter(DbCmd, "PNATIONALITY", "I");
                    else
                        AddParameter(DbCmd, "PNATIONALITY", "O"); 
                }
                    

                AddParameter(DbCmd, "PMOTHER_NAME", GetDatabaseValue(DrKYCMaster["MOTHER_NAME"], 101));
                AddParameter(DbCmd, "PCIN", GetDatabaseValue(DrKYCMaster["CIN"], 22));

                // MOBILE2 goes to MOBILENO and MOBILE goes to MOBILENOS. The combined phone list
                // below also uses MOBILE2.
                AddParameter(DbCmd, "PMOBILENO", GetDatabaseValue(DrKYCMaster["MOBILE2"], 21));
                AddParameter(DbCmd, "PMOBILENOS", GetDatabaseValue(DrKYCMaster["MOBILE"], 21));
                String phno = "";
                // Both present gives "PHONENO,MOBILE2", for example "2222,9999". Only MOBILE2
                // gives "9999", and only PHONENO gives "2222". Neither gives an empty string.
                if (DrKYCMaster["MOBILE2"].ToString() != "")
                {
                    if (DrKYCMaster["PHONENO"].ToString() != "")
                    {
                        phno = DrKYCMaster["PHONENO"].ToString() + "," + DrKYCMaster["MOBILE2"].ToString();
                    }
                    else
                    {
                        phno = DrKYCMaster["MOBILE2"].ToString();
                    }
                }
                else
                {
                    phno = DrKYCMaster["PHONENO"].ToString();
                }
                AddParameter(DbCmd, "PPHNOS", phno);
                AddParameter(DbCmd, "PEMAILNO", GetDatabaseValue(DrKYCMaster["EMAIL"], 151));

                AddParameter(DbCmd, "PNET_WORTH", GetDatabaseValue(DrKYCMaster["NET_WORTH"]));

                AddParameter(DbCmd, "PBANKNAME1", GetDatabaseValue(DrKYCMaster["BANK_NAME1"], 51));
                // The raw bank address is taken once and cut with Mid at offsets 0 and 35, each
                // with length 35, to fill the two bank address columns.
                tempMaritalStatus = GetDatabaseValue(DrKYCMaster["BANK_ADDRESS1"]);
                AddParameter(DbCmd, "PBANKADD11", Mid(tempMaritalStatus, 0, 35));
                AddParameter(DbCmd, "PBANKADD12", Mid(tempMaritalStatus, 35, 35));

                AddParameter(DbCmd, "PBANKACNO1", GetDatabaseValue(DrKYCMaster["BANK_ACNO1"], 26));
                AddParameter(DbCmd, "PMICRNO", GetDatabaseValue(DrKYCMaster["BANK_MICR1"], 10));

                // The state name is looked up in code group "11" from the correspondence state
                // code. The same name feeds the stamp and GST state lookup.
                AddParameter(DbCmd, "PSTATE", getcodeName("11", DrKYCMaster["CSTATE"].ToString()));
                AddParameter(DbCmd, "PUCCSTATECODE", GetDatabaseValue(DrKYCMaster["CSTATE"], 36));
                // The lookup result is expected to hold at least one '~'. The first part becomes
                // STATECODE and the second GSTSTATECODE; a result without '~' makes the [1] index
                // throw IndexOutOfRangeException.
                tempMaritalStatus = GetStampAndGSTStateCode(getcodeName("11", DrKYCMaster["CSTATE"].ToString()));
                AddParameter(DbCmd, "PSTATECODE", tempMaritalStatus.Split('~')[0]);
                AddParameter(DbCmd, "PGSTSTATECODE", tempMaritalStatus.Split('~')[1]);

                // The client category code is turned into its description via the ClientCategoty
                // static lookup.
                tempMaritalStatus = GetStaticCodeDesc(GetDatabaseValue(DrKYCMaster["CATEGORY"]), string.Empty, StaticDataType.ClientCategoty);
                AddParameter(DbCmd, "PUCICATG", tempMaritalStatus);
                // The split parts from the client name, after the two-word adjustment, fill the
                // separate name columns.
                AddParameter(DbCmd, "PFIRSTNAME", GetDatabaseValue(MCXfirstName, 101));
                AddParameter(DbCmd, "PMIDDLENAME", GetDatabaseValue(MCXmiddleName, 101));
                AddParameter(DbCmd, "PLASTNAME", GetDatabaseValue(MCXlastName, 101));
                // BRANCH_CODE fills both BRANCHIND and INTROBY.
                AddParameter(DbCmd, "PBRANCHIND", GetDatabaseValue(DrKYCMaster["BRANCH_CODE"], 21));
                AddParameter(DbCmd, "PINTROBY", GetDatabaseValue(DrKYCMaster["BRANCH_CODE"], 21));
                AddParameter(DbCmd, "PRMCODE", GetDatabaseValue(DrKYCMaster["RMBA_CODE"], 21));

                // The permanent address fields fill the PAR_ADDx1 columns; the correspondence
                // address went to PAR_ADD1 to PAR_ADD4.
                AddParameter(DbCmd, "PPAR_ADD11", GetDatabaseValue(DrKYCMaster["PADD"], 36));
                AddParameter(DbCmd, "PPAR_ADD21", GetDatabaseValue(DrKYCMaster["PADD2"], 36));
                AddParameter(DbCmd, "PPAR_ADD31", GetDatabaseValue(DrKYCMaster["PADD3"], 36));
                AddParameter(DbCmd, "PPAR_ADD41", GetDatabaseValue(DrKYCMaster["PADD4"], 36));
                AddParameter(DbCmd, "PPER_PINCODE", GetDatabaseValue(DrKYCMaster["PPIN"], 21));
                AddParameter(DbCmd, "PPER_UCCSTATECODE", GetDatabaseValue(DrKYCMaster["PSTATE"], 36));
                tempMaritalStatus = null;
                // Permanent country code "85" is written as "INDIA". Any other code is written as
                // the raw code, not a name.
                if (DrKYCMaster["PCOUNTRY"].ToString() == "85")
                {
                    tempMaritalStatus = "INDIA";
                }
                else
                {
                    tempMaritalStatus = (DrKYCMaster["PCOUNTRY"].ToString());
                }
                AddParameter(DbCmd, "PCORR_COUNTRY", tempMaritalStatus);

                AddParameter(DbCmd, "PSTATE", getcodeName("11", DrKYCMaster["CSTATE"].ToString()));
                // STATECITYCODE comes from GetUCCStateCode, given the permanent city and the
                // permanent state resolved through the State lookup and upper-cased.
                AddParameter(DbCmd, "PSTATECITYCODE", GetUCCStateCode(GetDatabaseValue(DrKYCMaster["PCITY"], 21), GetDatabaseValue(DrKYCMaster["PSTATE"], 36, StaticDataType.State).ToUpper()));

                String temp = string.Empty;
                String Occ = string.Empty;
                // OCC_ICEX is text. Code "99" becomes "SELF EMPLOYED", and codes "01" to "04" and
                // "06" to "09" map to the listed descriptions. Any other code, "05" for example,
                // leaves Occ empty, so an empty string is bound.
                if (DrKYCMaster["OCCUPATION"].ToString() == "99")
                {
                    temp = "SELF EMPLOYED";
                    AddParameter(DbCmd, "POCC_ICEX", temp);
                }
                else
                {
                    temp = DrKYCMaster["OCCUPATION"].ToString();
                    if (temp == "02")
                    { Occ = "PRIVATE SERVICE"; }
                    else if (temp == "01")
                    { Occ = "PUBLIC SECTOR"; }
                    else if (temp == "03") { Occ = "GOVR. SERVICE"; }
                    else if (temp == "04") { Occ = "BUSINESS"; }
                    else if (temp == "06") { Occ = "AGRICULTURIST"; }
                    else if (temp == "07") { Occ = "RETIRED"; }
                    else if (temp == "08") { Occ = "HOUSEWIFE"; }
                    else if (temp == "09") { Occ = "STUDENT"; }
                    AddParameter(DbCmd, "POCC_ICEX", Occ.ToUpper());
                }
                // A null OCCUPATION reads as "" above and has no listed match, so at that point
                // Occ is empty. This branch then adds "NOT CATEGORISED" for the same parameter
                // name.
                if (DrKYCMaster["OCCUPATION"] == DBNull.Value)
                {
                    temp = "NOT CATEGORISED";
                    AddParameter(DbCmd, "POCC_ICEX", temp);
                }

                // OCCUPATION is remapped: "01" and "02" swap, "03" to "06" stay as they are, and
                // "99" becomes "07". Any other value leaves it empty.
                String Occup = string.Empty;
                if (DrKYCMaster["OCCUPATION"].ToString() == "02")
                { Occup = "01"; }
                if (DrKYCMaster["OCCUPATION"].ToString() == "01")
                { Occup = "02"; }

                if (DrKYCMaster["OCCUPATION"].ToString() == "03")
                { Occup = "03"; }
                if (DrKYCMaster["OCCUPATION"].ToString() == "04")
                { Occup = "04"; }
                if (DrKYCMaster["OCCUPATION"].ToString() == "05")
                { Occup = "05"; }
                if (DrKYCMaster["OCCUPATION"].ToString() == "06")
                { Occup = "06"; }
                if (DrKYCMaster["OCCUPATION"].ToString() == "99")
                { Occup = "07"; }

                AddParameter(DbCmd, "POCCUPATION", Occup);
                // The MCX occupation column receives the raw KYC occupation code without
                // remapping.
                AddParameter(DbCmd, "POCCUPATION_MCX", DrKYCMaster["OCCUPATION"].ToString());

                AddParameter(DbCmd, "PGROSS_ANN_INCOME", DrKYCMaster["ANNUAL_INCOME"].ToString());
                // GROSSDATE is taken from the account OPEN_DATE, formatted with the global date
                // format for the TO_DATE in the insert.
                AddParameter(DbCmd, "PGROSSDATE", GetDatabaseValue(DrKYCMaster["OPEN_DATE"], GlobalVariable.DateFormat));

                AddParameter(DbCmd, "PNET_WORTH", GetDatabaseValue(DrKYCMaster["NET_WORTH"], 10));
                // NET_WORTH_DATE comes from NET_WORTH_ASON and goes through the same TO_DATE
                // conversion.
                AddParameter(DbCmd, "PNET_WORTH_DATE", GetDatabaseValue(DrKYCMaster["NET_WORTH_ASON"], GlobalVariable.DateFormat));
                String PolExp = "";
                // Politically exposed codes are rotated: "01" becomes "03", "02" becomes "01" and
                // "03" becomes "02". Null or any other value leaves an empty string.
                if (DrKYCMaster["POL_EXP_PERSON"] != DBNull.Value)
                {
                    if (DrKYCMaster["POL_EXP_PERSON"].ToString() == "01")
                    {
                        PolExp = "03";
                    }

                    if (DrKYCMaster["POL_EXP_PERSON"].ToString() == "02")
                    {
                        PolExp = "01";
                    }

                    if (DrKYCMaster["POL_EXP_PERSON"].ToString() == "03")
                    {
                        PolExp = "02";
                    }
                }

                AddParameter(DbCmd, "PPOLITICAL_AFF", PolExp);
                // Both relation flags go through NumtoInt before binding.
                AddParameter(DbCmd, "PREL_MOB", NumtoInt(DrKYCMaster["REL_MOBILE"].ToString()));
                AddParameter(DbCmd, "PREL_EMAIL", NumtoInt(DrKYCMaster["REL_EMAIL"].ToString()));


                tempMaritalStatus = null;
                // CADDPRF must be numeric text. Empty or non-numeric text makes Convert.ToInt32
                // throw FormatException. Values above 13 are all written as "14", for example 17
                // becomes "14", while 13 or less keeps its original text such as "05".
                if (Convert.ToInt32(DrKYCMaster["CADDPRF"].ToString()) > 13)
                {
                    tempMaritalStatus = "14";
                }
                else
                {
                    tempMaritalStatus = (DrKYCMaster["CADDPRF"].ToString());
                }
                AddParameter(DbCmd, "PADD_PROOF_CODE", tempMaritalStatus);
                // The proof name is looked up in code group "12" with the original code, so a code
                // above 13 still gets its own name even though "14" is stored as the code.
                AddParameter(DbCmd, "PADD_PROOF_NAME", getcodeName("12", DrKYCMaster["CADDPRF"].ToString()));

                String CEMAIL = "";
                // The email and SMS flags test only for database null. An empty but non-null EMAIL
                // therefore counts as "Y" here, even though the contract type above treated empty
                // as "Normal".
                if (DrKYCMaster["EMAIL"] != DBNull.Value)
                {
                    CEMAIL = "Y";
                }
                else
                {
                    CEMAIL = "N";
                }

                String CSMS = "";
                if (DrKYCMaster["MOBILE"] != DBNull.Value)
                {
                    CSMS = "Y";
                }
                else
                {
                    CSMS = "N";
                }



                // CEMAIL and CSMS are each exactly "Y" or "N", so exactly one of the four branches
                // binds PALERT_REG.
                if (CEMAIL == "Y" && CSMS == "Y")
                {
                    AddParameter(DbCmd, "PALERT_REG", "BOTH");
                }
                if (CEMAIL == "N" && CSMS == "N")
                {
                    AddParameter(DbCmd, "PALERT_REG", "DECLINE");
                }
                if (CEMAIL == "Y" && CSMS == "N")
                {
                    AddParameter(DbCmd, "PALERT_REG", "EMAIL");
                }
                if (CEMAIL == "N" && CSMS == "Y")
                {
                    AddParameter(DbCmd, "PALERT_REG", "SMS");
                }

                // PPAR_CODE is bound last. The "M" run later finds it by name and overwrites only
                // it and PSHORTNM.
                AddParameter(DbCmd, "PEMAILENABLED", CEMAIL);
                AddParameter(DbCmd, "PPAR_CODE", GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13));


                // Captured for updateCommUSERDEF, which runs after the party, bank and personal
                // detail writes.
                LOA_PAN = DrKYCMaster["LOA_PAN"].ToString();
                LOA_NAME = DrKYCMaster["LOA_NAME"].ToString();
                LOA_MOBILE = DrKYCMaster["LOA_MOBILE"].ToString();
                // First execution: the party row under the plain client code.
                ExecuteNonQuery(DbCmd);


                // ADD Bank ACCOUNT  : START
                if (DrKYCMaster["BANK_ACNO1"] != DBNull.Value)
                {
                    // The first bank account is added only when BANK_ACNO1 is not null and
                    // COMM.BANKDETAILS has no row with this client code and account number, so
                    // re-running adds no duplicate.
                    IDbCommand DbCmdBank1 = null;
                    DbCmdBank1 = CreateCommand();
                    SQLPARTYMST = "SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                    DbCmdBank1.CommandText = SQLPARTYMST;
                    AddParameter(DbCmdBank1, "PBANKACNO", GetDatabaseValue(DrKYCMaster["BANK_ACNO1"], 51));
                    AddParameter(DbCmdBank1, "PCLIENTCODE", ClientCode);
                    DataTable DtBankDetail = GetDataTable(DbCmdBank1);
                    if (DtBankDetail.Rows.Count == 0)
                    {
                        SQLPARTYMST = "INSERT INTO COMM.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)" +
                            "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";
                        IDbCommand DbCmdBank2 = CreateCommand();
                        DbCmdBank2.CommandText = SQLPARTYMST;
                        AddParameter(DbCmdBank2, "PCLIENTCODE", ClientCode);
                        AddParameter(DbCmdBank2, "PBANKACNO", GetDatabaseValue(DrKYCMaster["BANK_ACNO1"], 51));
                        AddParameter(DbCmdBank2, "PBANKNAME", GetDatabaseValue(DrKYCMaster["BANK_NAME1"], 51));

                        tempMaritalStatus = GetDatabaseValue(DrKYCMaster["BANK_ADDRESS1"]);
                        // An empty bank address gives three empty parts. Otherwise Mid cuts it at
                        // offsets 0, 20 and 40, each with length 20, into the three address
                        // columns.
                        if (tempMaritalStatus == "")
                        {
                            AddParameter(DbCmdBank2, "PBANKADD1", "");
                            AddParameter(DbCmdBank2, "PBANKADD2", "");
                            AddParameter(DbCmdBank2, "PBANKADD3", "");
                        }
                        else
                        {
                            AddParameter(DbCmdBank2, "PBANKADD1", Mid(tempMaritalStatus, 0, 20));
                            AddParameter(DbCmdBank2, "PBANKADD2", Mid(tempMaritalStatus, 20, 20));
                            AddParameter(DbCmdBank2, "PBANKADD3", Mid(tempMaritalStatus, 40, 20));
                        }

                        // The first account is written with SLNO "1".
                        AddParameter(DbCmdBank2, "PSLNO", "1");
                        // The account type text is looked up in code group "19" from the KYC
                        // account type code.
                        AddParameter(DbCmdBank2, "PAC_TYPE", getcodeName("19", DrKYCMaster["BANK_ACTYPE1"].ToString()));
                        AddParameter(DbCmdBank2, "PMICRNO", GetDatabaseValue(DrKYCMaster["BANK_MICR1"], 51));
                        AddParameter(DbCmdBank2, "PIFCCODE", GetDatabaseValue(DrKYCMaster["BANK_IFSC1"], 51));
                        ExecuteNonQuery(DbCmdBank2);
                    }
                }
                // ADD Bank ACCOUNT  : END

                if (DrKYCMaster["BANK_ACNO2"] != DBNull.Value)
                {
                    // Same existence check and insert as the first account, using the second set
                    // of bank columns.
                    IDbCommand DbCmdBank1 = null;
                    DbCmdBank1 = CreateCommand();
                    SQLPARTYMST = "SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE=:PCLIENTCODE AND BANKACNO=:PBANKACNO";
                    DbCmdBank1.CommandText = SQLPARTYMST;
                    AddParameter(DbCmdBank1, "PBANKACNO", GetDatabaseValue(DrKYCMaster["BANK_ACNO2"], 51));
                    AddParameter(DbCmdBank1, "PCLIENTCODE", ClientCode);
                    DataTable DtBankDetail = GetDataTable(DbCmdBank1);
                    if (DtBankDetail.Rows.Count == 0)
                    {
                        SQLPARTYMST = "INSERT INTO COMM.BANKDETAILS (CLIENTCODE,BANKACNO,BANKNAME,BANKADD1,BANKADD2,BANKADD3,SLNO,AC_TYPE,MICRNO,IFSC)" +
                            "VALUES (:PCLIENTCODE,:PBANKACNO,:PBANKNAME,:PBANKADD1,:PBANKADD2,:PBANKADD3,:PSLNO,:PAC_TYPE,:PMICRNO,:PIFCCODE)";
                        IDbCommand DbCmdBank2 = CreateCommand();
                        DbCmdBank2.CommandText = SQLPARTYMST;
                        AddParameter(DbCmdBank2, "PCLIENTCODE", ClientCode);
                        AddParameter(DbCmdBank2, "PBANKACNO", GetDatabaseValue(DrKYCMaster["BANK_ACNO2"], 51));
                        AddParameter(DbCmdBank2, "PBANKNAME", GetDatabaseValue(DrKYCMaster["BANK_NAME2"], 51));
                        tempMaritalStatus = GetDatabaseValue(DrKYCMaster["BANK_ADDRESS2"]);
                        if (tempMaritalStatus == "")
                        {
                            AddParameter(DbCmdBank2, "PBANKADD1", "");
                            AddParameter(DbCmdBank2, "PBANKADD2", "");
                            AddParameter(DbCmdBank2, "PBANKADD3", "");
                        }
                        else
                        {
                            AddParameter(DbCmdBank2, "PBANKADD1", Mid(tempMaritalStatus, 0, 20));
                            AddParameter(DbCmdBank2, "PBANKADD2", Mid(tempMaritalStatus, 20, 20));
                            AddParameter(DbCmdBank2, "PBANKADD3", Mid(tempMaritalStatus, 40, 20));
                        }
                        // The second account is written with an empty SLNO rather than a number.
                        AddParameter(DbCmdBank2, "PSLNO", "");
                        AddParameter(DbCmdBank2, "PAC_TYPE", getcodeName("19", DrKYCMaster["BANK_ACTYPE2"].ToString()));
                        AddParameter(DbCmdBank2, "PMICRNO", GetDatabaseValue(DrKYCMaster["BANK_MICR2"], 51));
                        AddParameter(DbCmdBank2, "PIFCCODE", GetDatabaseValue(DrKYCMaster["BANK_IFSC2"], 51));
                        ExecuteNonQuery(DbCmdBank2);
                    }
                }

                // Checks for a party row under the client code plus "M". The bank rows above stay
                // under the plain client code.
                IDbCommand DbCmdComm = null;
                DbCmdComm = CreateCommand();
                DbCmdComm.CommandText = "SELECT * FROM COMM.PARTYMST WHERE PAR_CODE=:PPAR_CODE";
                AddParameter(DbCmdComm, "PPAR_CODE", GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13) + "M");
                DataTable Dtcommdata = GetDataTable(DbCmdComm);
                if (Dtcommdata.Rows.Count == 0)
                {
                    // Reuses the already executed party insert. Only PAR_CODE, changed to the code
                    // plus "M", and SHORTNM, blanked, differ, so the second row copies every other
                    // column of the first.
                    IDataParameter paramPARCODE = (IDataParameter)DbCmd.Parameters["PPAR_CODE"];
                    paramPARCODE.Value = GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13) + "M";
                    IDataParameter paramSHORTNM = (IDataParameter)DbCmd.Parameters["PSHORTNM"];
                    paramSHORTNM.Value = "";
                    ExecuteNonQuery(DbCmd);
                }
                DbCmd = null;
                DbCmd = CreateCommand();
                // Upsert of the Aadhaar number in COMM.PERSONAL_DETAIL: an existing row for the
                // code is updated, otherwise a row is inserted.
                SQLPARTYMST = "SELECT * FROM COMM.PERSONAL_DETAIL WHERE CODE = :PCODE";
                DbCmd.CommandText = SQLPARTYMST;
                AddParameter(DbCmd, "PCODE", GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13));
                dtPartyMst = GetDataTable(DbCmd);
                DbCmd = CreateCommand();
                if (!(dtPartyMst.Rows.Count > 0))
                { SQLPARTYMST = "INSERT INTO COMM.PERSONAL_DETAIL (CODE,AADHARNO ) VALUES (:PCODE,:PAADHARNO)"; }
                else { SQLPARTYMST = "UPDATE COMM.PERSONAL_DETAIL SET AADHARNO = :PAADHARNO WHERE CODE = :PCODE "; }
                DbCmd.CommandText = SQLPARTYMST;

                AddParameter(DbCmd, "PCODE", GetDatabaseValue(DrKYCMaster["CLIENT_CODE"], 13));
                AddParameter(DbCmd, "PAADHARNO", GetDatabaseValue(DrKYCMaster["AADHAR"], 13));
                ExecuteNonQuery(DbCmd);

                String Run = "";
                // RUNNING_AC "Y" selects "Monthly". Any other value, null included, selects
                // "Quarterly".
                if (DrKYCMaster["RUNNING_AC"].ToString() == "Y")
                {
                    Run = "Monthly";
                }
                else
                {
                    Run = "Quarterly";
                }


                // Passes the trading flags, the captured LOA details and the running-account
                // period to the user-defined update.
                updateCommUSERDEF(ClientCode, TRD_IBT1, COMM_NOWOFF, TRD_NOW1, COMM_ODIN, COMM_MOB, COMM_OFF, LOA_PAN, LOA_NAME, LOA_MOBILE, Run);
                // Always true here, because the branch for an existing party returned earlier.
                if (AddNew)
                {
                    DataTable dtPartyMstFIXES = null;

                    // INSERT INTO  CLIENTDETAIL IN SYSM : START 

                    DataTable dtNSEParty = null;

                    IDbCommand DbCmdParty = null;
                    DbCmdParty = CreateCommand();
                    // Joins KYC_MASTER and KYC_REG on registration number to get the RM and
                    // introducer codes with their shares, the entry time, the machine address and
                    // the adding user. Only the first row is used.
                    SQLPARTYMST = "  SELECT A.CLIENT_CODE,A.CLIENTNAME,A.SEGMENT_TYPE, A.ENTRYDATETIME,B.RM_BACODE,B.RM_BACODE_PER,B.INTRO_CODE,B.INTRO_CODE_PER,A.MACHINEIP,A.ADD_USERID ,A.ENTRYDATETIME SDATE,'01MARCH2099' EDATE  FROM KYC_MASTER A , KYC_REG B  WHERE A.REG_NO=B.REG_NO AND A.REG_NO=:PREG_NO  ";
                    DbCmdParty.CommandText = SQLPARTYMST;
                    AddParameter(DbCmdParty, "PREG_NO", RegNo);
                    dtNSEParty = GetDataTable(DbCmdParty);
                    DataRow DrNSEParty = null;
                    if (dtNSEParty.Rows.Count != 0)
                    {
                        DrNSEParty = dtNSEParty.Rows[0];
                        SQLPARTYMST = null;
                        IDbCommand DbCmdCLIENTDETAIL = CreateCommand();
                        // CLIENTDETAIL is keyed here by client code and exchange "COMM". A row
                        // already present means nothing is inserted.
                        SQLPARTYMST = "SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE=:PCLIENTCODE AND EXCHANGE=:PEXCHANGE";
                        DbCmdCLIENTDETAIL.CommandText = SQLPARTYMST;
                        AddParameter(DbCmdCLIENTDETAIL, "PEXCHANGE", "COMM");
                        AddParameter(DbCmdCLIENTDETAIL, "PCLIENTCODE", GetDatabaseValue(DrNSEParty["CLIENT_CODE"], 20));
                        DataTable ddCLIENTDETAIL = GetDataTable(DbCmdCLIENTDETAIL);
                        // INSERTING IN CLIENTDETAIL
                        if (ddCLIENTDETAIL.Rows.Count == 0)
                        {
                            SQLPARTYMST = null;
                            DbCmdParty = null;
                            DbCmdParty = CreateCommand();
                            // CONTROLNO takes SYSDBSEQUENCE.NEXTVAL, and ISTRANSFER is fixed to
                            // "Y". The three dates pass through TO_DATE with 'DD-MM-YYYY'.
                            SQLPARTYMST = "INSERT INTO  CLIENTDETAIL ( CONTROLNO,TRCODE,CLIENTCODE,CLIENTNAME,EXCHANGE,ACTDATE,RMCODE,RMSHARE,INTRODCODE,INTRODSHARE,IPADDRESS,CUSER,ISTRANSFER ,STARTDATE,ENDDATE)\r\n ";
                            SQLPARTYMST += "VALUES ( SYSDBSEQUENCE.NEXTVAL,:PTRCODE,:PCLIENTCODE,:PCLIENTNAME,:PEXCHANGE,TO_DATE(:PACTDATE,'DD-MM-YYYY'),:PRMCODE,:PRMSHARE,:PINTRODCODE,:PINTRODSHARE,:PIPADDRESS,:PCUSER,:PISTRANSFER ,TO_DATE(:PSTARTDATE,'DD-MM-YYYY'),TO_DATE(:PENDDATE,'DD-MM-YYYY'))\r\n ";
                            DbCmdParty.CommandText = SQLPARTYMST;
                            AddParameter(DbCmdParty, "PTRCODE", GetDatabaseValue(DrNSEParty["CLIENT_CODE"], 20));
                            AddParameter(DbCmdParty, "PCLIENTCODE", GetDatabaseValue(DrNSEParty["CLIENT_CODE"], 20));
                            AddParameter(DbCmdParty, "PCLIENTNAME", GetDatabaseValue(DrNSEParty["CLIENTNAME"], 100));
                            AddParameter(DbCmdParty, "PEXCHANGE", "COMM");
                            AddParameter(DbCmdParty, "PRMCODE", GetDatabaseValue(DrNSEParty["RM_BACODE"], 20));
                            AddParameter(DbCmdParty, "PRMSHARE", GetDatabaseValue(DrNSEParty["RM_BACODE_PER"], 20));
                            AddParameter(DbCmdParty, "PINTRODCODE", GetDatabaseValue(DrNSEParty["INTRO_CODE"], 20));
                            AddParameter(DbCmdParty, "PINTRODSHARE", GetDatabaseValue(DrNSEParty["INTRO_CODE_PER"], 20));
                            AddParameter(DbCmdParty, "PIPADDRESS", GetDatabaseValue(DrNSEParty["MACHINEIP"], 100));
                            AddParameter(DbCmdParty, "PCUSER", GetDatabaseValue(DrNSEParty["ADD_USERID"], 100));
                            AddParameter(DbCmdParty, "PISTRANSFER", "Y");
                            // The start and activation dates both come from the KYC entry time.
                            // The end date is the fixed 31 December 2999, formatted the same way.
                            AddParameter(DbCmdParty, "PSTARTDATE", GetDatabaseValue(DrNSEParty["ENTRYDATETIME"], GlobalVariable.DateFormat));
                            AddParameter(DbCmdParty, "PACTDATE", GetDatabaseValue(DrNSEParty["ENTRYDATETIME"], GlobalVariable.DateFormat));
                            AddParameter(DbCmdParty, "PENDDATE", GetDatabaseValue(new DateTime(2999, 12, 31), GlobalVariable.DateFormat));
                            ExecuteNonQuery(DbCmdParty);
                        }
                    }
                    // INSERT INTO  CLIENTDETAIL IN SYSM : END
                    dtNSEParty = null;
                    DbCmdParty = null;


                    DbCmdParty = CreateCommand();
                    // Lists active exchanges (EXCH_STATUS 'Y') under parent code '04' for this
                    // registration, and only when the KYC row's SEGMENT_TYPE is '02'. Each row
                    // carries the exchange description and the truncated activation date.
                    SQLPARTYMST = " SELECT A.REG_NO,B.CLIENT_CODE,C.DES, TRUNC (A.ACTIVE_DATE) ACTDATE  FROM KYC_CLIENT_SEGMENTS A, KYC_MASTER B, KYC_CODES C WHERE A.REG_NO=B.REG_NO AND B.SEGMENT_TYPE='02' AND A.EXCH=C.CODE AND C.TYPE='01' AND C.PCODE='04' AND A.REG_NO=:PREG_NO AND A.EXCH_STATUS='Y' ";
                    DbCmdParty.CommandText = SQLPARTYMST;
                    AddParameter(DbCmdParty, "PREG_NO", REGNO);
                    dtPartyMstFIXES = GetDataTable(DbCmdParty);
                    if (dtPartyMstFIXES.Rows.Count != 0)
                    {
                        foreach (DataRow Dr1 in dtPartyMstFIXES.Rows)
                        {
                            // ACTDATE comes from TRUNC(ACTIVE_DATE). A null value becomes
                            // DateTime.MinValue.
                            DateTime ACTIVEDATE = Dr1["ACTDATE"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Dr1["ACTDATE"]);
                            String EXCHCODE = Dr1["DES"].ToString();
                            // The exchange description, not its code, is passed as the exchange
                            // argument, once for each active exchange row.
                            updateCOMPARTYMSTFIXES(ClientCode, EXCHCODE, ACTIVEDATE);
                        }
                    }
                }
                DbCmd = null;
                dtPartyMst = null;

                DbCmd = CreateCommand();
                // Reads the nine brokerage values with NVL so nulls become 0. The filter is client
                // code and segment type only, without the registration number, and only the first
                // row is used.
                DbCmd.CommandText = "SELECT NVL(BROK_COMNN_FIX,0)BROK_COMNN_FIX,NVL(BROK_COMNN_MIN,0)BROK_COMNN_MIN,NVL(BROK_COMNN_LOT,0)BROK_COMNN_LOT,NVL(BROK_COMDL_FIX,0)BROK_COMDL_FIX,NVL(BROK_COMDL_MIN,0)BROK_COMDL_MIN,NVL(BROK_COMDL_LOT,0)BROK_COMDL_LOT, NVL(BROK_COMOP_FIX,0)BROK_COMOP_FIX,NVL(BROK_COMOP_MIN,0)BROK_COMOP_MIN,NVL(BROK_COMOP_LOT,0)BROK_COMOP_LOT  FROM KYC_MASTER WHERE CLIENT_CODE = :PCLIENTCODE AND SEGMENT_TYPE=:STYPE";
                AddParameter(DbCmd, "PCLIENTCODE", ClientCode);
                AddParameter(DbCmd, "STYPE", scode);
                DrKYCMaster = null;
                dtPartyMst = GetDataTable(DbCmd);
                if (dtPartyMst.Rows.Count != 0)
                {
                    DrKYCMaster = dtPartyMst.Rows[0];
                    // Passes three groups of fix, min and lot values, each converted with
                    // StringtoInt, in the same order as the select list.
                    updateCommodityBrokrage(ClientCode, StringtoInt(DrKYCMaster["BROK_COMNN_FIX"].ToString()),
                        StringtoInt(DrKYCMaster["BROK_COMNN_MIN"].ToString()), StringtoInt(DrKYCMaster["BROK_COMNN_LOT"].ToString()),
                        StringtoInt(DrKYCMaster["BROK_COMDL_FIX"].ToString()), StringtoInt(DrKYCMaster["BROK_COMDL_MIN"].ToString()),
                        StringtoInt(DrKYCMaster["BROK_COMDL_LOT"].ToString()), StringtoInt(DrKYCMaster["BROK_COMOP_FIX"].ToString()),
                        StringtoInt(DrKYCMaster["BROK_COMOP_MIN"].ToString()), StringtoInt(DrKYCMaster["BROK_COMOP_LOT"].ToString()));
                }


                // Runs for every transfer that reached this point, with the caller's RegNo and
                // segment "02".
                updatesegmentDate(RegNo, "02");

                LOA_PAN = string.Empty;
                LOA_NAME = string.Empty;
                LOA_MOBILE = string.Empty;
                DbCmd = null;
                DbCmd = CreateCommand();
                // Nominee data is read from SYSADM.KYC_NOMINEEMASTER by registration number. Only
                // the first row is copied.
                DbCmd.CommandText = "SELECT * FROM SYSADM.KYC_NOMINEEMASTER WHERE REG_NO=:PREG_NO";
                AddParameter(DbCmd, "PREG_NO", RegNo);
                DataTable dtNOMINEE = GetDataTable(DbCmd);
                if (dtNOMINEE.Rows.Count > 0)
                {
                    DbCmd = null;
                    DbCmd = CreateCommand();
                    DbCmd.CommandText = "SELECT * FROM COMM.NOMINEE_DETAIL WHERE CODE=:PCODE";
                    AddParameter(DbCmd, "PCODE", ClientCode);
                    DataTable dtNSECode = GetDataTable(DbCmd);
                    // Inserts only when COMM.NOMINEE_DETAIL has no row for the client code, so an
                    // existing nominee is left unchanged.
                    if (dtNSECode.Rows.Count == 0)
                    {
                        String SQLSchemeDetail = String.Empty;
                        IDbCommand DbCmdNominee = CreateCommand();
                        SQLSchemeDetail = "INSERT INTO COMM.NOMINEE_DETAIL (CODE,NOM_FNAME,NOM_MNAME,NOM_LNAME,NOM_RELATIONSHIP,NOM_PANNO,NOM_DOB,NOM_ADD1,NOM_ADD2,NOM_ADD3,NOM_CITY,NOM_STATE,NOM_COUNTRY, \r\n";
                        SQLSchemeDetail += "NOM_PINCODE,NOM_PHNOS,NOM_GUR_FNAME,NOM_GUR_MNAME,NOM_GUR_LNAME,NOM_GUR_FHNAME,NOM_GUR_RELATIONSHIP,NOM_GUR_PANNO, \r\n";
                        SQLSchemeDetail += "NOM_GUR_ADD1,NOM_GUR_ADD2,NOM_GUR_ADD3,NOM_GUR_CITY,NOM_GUR_STATE,NOM_GUR_COUNTRY,NOM_GUR_PINCODE,NOM_GUR_PHNOS) VALUES \r\n";
                        SQLSchemeDetail += "(:PCODE,:PNOM_FNAME,:PNOM_MNAME,:PNOM_LNAME,:PNOM_RELATIONSHIP,:PNOM_PANNO,:PNOM_DOB,:PNOM_ADD1,:PNOM_ADD2,:PNOM_ADD3,:PNOM_CITY,:PNOM_STATE,:PNOM_COUNTRY, \r\n";
                        SQLSchemeDetail += ":PNOM_PINCODE,:PNOM_PHNOS,:PNOM_GUR_FNAME,:PNOM_GUR_MNAME,:PNOM_GUR_LNAME,:PNOM_GUR_FHNAME,:PNOM_GUR_RELATIONSHIP,:PNOM_GUR_PANNO, \r\n";
                        SQLSchemeDetail += ":PNOM_GUR_ADD1,:PNOM_GUR_ADD2,:PNOM_GUR_ADD3,:PNOM_GUR_CITY,:PNOM_GUR_STATE,:PNOM_GUR_COUNTRY,:PNOM_GUR_PINCODE,:PNOM_GUR_PHNOS) \r\n";
                        DbCmdNominee.CommandText = SQLSchemeDetail;
                        // Nominee Details
                        String NIFNM = "";
                        String NMNM = "";
                        String NLNM = "";
                        // The trimmed nominee name is split on single spaces. As with the client
                        // name, consecutive spaces produce empty words that take up positions.
                        String NOM_NAME = dtNOMINEE.Rows[0]["NOM_NAME"].ToString().Trim();
                        String[] NomineeNameParts = NOM_NAME.Split(' ');
                        int counter1 = 0;
                        foreach (string wrd in NomineeNameParts)
                        {
                            counter1 = counter1 + 1;
                            if (counter1 == 1) { NIFNM = wrd; }
                            if (counter1 == 2) { NMNM = wrd; }
                            // Words after the second make up the last name in their order. A
                            // two-word name ends as first plus last with an empty middle.
                            if (counter1 > 2)
                            {
                                NLNM = (NLNM + " " + wrd).Trim();
                            }
                            else if (counter1 == NomineeNameParts.Length)
                            { NLNM = NMNM; NMNM = ""; }

                        }

                        // Gardian Name
                        String NDGFNM = "";
                        String NDGMNM = "";
                        String NDGLNM = "";
                        // The guardian name is split by the same rule as the nominee name, so two
                        // words give a first and a last name with an empty middle.
                        String GRDN_NAME = dtNOMINEE.Rows[0]["GRDN_NAME"].ToString().Trim();
                        String[] GuardianNameParts = GRDN_NAME.Split(' ');
                        int y = 0;
                        foreach (string wrd in GuardianNameParts)
                        {
                            y = 1 + y;
                            if (y == 1) { NDGFNM = wrd; }
                            if (y == 2) { NDGMNM = wrd; }
                            if (y > 2)
                            {
                                NDGLNM = (NDGLNM + " " + wrd).Trim();
                            }
                            else if (y == GuardianNameParts.Length)
                            { NDGLNM = NDGMNM; NDGMNM = ""; }

                        }
                        //Nominee Address
                        String add1 = "";
                        String add2 = "";
                        String add3 = "";
                        String CITY = "";
                        String State = "";

                        // The nominee address is split on commas, and the first five parts fill
                        // address 1 to 3, city and state. Parts are not trimmed, so "12 Road,
                        // Area" gives " Area" with its leading space. Parts past the fifth are
                        // dropped, and a shorter address leaves the later fields empty.
                        String NOM_ADD = dtNOMINEE.Rows[0]["NOM_ADDRESS"].ToString().Trim();
                        String[] NomineeAddressParts = NOM_ADD.Split(',');
                        int b1 = 0;
                        foreach (string wrd in NomineeAddressParts)
                        {
                            b1 = 1 + b1;
                            if (b1 == 1) { add1 = wrd; }
                            if (b1 == 2) { add2 = wrd; }
                            if (b1 == 3) { add3 = wrd; }
                            if (b1 == 4) { CITY = wrd; }
                            if (b1 == 5) { State = wrd; }
                        }

                        AddParameter(DbCmdNominee, "PCODE", ClientCode);
                        AddParameter(DbCmdNominee, "PNOM_FNAME", NIFNM);
                        AddParameter(DbCmdNominee, "PNOM_MNAME", NMNM);
                        AddParameter(DbCmdNominee, "PNOM_LNAME", NLNM);
                        AddParameter(DbCmdNominee, "PNOM_RELATIONSHIP", GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_RELATIONS"], 21));
                        AddParameter(DbCmdNominee, "PNOM_PANNO", GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_PAN"], 21));

                        //Nominee DOB
                        String DOB = null;
                        // The nominee date of birth is bound as text without TO_DATE. A null or
                        // empty value is bound as an empty string.
                        DOB = GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_DOB"]);
                        if (string.IsNullOrEmpty(DOB))
                        {
                            DOB = string.Empty;
                        }
                        AddParameter(DbCmdNominee, "PNOM_DOB", DOB);


                        AddParameter(DbCmdNominee, "PNOM_ADD1", add1);
                        AddParameter(DbCmdNominee, "PNOM_ADD2", add2);
                        AddParameter(DbCmdNominee, "PNOM_ADD3", add3);
                        AddParameter(DbCmdNominee, "PNOM_CITY", CITY);
                        AddParameter(DbCmdNominee, "PNOM_STATE", State);
                        // Country is fixed to "India" for both nominee and guardian, whatever the
                        // source row holds.
                        AddParameter(DbCmdNominee, "PNOM_COUNTRY", "India");
                        AddParameter(DbCmdNominee, "PNOM_PINCODE", GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_PIN"], 21));
                        AddParameter(DbCmdNominee, "PNOM_PHNOS", GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_MOBILE"], 21));
                        // Gardian Details

                        AddParameter(DbCmdNominee, "PNOM_GUR_FNAME", NDGFNM);
                        AddParameter(DbCmdNominee, "PNOM_GUR_MNAME", NDGMNM);
                        AddParameter(DbCmdNominee, "PNOM_GUR_LNAME", NDGLNM);
                        // Guardian father or husband name is always bound empty.
                        AddParameter(DbCmdNominee, "PNOM_GUR_FHNAME", "");
                        AddParameter(DbCmdNominee, "PNOM_GUR_RELATIONSHIP", GetDatabaseValue(dtNOMINEE.Rows[0]["GRDN_RELATION"], 21));
                        AddParameter(DbCmdNominee, "PNOM_GUR_PANNO", GetDatabaseValue(dtNOMINEE.Rows[0]["NOM_PANGRD"], 21));


                        //Gardian Address
                        String gadd1 = "";
                        String gadd2 = "";
                        String gadd3 = "";
                        String gCITY = "";
                        String gState = "";

                        // The guardian address is split by the same comma rule as the nominee
                        // address.
                        String GRDN_ADD = dtNOMINEE.Rows[0]["GRDN_ADDRESS"].ToString().Trim();
                        String[] GuardianAddressParts = GRDN_ADD.Split(',');
                        int c = 0;
                        foreach (string wrd in GuardianAddressParts)
                        {
                            c = 1 + c;
                            if (c == 1) { gadd1 = wrd; }
                            if (c == 2) { gadd2 = wrd; }
                            if (c == 3) { gadd3 = wrd; }
                            if (c == 4) { gCITY = wrd; }
                            if (c == 5) { gState = wrd; }
                        }
                        AddParameter(DbCmdNominee, "PNOM_GUR_ADD1", gadd1);
                        AddParameter(DbCmdNominee, "PNOM_GUR_ADD2", gadd2);
                        AddParameter(DbCmdNominee, "PNOM_GUR_ADD3", gadd3);
                        AddParameter(DbCmdNominee, "PNOM_GUR_CITY", gCITY);
                        AddParameter(DbCmdNominee, "PNOM_GUR_STATE", gState);
                        AddParameter(DbCmdNominee, "PNOM_GUR_COUNTRY", "India");
                        AddParameter(DbCmdNominee, "PNOM_GUR_PINCODE", GetDatabaseValue(dtNOMINEE.Rows[0]["GRDN_PIN"], 21));
                        AddParameter(DbCmdNominee, "PNOM_GUR_PHNOS", GetDatabaseValue(dtNOMINEE.Rows[0]["GRDN_MOBILE"], 21));
                        ExecuteNonQuery(DbCmdNominee);
                    }
                }
            }
            else
            {
                // Missing KYC data produces this message and a false result, and no table is
                // touched.
                MessageBox.Show("Client Code " + ClientCode + " Not Found in KYC Master");
                return false;
            }
            // Reached after the full transfer. Every step whose guard found an existing row was
            // skipped without error.
            return true;
        }
    }
}
