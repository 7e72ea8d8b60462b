/*
 * Runs the KYC transfer routines of GlobalFunctions end to end against seeded rows. Each test gets
 * a fresh instance. Its constructor opens the database, begins a transaction and seeds code lists
 * and defaults through Codes, and Dispose rolls all of it back. A test adds one client through
 * Client, calls TransferToCapital, TransferToCommodity, TransferToCDSL or TransferToNSDL, and then
 * queries the target tables, including the COMM and CURR schemas and the CDSLDATA and DPDATA
 * database links. The last test repeats the transfers and checks that a second run only reports
 * the client and writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// The KYC transfer of a new individual client (one nominee, two bank accounts) into the
    /// capital, commodity, CDSL and NSDL back offices, each in a transaction rolled back after.
    /// </summary>
    public class KycTransferTests : IDisposable
    {
        /// <summary>
        /// The transaction starts before Codes, so the seeded rows are rolled back together with
        /// each test's own rows.
        /// </summary>
        public KycTransferTests()
        {
            Database.Open();
            GlobalFunctions.BeginTransaction();
            Codes();
        }

        /// <summary>
        /// xUnit calls Dispose after each test, which undoes everything since the constructor.
        /// </summary>
        public void Dispose() { GlobalFunctions.RollbackTransaction(); }

        /// <summary>The firm's code lists and defaults that the transfers read.</summary>
        internal static void Codes()
        {
            // Segments (type 01 without PCODE) and their exchanges, as the firm's code list has them.
            foreach (var seg in new[] { "01", "02", "03", "04" })
                Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, DES) VALUES ('01', :PCODE, :PDES)", "PCODE", seg, "PDES", "SEGMENT " + seg);
            // Each string is split by position into parent segment, code and exchange name:
            // 0201NFO gives PCODE 02, CODE 01 and DES NFO.
            foreach (var code in new[] { "0101NSE", "0102BSE", "0103MCX", "0104NSEM", "0105BSEM", "0201NFO", "0202BFO", "0203MFO",
                "0204NCOM", "0205BCOM", "0301NSE-SX", "0302BSE-SX", "0303MCX-SX", "0304USE-SX", "0401MCX", "0402NCDEX" })
                Database.Execute("INSERT INTO KYC_CODES (TYPE, PCODE, CODE, DES) VALUES ('01', :PPCODE, :PCODE, :PDES)",
                    "PPCODE", code.Substring(0, 2), "PCODE", code.Substring(2, 2), "PDES", code.Substring(4));
            // The client category; the country, state, address-proof and account-type lists come with sql/.
            Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, DES) VALUES ('02', '01', 'Individual')");
            // STATEID 27 is the state stored on the client rows below; the capital test expects
            // this row's NAME and CODE on the party.
            Database.Execute("INSERT INTO STATEMST (CODE, STATEID, NAME) VALUES ('MH', '27', 'MAHARASHTRA')");
            Database.Execute("INSERT INTO CITYSTATE (CODE, CITY, STATE) VALUES ('400', 'MUMBAI', 'MAHARASHTRA')");
            // A single default row each for the capital and commodity sides.
            Database.Execute("INSERT INTO ACCOUNTFIX (FOBROKUPTODEC, CAPBROKUPTODEC, CAPTURNTAX, RSTAX_CAPNSETAX, STAX_CAPSTAMP, FOSTAX, FOSTT, STKVARPER, MINDELVBROK) VALUES (2, 4, 'Y', 'Y', 'N', 'Y', 'Y', 20, 25)");
            Database.Execute("INSERT INTO COMM.ACFIXES (BROKDEC, CONTNOTE, TAX1) VALUES (2, 'Y', 'Y')");
        }

        /// <summary>An individual client's KYC row of a segment type, with its nominee, registration and segments.</summary>
        internal static void Client(string regNo, string segmentType, params string[] segments)
        {
            // The client code K10001 and the PAN are fixed, so every registration in a test maps
            // to the same client; only regNo and segmentType are bound. Both banks, one depository
            // account and the brokerage rates are filled in.
            Database.Execute("INSERT INTO KYC_MASTER (REG_NO, CLIENT_CODE, SEGMENT_TYPE, CLIENTNAME, PAN, AADHAR, CATEGORY, BRANCH_CODE, BRANCHIND, RMBA_CODE, INTRO_CODE, " +
                "CADD, CADD2, CADD3, CCITY, CPIN, CSTATE, CCOUNTRY, CADDPRF, PADD, PADD2, PADD3, PCITY, PPIN, PSTATE, PCOUNTRY, ADD_SAME, FATHER_NAME, MOTHER_NAME, CHQ_PRINT_NAME, " +
                "GENDER, MARRITAL_STATUS, NATIONALITY, DOB, OCCUPATION, ANNUAL_INCOME, NET_WORTH, NET_WORTH_ASON, POL_EXP_PERSON, FATKA_DECL, ECN_FLAG, RUNNING_AC, OPEN_DATE, " +
                "MOBILE, EMAIL, REL_MOBILE, REL_EMAIL, BANK_NAME1, BANK_ADDRESS1, BANKCITY1, BANKSTATE1, BANKPINCODE1, BANK_ACNO1, BANK_ACTYPE1, BANK_MICR1, BANK_IFSC1, " +
                "BANK_NAME2, BANK_ADDRESS2, BANK_ACNO2, BANK_ACTYPE2, BANK_MICR2, BANK_IFSC2, DPID1, DP_BEN_ID1, DP_TYPE1, POA_FLAG, TRD_ODIN, TRD_MOBILE, " +
                "BROK_EQNN_FIX, BROK_EQNN_MIN, BROK_EQDL_FIX, BROK_EQDL_MIN, BROK_FOFUT_FIX, BROK_FOOPT_FIX, BROK_COMNN_FIX, ENTRYDATETIME, MACHINEIP, ADD_USERID) VALUES (" +
                ":PREG_NO, 'K10001', :PSEG, 'RAHUL KUMAR SHARMA', 'ABCPS1234K', '123412341234', '01', 'HO', 'HO', 'RM01', 'IN01', " +
                "'12 MG ROAD', 'ANDHERI EAST', 'NEAR STATION', 'MUMBAI', '400069', '27', '101', '01', '12 MG ROAD', 'ANDHERI EAST', 'NEAR STATION', 'MUMBAI', '400069', '27', '101', 'Y', " +
                "'SURESH SHARMA', 'SUNITA SHARMA', 'RAHUL K SHARMA', '01', '02', '01', DATE '1985-06-15', '02', '03', 500000, DATE '2026-03-31', '01', 'Y', 'Y', 'Y', DATE '2026-05-04', " +
                "'9820012345', 'rahul@example.com', '01', '01', 'HDFC BANK', 'ANDHERI EAST BRANCH, MUMBAI', 'MUMBAI', 'MAHARASHTRA', '400069', '50100012345678', '01', '400240015', 'HDFC0000123', " +
                "'STATE BANK OF INDIA', 'FORT BRANCH, MUMBAI', '30012345678', '01', '400002001', 'SBIN0000300', '12081600', '00012345', '01', 'N', 'Y', 'Y', " +
                "0.05, 0.01, 0.5, 0.05, 0.05, 50, 0.02, DATE '2026-05-04', '10.0.0.5', 'KYCUSER')", "PREG_NO", regNo, "PSEG", segmentType);
            // The registration row, with the RM and introducer codes and their shares.
            Database.Execute("INSERT INTO KYC_REG (REG_NO, RM_BACODE, RM_BACODE_PER, INTRO_CODE, INTRO_CODE_PER) VALUES (:PREG_NO, 'RM01', '40', 'IN01', '10')", "PREG_NO", regNo);
            // One nominee at 100 percent, whose full name the transfers split or copy.
            Database.Execute("INSERT INTO KYC_NOMINEEMASTER (REG_NO, KYC_PAN, NOM_TYPE, NOM_NAME, NOM_RELATIONS, NOM_PAN, NOM_DOB, NOM_ADDRESS, NOM_CITY, NOM_STATE, NOM_PIN, NOM_MOBILE, NOM_MINOR, PERCNTAGE) " +
                "VALUES (:PREG_NO, 'ABCPS1234K', 'Nominee 1', 'PRIYA SHARMA', '01', 'ABCPS5678L', '20/02/1988', '12 MG ROAD,ANDHERI EAST,MUMBAI', 'MUMBAI', 'MAHARASHTRA', '400069', '9820054321', 'N', 100)",
                "PREG_NO", regNo);
            // Each segment string is a segment followed by an exchange code: 0101 gives SEGMENT 01
            // and EXCH 01, both active.
            foreach (var seg in segments)
                Database.Execute("INSERT INTO KYC_CLIENT_SEGMENTS (REG_NO, SEGMENT, EXCH, EXCH_STATUS, ACTIVE_DATE) VALUES (:PREG_NO, :PSEG, :PEXCH, 'Y', DATE '2026-05-04')",
                    "PREG_NO", regNo, "PSEG", seg.Substring(0, 2), "PEXCH", seg.Substring(2));
        }

        [Fact]
        public void TransferToCapitalWritesTheMasterAndBothBanks()
        {
            // Two exchanges under segment 01, plus one each under 02 and 03.
            Client("R10001", "01", "0101", "0102", "0201", "0301");

            Assert.True(GlobalFunctions.TransferToCapital("K10001", "01", "R10001"));

            var party = Database.Query("SELECT * FROM PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0];
            Assert.Equal("RAHUL KUMAR SHARMA", party["PAR_NAME"]);
            Assert.Equal("MAHARASHTRA", party["STATE"]);
            // STATE and STATECODE come from the STATEMST row whose STATEID is the client's state,
            // 27.
            Assert.Equal("MH", party["STATECODE"]);
            // UCICATG carries the description of category 01 from the type 02 codes.
            Assert.Equal("Individual", party["UCICATG"]);
            Assert.Equal("1110000000001", party["ACTIVEFLAG"].ToString().Substring(0, 13));
            // Bank 1 and bank 2 become two rows, ordered by SLNO.
            var banks = Database.Query("SELECT BANKACNO, IFCCODE, SLNO FROM BANKDETAILS WHERE CLIENTCODE = 'K10001' ORDER BY SLNO").Rows;
            Assert.Equal(2, banks.Count);
            Assert.Equal("50100012345678", banks[0]["BANKACNO"]);
            Assert.Equal("30012345678", banks[1]["BANKACNO"]);
            Assert.Equal("SBIN0000300", banks[1]["IFCCODE"]);
            // Only the first word of the nominee's name goes into NOM_FNAME.
            Assert.Equal("PRIYA", Database.Query("SELECT NOM_FNAME FROM NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0][0]);
            Assert.Equal(new DateTime(2000, 4, 1), Database.Query("SELECT MIN(DATEFR) FROM SLABMAST WHERE SLB_CLIENTCD = 'K10001'").Rows[0][0]);
            // Four brokerage slab rows are written to CURR.CUBROKSLAB for the client.
            Assert.Equal(4, Database.Query("SELECT * FROM CURR.CUBROKSLAB WHERE SLB_CLIENTCD = 'K10001'").Rows.Count);
            // The transfer moves the segments' ACTIVE_DATE to today.
            Assert.Equal(DateTime.Today, ((DateTime)Database.Query("SELECT MAX(ACTIVE_DATE) FROM KYC_CLIENT_SEGMENTS WHERE REG_NO = 'R10001'").Rows[0][0]).Date);
        }

        [Fact]
        public void TransferToCommodityWritesTheMasterItsMarginCopyAndBanks()
        {
            Client("R10002", "02", "0401");
            // Option brokerage by value (lot 0): its own minimum.
            Database.Execute("UPDATE KYC_MASTER SET BROK_COMOP_FIX = 50, BROK_COMOP_MIN = 20 WHERE REG_NO = 'R10002'");

            Assert.True(GlobalFunctions.TransferToCommodity("K10001", "02", "R10002"));

            // The commodity master gets the client plus a second party whose code has an M suffix.
            var parties = Database.Query("SELECT PAR_CODE, SHORTNM, PAR_NAME, STATE FROM COMM.PARTYMST ORDER BY PAR_CODE").Rows;
            Assert.Equal(2, parties.Count);
            Assert.Equal("K10001", parties[0]["SHORTNM"]);
            Assert.Equal("K10001M", parties[1]["PAR_CODE"]);
            Assert.Equal("MAHARASHTRA", parties[0]["STATE"]);
            Assert.Equal(2, Database.Query("SELECT * FROM COMM.BANKDETAILS WHERE CLIENTCODE = 'K10001'").Rows.Count);
            // The fixes row takes the exchange MCX from segment 0401 through the 04 code list.
            Assert.Equal("MCX", Database.Query("SELECT EXCHANGE FROM COMM.PARTYMST_FIXES WHERE PARTY_CD = 'K10001'").Rows[0][0]);
            // Every option slab row carries FIXMIN 20, taken from BROK_COMOP_MIN.
            Assert.Equal(new[] { 20.0 }, Database.Query("SELECT DISTINCT FIXMIN FROM COMM.COBROKSLAB WHERE SLB_CLIENTCD = 'K10001' AND SLB_INSTRUMENT = 'OPTFUT'").Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0])));
        }

        [Fact]
        public void TransferToCdslWritesTheAccountAndItsNominee()
        {
            // A depository transfer needs no segments.
            Client("R10003", "03");

            Assert.True(GlobalFunctions.TransferToCDSL("03", "R10003"));

            // The CDSL account is keyed by FORMNO, which is CDSL followed by the registration
            // number.
            var account = Database.Query("SELECT * FROM SYSADM.PARTYACCOUNT@CDSLDATA WHERE FORMNO = 'CDSLR10003'").Rows[0];
            // NAME holds only the first name; CSTATE joins the state code and name with a hyphen.
            Assert.Equal("RAHUL", account["NAME"]);
            Assert.Equal("MH-MAHARASHTRA", account["CSTATE"]);
            Assert.Equal("50100012345678", account["BKACNO"]);
            // The nominee row is found through the account's CONTROLNO.
            Assert.Equal("PRIYA SHARMA", Database.Query("SELECT NNAME FROM SYSADM.NOMINEE@CDSLDATA WHERE CONTROLNO = :PCONTROLNO", "PCONTROLNO", account["CONTROLNO"]).Rows[0][0]);
        }

        [Fact]
        public void TransferToNsdlWritesTheAccountAndItsNominee()
        {
            Client("R10004", "03");

            Assert.True(GlobalFunctions.TransferToNSDL("03", "R10004"));

            // NSDL keys its account by NSDL plus the registration number and keeps the full name.
            var account = Database.Query("SELECT * FROM SYSADM.ACCOUNTOPEN@DPDATA WHERE FORMNO = 'NSDLR10004'").Rows[0];
            Assert.Equal("RAHUL KUMAR SHARMA", account["FH_NAME"]);
            // City and state are combined as city(state).
            Assert.Equal("MUMBAI(MAHARASHTRA)", account["LOCAL_ADD4"]);
            Assert.Equal("PRIYA SHARMA", account["NG_NAME"]);
            // FIRST_NADD3 takes the third comma-separated part of the nominee's address.
            Assert.Equal("MUMBAI", Database.Query("SELECT FIRST_NADD3 FROM SYSADM.NOMINEE@DPDATA WHERE CLIENTID = 'NSDLR10004'").Rows[0][0]);
        }

        [Fact]
        public void TransferToCapitalDatesTheNseCommoditySegmentAndSplitsLongNomineeNames()
        {
            // Only segment 0204 under 02, so only the NCOM date is set.
            Client("R10001", "01", "0204");
            Database.Execute("UPDATE KYC_NOMINEEMASTER SET NOM_NAME = 'PRIYA KUMARI DEVI SHARMA', GRDN_NAME = 'SURESH KUMAR RAO SHARMA' WHERE REG_NO = 'R10001'");

            Assert.True(GlobalFunctions.TransferToCapital("K10001", "01", "R10001"));

            var personal = Database.Query("SELECT NCOM_DATE, BCOM_DATE FROM PERSONAL_DETAIL WHERE CODE = 'K10001'").Rows[0];
            // NCOM_DATE is the segment's ACTIVE_DATE, and BCOM_DATE stays null.
            Assert.Equal(new DateTime(2026, 5, 4), personal["NCOM_DATE"]);
            Assert.Equal(DBNull.Value, personal["BCOM_DATE"]);
            var nominee = Database.Query("SELECT NOM_FNAME, NOM_MNAME, NOM_LNAME, NOM_GUR_FNAME, NOM_GUR_MNAME, NOM_GUR_LNAME FROM NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0];
            // The first and second words fill the first and middle names; the rest stays together
            // as the last name.
            Assert.Equal(new object[] { "PRIYA", "KUMARI", "DEVI SHARMA", "SURESH", "KUMAR", "RAO SHARMA" }, nominee.ItemArray);
        }

        [Fact]
        public void UserDefinedRowOfAClientWithoutCapitalKycRowHasNoOptionalScheme()
        {
            // K20001 has no KYC_MASTER row, so the optional scheme lookup finds nothing.
            GlobalFunctions.updateUSERDEF("K20001", "Y", "N", "Y", "Y", "Y", "N", "Y", "Y");

            // USERDEFINED2 then holds N.
            Assert.Equal("N", Database.Query("SELECT USERDEFINED2 FROM PARTYMST_USERDEF WHERE PARTY_CD = 'K20001'").Rows[0][0]);
        }

        [Fact]
        public void TransferToCommodityTakesAnUndatedSegmentAndSplitsLongNomineeNames()
        {
            Client("R10002", "02", "0401");
            // A null ACTIVE_DATE must still give one PARTYMST_FIXES row.
            Database.Execute("UPDATE KYC_CLIENT_SEGMENTS SET ACTIVE_DATE = NULL WHERE REG_NO = 'R10002'");
            Database.Execute("UPDATE KYC_NOMINEEMASTER SET NOM_NAME = 'PRIYA KUMARI DEVI SHARMA', GRDN_NAME = 'SURESH KUMAR SHARMA' WHERE REG_NO = 'R10002'");

            Assert.True(GlobalFunctions.TransferToCommodity("K10001", "02", "R10002"));

            Assert.Single(Database.Query("SELECT * FROM COMM.PARTYMST_FIXES WHERE PARTY_CD = 'K10001'").Rows);
            var nominee = Database.Query("SELECT NOM_FNAME, NOM_MNAME, NOM_LNAME, NOM_GUR_FNAME, NOM_GUR_MNAME, NOM_GUR_LNAME FROM COMM.NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0];
            // A three-word guardian name leaves one word for the last name.
            Assert.Equal(new object[] { "PRIYA", "KUMARI", "DEVI SHARMA", "SURESH", "KUMAR", "SHARMA" }, nominee.ItemArray);
        }

        [Fact]
        public void TransferToNsdlWritesTheSecondAndThirdNominees()
        {
            Client("R10004", "03");
            foreach (var nominee in new[] { "Nominee 2|AMIT SHARMA|amit@example.com", "Nominee 3|NEHA SHARMA|neha@example.com" })
            {
                var parts = nominee.Split('|');
                // Nominees 2 and 3 at 25 percent each; :PEMAIL is bound once and fills both
                // NOM_EMAIL and GRDN_EMAIL.
                Database.Execute("INSERT INTO KYC_NOMINEEMASTER (REG_NO, NOM_TYPE, NOM_NAME, NOM_ADDRESS, NOM_EMAIL, GRDN_EMAIL, PERCNTAGE) " +
                    "VALUES ('R10004', :PTYPE, :PNAME, '12 MG ROAD,ANDHERI EAST,MUMBAI', :PEMAIL, :PEMAIL, 25)", "PTYPE", parts[0], "PNAME", parts[1], "PEMAIL", parts[2]);
            }

            Assert.True(GlobalFunctions.TransferToNSDL("03", "R10004"));

            var row = Database.Query("SELECT FIRST_NNAME, SEC_NNAME, SEC_NEMAIL, SEC_NGEMAIL, THIRD_NNAME, THIRD_NEMAIL, THIRD_NGEMAIL FROM SYSADM.NOMINEE@DPDATA WHERE CLIENTID = 'NSDLR10004'").Rows[0];
            // The three nominees fill the FIRST, SEC and THIRD columns in order, guardian emails
            // included.
            Assert.Equal(new object[] { "PRIYA SHARMA", "AMIT SHARMA", "amit@example.com", "amit@example.com", "NEHA SHARMA", "neha@example.com", "neha@example.com" }, row.ItemArray);
        }

        [Fact]
        public void AClientAlreadyTransferredIsReportedAndLeftAlone()
        {
            // Three registrations share the client code K10001.
            Client("R10001", "01", "0101");
            Client("R10002", "02", "0401");
            Client("R10003", "03");
            GlobalFunctions.TransferToCapital("K10001", "01", "R10001");
            GlobalFunctions.TransferToCommodity("K10001", "02", "R10002");
            GlobalFunctions.TransferToCDSL("03", "R10003");
            GlobalFunctions.TransferToNSDL("03", "R10003");
            // A visible edit, so that any rewrite of the master would show.
            Database.Execute("UPDATE PARTYMST SET PAR_NAME = 'EDITED' WHERE PAR_CODE = 'K10001'");

            // dialogs.Texts collects each message shown while it is alive, in order.
            using (var dialogs = new Dialogs())
            {
                // Repeated transfers return true but only report the existing client.
                Assert.True(GlobalFunctions.TransferToCapital("K10001", "01", "R10001"));
                Assert.True(GlobalFunctions.TransferToCommodity("K10001", "02", "R10002"));
                Assert.True(GlobalFunctions.TransferToCDSL("03", "R10003"));
                Assert.True(GlobalFunctions.TransferToNSDL("03", "R10003"));
                // An unknown client code returns false and shows its own message.
                Assert.False(GlobalFunctions.TransferToCapital("K99999", "01", "R10001"));

                Assert.Equal(5, dialogs.Texts.Count);
                Assert.Contains("Code Already Found in Backoffice", dialogs.Texts[0]);
                Assert.Contains("Code Already Found in  Commodity Backoffice", dialogs.Texts[1]);
                Assert.Contains("DP ID Already Found in Backoffice", dialogs.Texts[2]);
                Assert.Contains("DP ID Already Found in Backoffice", dialogs.Texts[3]);
                Assert.Contains("Client Code K99999 Not Found in KYC Master", dialogs.Texts[4]);
            }
            // The edit survives, and no extra bank, party or nominee rows appear.
            Assert.Equal("EDITED", Database.Query("SELECT PAR_NAME FROM PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0][0]);
            Assert.Equal(2, Database.Query("SELECT * FROM BANKDETAILS WHERE CLIENTCODE = 'K10001'").Rows.Count);
            Assert.Equal(2, Database.Query("SELECT * FROM COMM.PARTYMST").Rows.Count);
            Assert.Single(Database.Query("SELECT * FROM SYSADM.NOMINEE@CDSLDATA").Rows);
        }
    }
}
