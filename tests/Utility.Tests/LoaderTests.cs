/*
 * Tests for the Loader methods, which load delimited files into staging tables, and for the
 * ApiData upload button. Each test writes its rows with Database.DataFile, with the header line
 * first, and then calls one loader. It checks how headers, short lines and blank fields arrive,
 * and what the report tables receive. No transaction is opened here, so the tests that leave rows
 * behind empty the tables in a finally block.
 */
using System;
using Xunit;

namespace Utility.Tests
{
    public class LoaderTests
    {
        /// <summary>
        /// Only opens the connection; unlike the KYC tests, loads are not rolled back.
        /// </summary>
        public LoaderTests() { Database.Open(); }

        /// <summary>
        /// The fifteen column names of a holding file; the first line written to the file.
        /// </summary>
        const string HoldingHeader = "Sr No,Trading member PAN,Date,Demat account number,Account type,UCC,Client name,Client PAN,ISIN,Security/Commodity type,Name of commodities,Unit type,Pledge balance quantity,Free balance quantity,Total";

        [Fact]
        public void HoldingFileLoadsRecordsWithoutHeaderAndReportsThemToday()
        {
            // The second record stops after seven fields, to test how a short line loads.
            string file = Database.DataFile(HoldingHeader,
                "1,AAACS1234F,05/12/2026,1201090000012345,B,C001,RAVI KUMAR,ABCPK1234D,INE002A01018,EQ,,Shares,0,100,100",
                "2,AAACS1234F,05/12/2026,1201090000012346,B,C002,SITA DEVI");
            try
            {
                Loader.FileLoading(file);

                // Only two rows for three lines, so the header line is not loaded as a record.
                var rows = Database.Query("SELECT RECID, CNAME, ISIN, TOTAL FROM HOLDING_APIRECORD ORDER BY RECID").Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("RAVI KUMAR", rows[0]["CNAME"]);
                Assert.Equal("100", rows[0]["TOTAL"]);
                // The short line's missing last columns load as NULL (trailing nullcols).
                Assert.Equal("SITA DEVI", rows[1]["CNAME"]);
                Assert.Equal(DBNull.Value, rows[1]["ISIN"]);
                Assert.Equal(DBNull.Value, rows[1]["TOTAL"]);
                // The report table gets three rows stamped today against two loaded records.
                Assert.Equal(3m, Database.Query("SELECT COUNT(*) N FROM HOLDING_APIRECORD_REPORT WHERE TRUNC(ENTRYDATE) = TRUNC(SYSDATE)").Rows[0]["N"]);

                // The same file goes into the MSEI table, which also ends up with two records.
                Loader.MSEIFileLoading(file);
                Assert.Equal(2m, Database.Query("SELECT COUNT(*) N FROM HOLDING_APIRECORD_MSEI").Rows[0]["N"]);
            }
            finally
            {
                // Runs even if an assert fails, so the next run starts with empty holding tables,
                // including the MSEI report that no assert reads.
                Database.Execute("DELETE FROM HOLDING_APIRECORD");
                Database.Execute("DELETE FROM HOLDING_APIRECORD_REPORT");
                Database.Execute("DELETE FROM HOLDING_APIRECORD_MSEI");
                Database.Execute("DELETE FROM HOLDING_APIRECORD_MSEI_REPORT");
            }
        }

        [Fact]
        public void UploadWithNoFileLoadsNothingAndCountsZero()
        {
            // The form is disposed at the end of the block.
            using (var form = new ApiData())
            {
                // Controls.Find with true searches nested controls too; [0] fails if the control
                // is missing.
                form.Controls.Find("txtFilePath", true)[0].Text = "";
                // Runs the form's btnUpload_Click handler with an empty path.
                Database.Click(form, "btnUpload_Click");

                // With no file, the total label shows "0" rather than staying unset.
                Assert.Equal("0", form.Controls.Find("lblTotalHolding", true)[0].Text);
            }
        }

