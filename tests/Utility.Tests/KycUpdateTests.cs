/*
 * Tests that apply an approved KDC_MASTER modification to client K10001's back-office masters
 * through the UpdateTo* methods of GlobalFunctions. Each test first builds the client's existing
 * party row with the KycTransferTests helpers and a Transfer* call. It then adds one or more
 * modification rows with their CHK* flags set, calls an update, and reads back the capital,
 * currency, commodity or depository tables. Everything runs inside the transaction opened in the
 * constructor, and Dispose rolls it back. This lets the tests reuse the same client code and
 * registration numbers.
 */
using System;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// An approved modification (KDC_MASTER with CHK* flags) pushed into the back offices for a
    /// client the KYC transfers made, each in a transaction rolled back after.
    /// </summary>
    public class KycUpdateTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this open, begin and code setup runs once
        /// per test and pairs with one rollback in Dispose.
        /// </summary>
        public KycUpdateTests()
        {
            Database.Open();
            GlobalFunctions.BeginTransaction();
            // Called after BeginTransaction so that any rows it writes fall under the rollback in
            // Dispose.
            KycTransferTests.Codes();
        }

        /// <summary>
        /// Undoes every insert and update the test made, including those the UpdateTo* methods
        /// made, so no rows carry over to the next test.
        /// </summary>
        public void Dispose() { GlobalFunctions.RollbackTransaction(); }

        /// <summary>
        /// The modification of client K10001: a new address, a new primary first bank (the
        /// second kept), a new nominee, new trading platforms; the named CHK* flags set.
        /// </summary>
        private static void Modification(string regNo, string segmentType, params string[] flags)
        {
            // The modification's own values all differ from the client's current ones. Bank 1 is
            // primary (BANKPRI '1'), DPID1 and DP_BEN_ID1 form the depository id, and CSTATE holds
            // a code rather than a state name. The asserts check these values to show which fields
            // were copied.
            Database.Execute("INSERT INTO KDC_MASTER (REG_NO, CLIENT_CODE, SEGMENT_TYPE, CLIENTNAME, AADHAR, CADD, CADD2, CCITY, CPIN, CSTATE, CCOUNTRY, " +
                "PADD, PCITY, PPIN, PSTATE, ADD_SAME, FATHER_NAME, GENDER, MARRITAL_STATUS, OCCUPATION, MOBILE, EMAIL, REL_MOBILE, REL_EMAIL, BANKPRI, " +
                "BANK_NAME1, BANK_ADDRESS1, BANK_ACNO1, BANK_ACTYPE1, BANK_MICR1, BANK_IFSC1, BANK_NAME2, BANK_ACNO2, BANK_ACTYPE2, BANK_IFSC2, " +
                "DP_PRIMERY, DPID1, DP_BEN_ID1, DP_TYPE1, TRD_IBT, ENTRYDATETIME, ADD_USERID) VALUES (:PREG_NO, 'K10001', :PSEG, 'RAHUL KUMAR SHARMA', '123412341234', " +
                "'45 LINK ROAD', 'MALAD WEST', 'MUMBAI', '400064', '27', '101', '45 LINK ROAD', 'MUMBAI', '400064', '27', 'Y', 'SURESH SHARMA', '01', '02', '02', " +
                "'9820012345', 'rahul@example.com', '01', '01', '1', 'ICICI BANK', 'MALAD WEST BRANCH, MUMBAI', '60100099998888', '01', '400229011', 'ICIC0000456', " +
                "'STATE BANK OF INDIA', '30012345678', '01', 'SBIN0000300', '1', '12081600', '00012345', '01', 'Y', DATE '2026-06-01', 'KDCUSER')",
                "PREG_NO", regNo, "PSEG", segmentType);
            // Each of the fifteen flags is written separately: 'Y' if the caller named it,
            // otherwise 'N'. For example, Modification("M10001", "01", "CHKADDRESS") sets
            // CHKADDRESS to 'Y' and the other fourteen to 'N'. Only names from this fixed list are
            // placed into the SQL text.
            foreach (var flag in new[] { "CHKADDRESS", "CHKEMAIL", "CHKMOBILE", "CHKBANK", "CHKNOMINEE", "CHKTRDPLTFM", "CHKEXCHANGE", "CHKDP",
                "CHKAADHAR", "CHKFATCA", "CHKLOA", "CHKPOA", "CHKACTIVE", "CHKCLOSER", "CHKBROKRAGE" })
                Database.Execute("UPDATE KDC_MASTER SET " + flag + " = :PFLAG WHERE REG_NO = :PREG_NO",
                    "PFLAG", Array.IndexOf(flags, flag) >= 0 ? "Y" : "N", "PREG_NO", regNo);
            // BENID is DPID1 followed by DP_BEN_ID1, and it is the CLIENTID that the depository
            // tests look up in the modify tables.
            Database.Execute("INSERT INTO KDC_REG (REG_NO, BENID) VALUES (:PREG_NO, '1208160000012345')", "PREG_NO", regNo);
            // Always one nominee row per registration. A test that needs no nominee, or a
            // different name, deletes or updates this row afterwards.
            Database.Execute("INSERT INTO KDC_NOMINEEMASTER (REG_NO, NOM_NAME, NOM_RELATIONS, NOM_DOB, NOM_ADDRESS, NOM_PIN, PERCNTAGE) " +
                "VALUES (:PREG_NO, 'ANITA SHARMA', '02', DATE '1960-01-10', '45 LINK ROAD,MALAD WEST,MUMBAI', '400064', 100)", "PREG_NO", regNo);
        }

        /// <summary>Client K10001 as the capital transfer made it.</summary>
        private static void CapitalClient()
        {
            // Leaves a PARTYMST row for K10001. The update tests need it, and UpdateToCapital
            // returns false without it.
            KycTransferTests.Client("R10001", "01", "0101");
            GlobalFunctions.TransferToCapital("K10001", "01", "R10001");
        }

        /// <summary>
        /// Client K10001 in the capital, currency and commodity masters, with a modification of
        /// segment 01 (M10001) and 02 (M10002) that sets the named flags.
        /// </summary>
        private static void EveryMaster(params string[] flags)
        {
            CapitalClient();
            // The currency row starts with a different bank account, so finding the modification's
            // account afterwards proves the update overwrote it.
            Database.Execute("INSERT INTO CURR.CUPARTYMST (PAR_CODE, PAR_NAME, BANKACNO1) VALUES ('K10001', 'RAHUL KUMAR SHARMA', '50100012345678')");
            KycTransferTests.Client("R10002", "02", "0401");
            GlobalFunctions.TransferToCommodity("K10001", "02", "R10002");
            // The two registrations must differ because both rows stay in KDC_MASTER and are
            // chosen by REG_NO.
            Modification("M10001", "01", flags);
            Modification("M10002", "02", flags);
        }

        /// <summary>A column of K10001's capital PARTYMST row.</summary>
        private static object Party(string column) => Database.Query("SELECT " + column + " FROM PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0][0];

        [Fact]
        public void UpdateToCapitalChangesAddressBankAndNomineeInCapitalAndCurrency()
        {
            CapitalClient();
            // Inserted with the old account so that the currency asserts below can only pass if
            // UpdateToCapital also writes CURR.CUPARTYMST.
            Database.Execute("INSERT INTO CURR.CUPARTYMST (PAR_CODE, PAR_NAME, BANKACNO1) VALUES ('K10001', 'RAHUL KUMAR SHARMA', '50100012345678')");
            Modification("M10001", "01", "CHKADDRESS", "CHKBANK", "CHKNOMINEE");

            // Returns true only when the party exists; the negative case is tested further down.
            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));

            var party = Database.Query("SELECT * FROM PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0];
            Assert.Equal("45 LINK ROAD", party["PAR_ADD1"]);
            Assert.Equal("60100099998888", party["BANKACNO1"]);
            // NOMIEE receives the nominee's full name, while NOMINEE_DETAIL receives only the
            // first word as NOM_FNAME.
            Assert.Equal("ANITA SHARMA", party["NOMIEE"]);
            Assert.Equal("ANITA", Database.Query("SELECT NOM_FNAME FROM NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0][0]);
            var currency = Database.Query("SELECT * FROM CURR.CUPARTYMST WHERE PAR_CODE = 'K10001'").Rows[0];
            Assert.Equal("45 LINK ROAD", currency["PAR_ADD1"]);
            Assert.Equal("60100099998888", currency["BANKACNO1"]);
            // The currency master also gets the IFSC of the primary bank, not just its account
            // number.
            Assert.Equal("ICIC0000456", currency["IFSCCODE"]);
        }

        [Fact]
        public void UpdateToCapitalWithBrokerageFlagGoesOnToTheOtherFlags()
        {
            CapitalClient();
            Modification("M10001", "01", "CHKBROKRAGE", "CHKTRDPLTFM", "CHKEXCHANGE", "CHKADDRESS");
            // This segment row has EXCH_STATUS 'Y'. The assert on CLIENTDETAIL below expects
            // exactly one CURR row to be created from it.
            Database.Execute("INSERT INTO KDC_CLIENT_SEGMENTS (REG_NO, SEGMENT, EXCH, EXCH_STATUS) VALUES ('M10001', '03', '01', 'Y')");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));

            // USERDEFINED17 is the column the brokerage flag is expected to set.
            Assert.Equal("Y", Database.Query("SELECT USERDEFINED17 FROM PARTYMST_USERDEF WHERE PARTY_CD = 'K10001'").Rows[0][0]);
            Assert.Single(Database.Query("SELECT * FROM CLIENTDETAIL WHERE CLIENTCODE = 'K10001' AND EXCHANGE = 'CURR'").Rows);
            // The first MASTER_UPDATE_CALLS row carries K10001, so the update recorded a call for
            // this party code.
            Assert.Equal("K10001", Database.Query("SELECT PCODE FROM MASTER_UPDATE_CALLS").Rows[0][0]);
            // The address change is applied too, which shows that handling CHKBROKRAGE does not
            // end the update early.
            Assert.Equal("45 LINK ROAD", Party("PAR_ADD1"));
        }

        [Fact]
        public void UpdateToCommodityWritesTheWholePrimaryBankOnTheMaster()
        {
            KycTransferTests.Client("R10002", "02", "0401");
            GlobalFunctions.TransferToCommodity("K10001", "02", "R10002");
            Modification("M10002", "02", "CHKADDRESS", "CHKBANK", "CHKNOMINEE");

            // The commodity update takes the commodity registration M10002; its segment '02' row
            // was built by TransferToCommodity.
            Assert.True(GlobalFunctions.UpdateToCommodity("K10001", "02", "M10002"));

            var party = Database.Query("SELECT * FROM COMM.PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0];
            Assert.Equal("45 LINK ROAD", party["PAR_ADD1"]);
            Assert.Equal("60100099998888", party["BANKACNO1"]);
            // Unlike the capital test, this one also checks the bank name, because the commodity
            // master receives the whole primary bank.
            Assert.Equal("ICICI BANK", party["BANKNAME1"]);
            Assert.Equal("ANITA", Database.Query("SELECT NOM_FNAME FROM COMM.NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0][0]);
        }

        [Fact]
        public void UpdateToCdslRecordsTheModification()
        {
            Modification("M10003", "03", "CHKADDRESS", "CHKBANK", "CHKNOMINEE");

            // Takes no client code: the registration's KDC_REG BENID is the only link to the
            // depository row.
            Assert.True(GlobalFunctions.UpdateToCDSL("03", "M10003"));

            // Rows[0] requires the update to have inserted a modify row under the BENID written by
            // Modification.
            var row = Database.Query("SELECT * FROM SYSADM.PARTYMST_MODIFY@CDSLDATA WHERE CLIENTID = '1208160000012345'").Rows[0];
            Assert.Equal("45 LINK ROAD", row["LADD1"]);
            // KDC_MASTER holds CSTATE '27', yet LSTATE is expected as MH, so the state is
            // translated on its way to this table.
            Assert.Equal("MH", row["LSTATE"]);
            Assert.Equal("ANITA SHARMA", row["NNAME"]);
            Assert.Equal("60100099998888", row["DIVBANKAC"]);
        }

        [Fact]
        public void UpdateToNsdlRecordsTheModification()
        {
            Modification("M10003", "03", "CHKADDRESS", "CHKBANK");

            Assert.True(GlobalFunctions.UpdateToNSDL("03", "M10003"));

            var row = Database.Query("SELECT * FROM SYSADM.PARTYMST_MODIFY@DPDATA WHERE CLIENTID = '1208160000012345'").Rows[0];
            Assert.Equal("45 LINK ROAD", row["LADD1"]);
            // The NSDL table expects the full state name, where the CDSL table gets the short
            // form.
            Assert.Equal("MAHARASHTRA", row["STATE"]);
            Assert.Equal("60100099998888", row["BKACNO"]);
        }

        [Fact]
        public void UpdateOfAClientMissingFromThePartyMasterReturnsFalse()
        {
            Modification("M10001", "01", "CHKADDRESS", "CHKNOMINEE");
            Modification("M10002", "02", "CHKADDRESS", "CHKNOMINEE");

            // No Transfer* call ran, so neither master has a K10001 party row and both updates
            // report false.
            Assert.False(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));
            Assert.False(GlobalFunctions.UpdateToCommodity("K10001", "02", "M10002"));
            // Even with CHKNOMINEE set, no nominee detail is written before the missing party is
            // noticed.
            Assert.Empty(Database.Query("SELECT * FROM NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows);
        }

        [Fact]
        public void UpdateToCapitalSetsThePoaFlagOfARejectedPoaAndOfAPoaWithAPrimaryDp()
        {
            CapitalClient();
            Modification("M10001", "01", "CHKPOA");
            // Rejected POA: with only CHKPOA set, POAFLAG is expected to be 'N'.
            Database.Execute("UPDATE KDC_MASTER SET POA_STATUS = 'Reject', POAID = '1208160000000001' WHERE REG_NO = 'M10001'");
            Modification("M10002", "01", "CHKPOA", "CHKDP");
            Database.Execute("UPDATE KDC_MASTER SET POA_STATUS = 'Accept', POAID = '1208160000000001' WHERE REG_NO = 'M10002'");

            // The two updates run in this order and each assert comes right after its own call,
            // because the second update overwrites POAFLAG.
            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));
            Assert.Equal("N", Party("POAFLAG"));
            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10002"));
            Assert.Equal("Y", Party("POAFLAG"));
        }

        [Fact]
        public void UpdateToCapitalKeepsTheFirstOfTwoNewBanksPrimary()
        {
            CapitalClient();
            Modification("M10001", "01", "CHKBANK");
            // Both banks are now unknown to the capital master, so the update has two new accounts
            // to add.
            Database.Execute("UPDATE KDC_MASTER SET BANK_ACNO2 = '30099999999' WHERE REG_NO = 'M10001'");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));

            Assert.Equal("60100099998888", Party("BANKACNO1"));
            // The second account gets a BANKDETAILS row with a null SLNO, while the first keeps
            // the primary place in PARTYMST.
            Assert.Equal(DBNull.Value, Database.Query("SELECT SLNO FROM BANKDETAILS WHERE BANKACNO = '30099999999'").Rows[0][0]);
        }

        [Fact]
        public void SecondBankOnFileMadePrimaryReachesCapitalCurrencyAndCommodity()
        {
            EveryMaster("CHKBANK");
            // Has no WHERE clause, so both M10001 and M10002 switch their primary to bank 2.
            Database.Execute("UPDATE KDC_MASTER SET BANKPRI = '2'");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));
            Assert.True(GlobalFunctions.UpdateToCommodity("K10001", "02", "M10002"));

            // All three masters must end up with bank 2's account as BANKACNO1, replacing both the
            // transferred bank and the currency row's old account.
            foreach (var master in new[] { "PARTYMST", "CURR.CUPARTYMST", "COMM.PARTYMST" })
                Assert.Equal("30012345678", Database.Query("SELECT BANKACNO1 FROM " + master + " WHERE PAR_CODE = 'K10001'").Rows[0][0]);
        }

        [Fact]
        public void UpdateToCapitalWithTheEmailFlagAloneSetsTheEmailMobileRelation()
        {
            CapitalClient();
            Modification("M10001", "01", "CHKEMAIL");
            // REL_MOBILE stays '01' from Modification, and only REL_EMAIL changes.
            Database.Execute("UPDATE KDC_MASTER SET REL_EMAIL = '02' WHERE REG_NO = 'M10001'");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));

            // EMUL_NAME is built from both relations, 'M' + REL_MOBILE + 'E' + REL_EMAIL. That
            // gives M01E02, even though CHKMOBILE was not set.
            Assert.Equal("M01E02", Party("EMUL_NAME"));
        }

        [Fact]
        public void NomineeChangeWithoutANomineeRowClearsTheNomineeInCapitalAndCdsl()
        {
            CapitalClient();
            Modification("M10001", "01", "CHKNOMINEE");
            Modification("M10003", "03", "CHKNOMINEE");
            // Removes the nominee rows of both registrations, so the flag is set but no nominee
            // row is left.
            Database.Execute("DELETE FROM KDC_NOMINEEMASTER");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));
            Assert.True(GlobalFunctions.UpdateToCDSL("03", "M10003"));

            // Capital stores a single space when there is no nominee, while CDSL stores NULL.
            Assert.Equal(" ", Party("NOMIEE"));
            Assert.Equal(DBNull.Value, Database.Query("SELECT NNAME FROM SYSADM.PARTYMST_MODIFY@CDSLDATA WHERE CLIENTID = '1208160000012345'").Rows[0][0]);
        }

        [Fact]
        public void NewNomineeOfFourWordsKeepsItsLastNameInOrderAndItsBirthDate()
        {
            EveryMaster("CHKNOMINEE");
            // Emptying the commodity nominee table makes UpdateToCommodity insert a new row
            // instead of updating one.
            Database.Execute("DELETE FROM COMM.NOMINEE_DETAIL");
            // Changes both registrations' nominee, since the statement has no WHERE clause.
            Database.Execute("UPDATE KDC_NOMINEEMASTER SET NOM_NAME = 'ANITA KUMARI DEVI SHARMA'");

            Assert.True(GlobalFunctions.UpdateToCapital("K10001", "01", "M10001"));
            Assert.True(GlobalFunctions.UpdateToCommodity("K10001", "02", "M10002"));

            // Splitting takes the first word as NOM_FNAME and keeps the remaining three words, in
            // order, as NOM_LNAME. The capital update is what fills the SYSADM and CURR schemas.
            foreach (var schema in new[] { "SYSADM", "CURR", "COMM" })
                Assert.Equal("KUMARI DEVI SHARMA", Database.Query("SELECT NOM_LNAME FROM " + schema + ".NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0][0]);
            // In the commodity table the birth date is stored as text with dashes, in
            // day-month-year order.
            Assert.Equal("10-01-1960", Database.Query("SELECT NOM_DOB FROM COMM.NOMINEE_DETAIL WHERE CODE = 'K10001'").Rows[0][0]);
        }

        [Fact]
        public void UpdateToCommodityWritesTheLoaTheLandlineAndANullOccupation()
        {
            KycTransferTests.Client("R10002", "02", "0401");
            GlobalFunctions.TransferToCommodity("K10001", "02", "R10002");
            Modification("M10002", "02", "CHKLOA", "CHKMOBILE");
            // Fills the LOA and landline columns and clears OCCUPATION, to test how the commodity
            // update handles a null.
            Database.Execute("UPDATE KDC_MASTER SET LOA_NAME = 'MEENA SHARMA', LOA_MOBILE = '9820099999', LOA_PAN = 'ABCPS9999M', " +
                "ISDSTD = '022', PHONENO = '28881234', OCCUPATION = NULL WHERE REG_NO = 'M10002'");

            Assert.True(GlobalFunctions.UpdateToCommodity("K10001", "02", "M10002"));

            Assert.Equal("MEENA SHARMA", Database.Query("SELECT USERDEFINED29 FROM COMM.PARTYMST_USERDEF WHERE PARTY_CD = 'K10001'").Rows[0][0]);
            var party = Database.Query("SELECT * FROM COMM.PARTYMST WHERE PAR_CODE = 'K10001'").Rows[0];
            // PHONENO and ISDSTD go to separate columns, PHNOS and STDCODE, not a joined number.
            Assert.Equal("28881234", party["PHNOS"]);
            Assert.Equal("022", party["STDCODE"]);
            // A null occupation is written as NOT CATEGORISED rather than left empty.
            Assert.Equal("NOT CATEGORISED", party["OCC_ICEX"]);
        }

        [Fact]
        public void UnknownRegistrationIsReportedForCdslAndNsdl()
        {
            // Dialogs gathers the messages shown while it is in scope; Texts lists them in order.
            using (var dialogs = new Dialogs())
            {
                Assert.False(GlobalFunctions.UpdateToCDSL("03", "M19999"));
                Assert.False(GlobalFunctions.UpdateToNSDL("03", "M19999"));

                // M19999 was never inserted, so each call reports it once and returns false,
                // giving two identical texts.
                Assert.Equal(new[] { "Registration M19999 Not Found in KDC Master", "Registration M19999 Not Found in KDC Master" }, dialogs.Texts);
            }
        }
    }
}
