/*
 * Tests the contract-note query screen by seeding rows for client CN1 on one trade day and reading
 * the DataTable the screen binds to its grid for a chosen table number. Row builds parameterised
 * INSERTs, and AddClient writes the client, contract, branch and parameter rows every test needs.
 * InTransaction shows the form, opens a transaction, seeds and runs the test, then rolls back so
 * that no row outlives it. The table numbers used select different results: 3 trade lines, 0 a
 * count, 2 the branch, 24 a day count and 44 the F&O bill.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// ContractNoteApi: one client's contract-note data for one day, its rows made in a
    /// transaction that is rolled back.
    /// </summary>
    public class ContractNoteTests
    {
        /// <summary>
        /// The trade day of every seeded row; it matches the txtdate text that Table types in.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 14);
        private static readonly DateTime Expiry = new DateTime(2026, 12, 31);

        /// <summary>
        /// Binds each value by position. For the values "CN1" and "BR1" it builds VALUES (:P0, :P1)
        /// and the arguments "P0", "CN1", "P1", "BR1", the name/value pairs that Database.Execute
        /// takes.
        /// </summary>
        private static void Row(string table, string columns, params object[] values)
        {
            var names = values.Select((v, i) => "P" + i).ToList();
            var args = names.SelectMany((n, i) => new[] { n, values[i] }).ToArray();
            // Table and column names are pasted into the SQL as given; only the values are bound.
            Database.Execute("INSERT INTO " + table + " (" + columns + ") VALUES (:" + string.Join(", :", names) + ")", args);
        }

        /// <summary>The client, the contract and the branch address of the notes.</summary>
        private static void AddClient()
        {
            Row("PARTYMST", "PAR_CODE, BRANCHIND", "CN1", "BR1");
            // The same party code also goes into the SYSADM and CURR party tables over the
            // SISLDATA link.
            Row("SYSADM.PARTYMST@SISLDATA", "PAR_CODE", "CN1");
            Row("CURR.CUPARTYMST@SISLDATA", "PAR_CODE", "CN1");
            Row("PARTYCONT_NEW", "PARTY_CD, PDATE, CONTNO", "CN1", Day, "C-77");
            // STCODE 27 has a STATEMST row only where a test adds one, which the branch test
            // relies on.
            Row("BRANCHMST", "CODE, ADD1, STCODE", "BR1", "1 MAIN ROAD", "27");
            // The clearing start date is 14 days before Day, which gives the 14 checked for table
            // 24.
            Row("PARAMETERS", "GSTIN, CLEARING_STARTDATE", "29HOGSTIN", new DateTime(2026, 11, 30));
        }

        private static DataTable Table(ContractNoteApi form, string no)
        {
            form.Controls.Find("txtcode", true)[0].Text = "CN1";
            form.Controls.Find("txtdate", true)[0].Text = "14-12-2026";
            form.Controls.Find("txtTable", true)[0].Text = no;
            ((Button)form.Controls.Find("btnSubmit", true)[0]).PerformClick();
            // Returns the grid's DataSource as the screen's result. PerformClick raises Click only
            // on a button that can be selected, so the form must be shown first.
            return (DataTable)((DataGridView)form.Controls.Find("datagrdReport", true)[0]).DataSource;
        }

        private static void InTransaction(Action<ContractNoteApi> test)
        {
            using (var form = new ContractNoteApi())
            {
                // Shown so that PerformClick in Table reaches the button.
                form.Show();
                GlobalFunctions.BeginTransaction();
                try
                {
                    AddClient();
                    test(form);
                }
                finally
                {
                    // Rolled back in finally, so a failing assertion still leaves the tables as
                    // they were for the next test.
                    GlobalFunctions.RollbackTransaction();
                }
            }
        }

        [Fact]
        public void SubmitShowsTheTradeLinesContractCountAndBranch()
        {
            InTransaction(form =>
            {
                // Gives state 27 its own GSTIN; the branch test without this row gets the
                // head-office value instead.
                Row("STATEMST", "STATEID, STATE_GSTIN", "27", "27STGSTIN");
                Row("SHAREMST", "SH_CODE, SH_NAME, ISINCODE", "S1", "RELIANCE INDUSTRIES", "INE002A01018");
                Row("SETTFILE", "SETTNO, NSESETTNO", "NN2026241", "2026241");
                // Two cash trades in one scrip: 10 bought at 100, then 5 sold at 110, with the
                // sale carried as a negative quantity.
                Row("TRNMAST", "TRN_CLIENTCD, TRN_DATE, TRN_SETTNO, TRN_SCRIP, TRN_TRNTYPE, TRN_TRDNO, TRN_TIME, TRN_QTY, TRN_MKTRATE", "CN1", Day, "NN2026241", "S1", "N", 1001, "09:20:01", 10, 100m);
                Row("TRNMAST", "TRN_CLIENTCD, TRN_DATE, TRN_SETTNO, TRN_SCRIP, TRN_TRNTYPE, TRN_TRDNO, TRN_TIME, TRN_QTY, TRN_MKTRATE", "CN1", Day, "NN2026241", "S1", "N", 1002, "10:20:01", -5, 110m);
                // A future with its day's price, an option without one.
                const string fo = "CLIENTCODE, TRADE_DATE, EXCHANGE, TRADENO, TRADE_TIME, TRADESTATUS, INSTRUMENT_TYPE, SYMBOL, SECURITYNAME, EXPIRYDATE, STRIKEPRICE, OPTIONTYPE, TRN_QTY, TRADEPRICE";
                // The future has no strike or option type; the price row below matches it on
                // exchange and contract name.
                Row("SYSADM.FOTRNMAST@SISLDATA", fo, "CN1", Day, "NFO", 2001, "11:00:01", "11", "FUTIDX", "NIFTY", "NIFTY", Expiry, null, null, 50, 24000m);
                Row("SYSADM.FOTRNMAST@SISLDATA", fo, "CN1", Day, "NFO", 2002, "11:30:01", "11", "OPTIDX", "NIFTY", "NIFTY", Expiry, 25000, "CE", -75, 120.5m);
                Row("SYSADM.FODAILYPRICE@SISLDATA", "WDATE, EXCHANGE, CONTNAME, CLOSPRICE", Day, "NFO", "NIFTY", 24100m);
                // A currency future of 2 at 83.25 with a multiplier of 1000.
                Row("CURR.CUTRNMAST@SISLDATA", "CLIENTCODE, TRADE_DATE, EXCHANGE, TRADENO, TRADE_TIME, TRADESTATUS, INSTRUMENT_TYPE, SYMBOL, SECURITYNAME, EXPIRYDATE, TRN_QTY, TRADEPRICE, MULTIPLIER",
                    "CN1", Day, "NSE", 3001, "12:00:01", "11", "FUTCUR", "USDINR", "USDINR", new DateTime(2026, 12, 29), 2, 83.25m, 1000m);

                var rows = Table(form, "3").Rows;
                // The expected order follows the exchange label, then the trade number.
                Assert.Equal(new[] { "NSE CD", "NSE CM", "NSE CM", "NSE FO", "NSE FO" }, rows.Cast<DataRow>().Select(r => (string)r["EXC"]));
                Assert.Equal(new[] { "3001", "1001", "1002", "2001", "2002" }, rows.Cast<DataRow>().Select(r => (string)r["TRADENO"]));
                Assert.Equal(new[] { "BUY", "BUY", "SELL", "BUY", "SELL" }, rows.Cast<DataRow>().Select(r => (string)r["BUYSALE"]));
                Assert.Equal(new[] { "Buy", "Buy", "Sell", "Buy", "Sell" }, rows.Cast<DataRow>().Select(r => (string)r["BUYSALE_NEW"]));
                // -166500 is 2 × 1000 × 83.25, negative for a buy.
                Assert.Equal(-166500m, rows[0]["TOTAL"]);
                // The scrip name is put in title case and followed by its ISIN in brackets.
                Assert.Equal("Reliance Industries-(INE002A01018)", rows[1]["SECNAME"]);
                // The sale of 5 at 110 gives a positive 550.
                Assert.Equal(550m, rows[2]["TOTAL"]);
                // The settlement NN2026241 is matched through SETTFILE to its NSESETTNO.
                Assert.Equal("2026241", rows[2]["NSESETTNO"]);
                Assert.Equal("NIFTY31DEC2026", rows[3]["SECNAME"]);
                Assert.Equal(24100m, rows[3]["CLOSPRICE"]);
                // The option's price row is missing (nvl(F1.STRIKEPRICE(+),0) and the other joins
                // find none): the line stays, with no closing price.
                Assert.Equal("NIFTY31DEC202625000CE", rows[4]["SECNAME"]);
                // A missing price reads as 0, not DBNull.
                Assert.Equal(0m, rows[4]["CLOSPRICE"]);

                // One PARTYCONT_NEW row was seeded for the client and day, and table 0 returns 1.
                Assert.Equal(1m, Table(form, "0").Rows[0][0]);
                var branch = Table(form, "2").Rows;
                Assert.Equal("1 MAIN ROAD", branch[0]["ADD1"]);
                // With the STATEMST row present, the branch takes its state's GSTIN.
                Assert.Equal("27STGSTIN", branch[0]["STGSTIN"]);
                // Days since the clearing start date.
                Assert.Equal(14m, Table(form, "24").Rows[0][0]);
            });
        }

        [Fact]
        public void TableNumberEmptyNotANumberOrPastTheLastIsToldAndClearsTheGrid()
        {
            using (var form = new ContractNoteApi())
            {
                form.Controls.Find("txtcode", true)[0].Text = "CN1";
                form.Controls.Find("txtdate", true)[0].Text = "14-12-2026";
                var grid = (DataGridView)form.Controls.Find("datagrdReport", true)[0];
                // Each value must be refused: empty, not a number, and one past the highest table,
                // 64.
                foreach (string no in new[] { "", "x", "65" })
                {
                    // A valid table 0 is shown first, so the grid has a DataSource that the bad
                    // number must clear. The form is not shown, hence Database.Click rather than
                    // PerformClick.
                    form.Controls.Find("txtTable", true)[0].Text = "0";
                    Database.Click(form, "btnSubmit_Click");
                    form.Controls.Find("txtTable", true)[0].Text = no;
                    // Dialogs wraps only the bad submit, so only its message is captured.
                    using (var dialogs = new Dialogs())
                    {
                        Database.Click(form, "btnSubmit_Click");
                        Assert.Equal(new[] { "Table No must be a number from 0 to 64" }, dialogs.Texts);
                    }
                    // The grid is emptied rather than keeping the earlier result.
                    Assert.Null(grid.DataSource);
                }
            }
        }

        [Fact]
        public void BranchWithoutStateRowKeepsItsAddressWithTheHeadOfficeGstin()
        {
            // b.stcode = s.STATEID(+): no STATEMST row for the branch's state.
            InTransaction(form =>
            {
                var branch = Table(form, "2").Rows;
                // The outer join still gives exactly one branch row.
                Assert.Single(branch);
                Assert.Equal("1 MAIN ROAD", branch[0]["ADD1"]);
                // With no state row, STGSTIN falls back to the GSTIN seeded in PARAMETERS.
                Assert.Equal("29HOGSTIN", branch[0]["STGSTIN"]);
            });
        }

        [Fact]
        public void FoBillTakesItsSttRowByUnqualifiedColumnsAndStaysWithoutOne()
        {
            // STTDATE(+), RECORDTYPE(+) and file_flag(+) belong to STTFILEFO ST, not FOBILL F.
            InTransaction(form =>
            {
                // The bill carries a NETAMT of -1000 and an STTAMT of 0.
                Row("SYSADM.FOBILL@SISLDATA", "CLIENTID, BDATE, NETAMT, STTAMT", "CN1", Day, -1000m, 0m);
                // An STT row for the same day and client with RECORDTYPE 20 and FILE_FLAG 1
                // carries 12.
                Row("SYSADM.STTFILEFO@SISLDATA", "STTDATE, CLIENTCODE, RECORDTYPE, TYPE, FILE_FLAG, TOTALSTT", Day, "CN1", "20", "E", "1", 12m);
                var bill = Table(form, "44").Rows;
                // -1012 is the bill's -1000 less the 12 of STT, and the STT itself is shown as
                // -12.
                Assert.Equal(-1012m, bill[0]["NET"]);
                Assert.Equal(-12m, bill[0]["STT"]);

                // With RECORDTYPE moved off 20, no STT row matches.
                Database.Execute("UPDATE SYSADM.STTFILEFO@SISLDATA SET RECORDTYPE = :PTYPE", "PTYPE", "30");
                bill = Table(form, "44").Rows;
                // The bill line is kept with its exchange; NET returns to the bill's -1000 and STT
                // is 0.
                Assert.Equal("NFO", bill[0]["EXC"]);
                Assert.Equal(-1000m, bill[0]["NET"]);
                Assert.Equal(0m, bill[0]["STT"]);
            });
        }
    }
}