        [Fact]
        public void BankFilesLoadStampedAndCopiedToTheirReports()
        {
            // A six-day file, with one account and one balance per day column.
            string six = Database.DataFile("Bank Account No,IFSC,Bank Account Type,30-11-2026,01-12-2026,02-12-2026,03-12-2026,04-12-2026,05-12-2026",
                "50100012345678,HDFC0000123,Current,1500000.50,1400000,1300000,1200000,1100000,1000000");
            // A one-day file with two accounts.
            string one = Database.DataFile("Bank Account No,IFSC,Bank Account Type,05-12-2026",
                "50100012345678,HDFC0000123,Current,1000000", "000405012345,ICIC0000004,Current,30000");
            try
            {
                Loader.FileBankLoading(six);
                Loader.FileBankNewLoading(one);

                // The header row stays: the submit reads the day labels from it.
                var rows = Database.Query("SELECT * FROM EODBALANCE_UPLOAD ORDER BY IFSC").Rows;
                // Ordered by IFSC, the HDFC record comes before the header line, whose IFSC cell
                // is the word IFSC. So rows[1] is the header and its DAY6 holds the last day
                // label.
                Assert.Equal(2, rows.Count);
                Assert.Equal("05-12-2026", rows[1]["DAY6"]);
                // The balance is kept as text, exactly as in the file.
                Assert.Equal("1500000.50", rows[0]["DAY1"]);
                Assert.Equal(DateTime.Today, ((DateTime)rows[0]["UPLOAD_DATE"]).Date);
                // The report copy matches the upload table: header plus one record.
                Assert.Equal(2m, Database.Query("SELECT COUNT(*) N FROM EODBALANCE_UPLOAD_REPORT").Rows[0]["N"]);
                // Three rows means the one-day file's header and both accounts, each stamped with
                // an upload date.
                Assert.Equal(3m, Database.Query("SELECT COUNT(*) N FROM EODBALANCE_UPLOAD_REPORTNEW WHERE UPLOAD_DATE IS NOT NULL").Rows[0]["N"]);
            }
            finally
            {
                Database.Execute("DELETE FROM EODBALANCE_UPLOAD_REPORT");
                Database.Execute("DELETE FROM EODBALANCE_UPLOAD_REPORTNEW");
            }
        }

        [Fact]
        public void CashFileLoadsWithoutHeader()
        {
            string file = Database.DataFile("Trading member PAN,Date,UCC,Client PAN,Client name,Ledger A,Ledger B",
                "AAACS1234F,05-12-2026,C001,ABCPK1234D,RAVI KUMAR,1000,2000");

            // Has no cleanup, so another row left in the table would break Assert.Single.
            Loader.FileCashLoading(file);

            var rows = Database.Query("SELECT TMPAN, UCCB, FLEDGER_BAL_B, VALUE FROM CashAndCashEquivalent_Upload").Rows;
            Assert.Single(rows);
            Assert.Equal("C001", rows[0]["UCCB"]);
            // The Ledger B field goes to FLEDGER_BAL_B.
            Assert.Equal("2000", rows[0]["FLEDGER_BAL_B"]);
            // VALUE has no field in the file, so it stays NULL.
            Assert.Equal(DBNull.Value, rows[0]["VALUE"]);
        }

        [Fact]
        public void AllocationFilesLoadWithoutHeaderAndBlanksAsNull()
        {
            // The first record has a CP code of one space and empty filler fields. The second
            // stops after four fields.
            string file = Database.DataFile("CurrentDate,Segment,CMCode,TMCode,CPCode,CliCode,AccountType,Amount,Filler1,Filler2,Filler3,Filler4,Filler5,Filler6,Action",
                "14-12-2026,CM,M50001,90001, ,C001,C,100000,,,,,,,New",
                "14-12-2026,FO,M50001,90001");
            try
            {
                // Both lines after the header load, including the short one.
                Loader.FileAllocationLoading(file);
                Assert.Equal(2m, Database.Query("SELECT COUNT(*) N FROM CmiAllocation").Rows[0]["N"]);

                // Loads the same file again with an explicit column list, which uses different
                // capitals from the header.
                Loader.CmiAllocation1(file, "CurrentDate,Segment,CmCode,TmCode,CpCode,CliCode,AccountType,Amount,Filler1,Filler2,Filler3,Filler4,Filler5,Filler6,Action");

                // After the second load the table still holds two rows, not four. Ordered by
                // SEGMENT, CM comes before FO.
                var rows = Database.Query("SELECT * FROM CmiAllocation ORDER BY SEGMENT").Rows;
                Assert.Equal(2, rows.Count);
                // NULLIF (col = BLANKS): the blank CP code loads as NULL.
                Assert.Equal(DBNull.Value, rows[0]["CPCODE"]);
                // The amount is stored as text.
                Assert.Equal("100000", rows[0]["AMOUNT"]);
                // The short FO line has no Action field, so ACTION is NULL.
                Assert.Equal(DBNull.Value, rows[1]["ACTION"]);
            }
            finally
            {
                Database.Execute("DELETE FROM CmiAllocation");
            }
        }
    }
}
