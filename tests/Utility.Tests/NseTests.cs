/*
 * xUnit tests that drive the ApiData, NSEApi and MseiApi forms through their button handlers and
 * public methods, then check the messages shown, the status rows written to the database, the
 * files left in relative folders and how often the exchange service accepted each upload. Each
 * test seeds its input, either through Loader into the database or as a CSV in the temp folder,
 * and then opens a form inside a Dialogs scope whose Texts the assertions read. The constructor
 * opens the database and Dispose empties the four tables the tests fill. Relative paths such as
 * Holding, Bank, CASH, NSECASH and ApiUser.ini all resolve against the current directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Utility.Tests
{
    /// <summary>ApiData's NSE jobs against the exchanges' stand-in.</summary>
    public class NseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the database is opened before each test
        /// and Dispose runs after each one.
        /// </summary>
        public NseTests() { Database.Open(); }

        /// <summary>
        /// Emptying these tables after each test stops one test's status rows from matching another
        /// test's queries on today's date.
        /// </summary>
        public void Dispose()
        {
            Database.Execute("DELETE FROM HOLDING_APIRECORD");
            Database.Execute("DELETE FROM HOLDING_APIRECORD_REPORT");
            Database.Execute("DELETE FROM EODBALANCE_UPLOAD_REPORT");
            Database.Execute("DELETE FROM EODBALANCE_UPLOAD_REPORTNEW");
        }

        /// <summary>
        /// Root of the folder the exchange service writes to, taken from UTILITY_STUBS and
        /// otherwise from the fixed default.
        /// </summary>
        static readonly string Store = Path.Combine(Environment.GetEnvironmentVariable("UTILITY_STUBS") ?? "/tmp/utility-stubs", "exchanges");

        /// <summary>How many times the stand-in has accepted a file of this name for the service.</summary>
        static int Accepted(string service, string name)
        {
            string log = Path.Combine(Store, "accepted.log");
            // A missing log counts as zero. Matching on the line's end with a leading space means
            // both the service and the file name must match as whole trailing fields. Callers
            // compare against a count taken before the call, so entries from earlier runs do not
            // matter.
            return File.Exists(log) ? File.ReadLines(log).Count(l => l.EndsWith(" " + service + " " + name)) : 0;
        }

        const string HoldingHeader = "Sr No,Trading member PAN,Date,Demat account number,Account type,UCC,Client name,Client PAN,ISIN,Security/Commodity type,Name of commodities,Unit type,Pledge balance quantity,Free balance quantity,Total";

        [Fact]
        public void HoldingSubmitSendsEveryRecordAndWritesTheirStatuses()
        {
            Loader.FileLoading(Database.DataFile(HoldingHeader,
                "1,AAACS1234F,30/11/2026,1201090000012345,B,C001,RAVI KUMAR,ABCPK1234D,INE002A01018,EQ,,Shares,0,100,100",
                "2,AAACS1234F,05/12/2026,1201090000012346,B,C002,SITA DEVI,BCDPS2345E,XYZ009A01021,EQ,,Shares,10,40,50",
                "3,AAACS1234F,05/12/2026,1201090000012347,B,C003,AMIT SHAH,CDEPS3456F,INE467B01029,EQ,,Shares,5,5,10"));
            // An earlier day's record under the same recId keeps its status.
            Database.Execute("INSERT INTO HOLDING_APIRECORD_REPORT (RECID, STATUS, ENTRYDATE) VALUES ('2', '601', :PDATE)", "PDATE", DateTime.Today.AddDays(-7));
            // The baseline count lets the later assertion require exactly one new acceptance.
            int sent = Accepted("nse-holding", "AAACS1234F_HS_12052026_01.txt.gz");

            using (var dialogs = new Dialogs())
            using (var form = new ApiData())
            {
                form.getdata();
                // Records 1 and 3 end with 601 and record 2 with 906, and the last message reports
                // PARTIAL_SUBMISSION.
                Assert.Contains("PARTIAL_SUBMISSION", dialogs.Texts.Last());
            }
            // All three records go out in one gzipped file. The latest WDATE, 05/12/2026, appears
            // as 12052026 in its name.
            Assert.Equal(sent + 1, Accepted("nse-holding", "AAACS1234F_HS_12052026_01.txt.gz"));
            // The week-old row for recId 2 still reads 601 even though today's row for the same
            // recId gets 906.
            Assert.Equal("601", Database.Query("SELECT STATUS FROM HOLDING_APIRECORD_REPORT WHERE ENTRYDATE < :PDATE", "PDATE", DateTime.Today).Rows[0]["STATUS"]);

            // TRUNC on both sides compares dates only, so today's rows match whatever time they
            // were written.
            var rows = Database.Query("SELECT RECID, STATUS FROM HOLDING_APIRECORD_REPORT WHERE TRUNC(ENTRYDATE) = TRUNC(SYSDATE) ORDER BY RECID").Rows;
            Assert.Equal(new[] { "1", "2", "3" }, rows.Cast<System.Data.DataRow>().Select(r => (string)r["RECID"]));
            Assert.Equal(new[] { "601", "906", "601" }, rows.Cast<System.Data.DataRow>().Select(r => (string)r["STATUS"]));
            // The week runs from the earliest to the latest stored WDATE, as dates across the month's
            // end; the file is named by the latter.
            string json = File.ReadAllText(Path.Combine("Holding", "AAACS1234F_HS_12052026_01.txt"));
            Assert.StartsWith("{ \"memberPan\": \"AAACS1234F\", \"lastWeekDay\": \"05-12-2026\", \"weekDay\": \"30-11-2026\",\"holdingData\": [{ \"recId\": \"1\",", json);
            // The CSV header row is not carried into the JSON as a record.
            Assert.DoesNotContain("Trading member PAN", json);
        }

        [Fact]
        public void RefusedLoginShowsTheServiceRefusalAndSendsNothing()
        {
            Loader.FileLoading(Database.DataFile(HoldingHeader,
                "1,AAACS1234F,05/12/2026,1201090000012345,B,C001,RAVI KUMAR,ABCPK1234D,INE002A01018,EQ,,Shares,0,100,100"));
            // A run folder of its own, whose ApiUser.ini has the NSE member with another password.
            string run = Environment.CurrentDirectory;
            // The tick count makes the folder new on every run, so no earlier ApiUser.ini can be
            // picked up.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nse" + DateTime.Now.Ticks)).FullName;
            // Only the password field of the NSE line changes. Every other line is copied as it
            // is.
            File.WriteAllLines("ApiUser.ini", File.ReadAllLines(Path.Combine(run, "ApiUser.ini")).Select(l => l.Replace("|Pass@1234|", "|Wrong@1234|")));
            try
            {
                using (var dialogs = new Dialogs())
                using (var form = new ApiData())
                {
                    form.getdata();
                    // Exactly these two messages appear, so no submission step runs after the
                    // refusal.
                    Assert.Equal(new[] { "INVALID_MEMBER_CODE_OR_LOGIN_ID_OR_PASSWORD", "Try Again" }, dialogs.Texts);
                }
            }
            finally
            {
                // Restoring the directory in finally keeps later tests resolving their relative
                // folders even if an assertion above fails.
                Environment.CurrentDirectory = run;
            }
        }

        [Fact]
        public void GetTokenFillsBothTokenBoxes()
        {
            using (var form = new ApiData())
            {
                Database.Click(form, "btnToken_Click");

                string token = form.Controls.Find("txtToken", true)[0].Text;
                Assert.False(string.IsNullOrEmpty(token));
                // Both boxes must hold the same non-empty value, because the bank submit reads
                // txtToken1.
                Assert.Equal(token, form.Controls.Find("txtToken1", true)[0].Text);
            }
        }
    
        [Fact]
        public void BankSubmitWritesEachAccountsStatusAndRefusesAWrongToken()
        {
            // The six date columns become per-day balances. The last one, 05-12-2026, gives the
            // file name AAACS1234F_BA_05122026.
            Loader.FileBankLoading(Database.DataFile("Bank Account No,IFSC,Bank Account Type,30-11-2026,01-12-2026,02-12-2026,03-12-2026,04-12-2026,05-12-2026",
                "50100012345678,HDFC0000123,Current,1500000.50,1400000,1300000,1200000,1100000,1000000",
                "000405012345,ICIC000004,Current,25000,26000,27000,28000,29000,30000"));
            // An earlier upload's row of the same account keeps its status.
            Database.Execute("INSERT INTO EODBALANCE_UPLOAD_REPORT (BANCKACNO, IFSC, STATUS, UPLOAD_DATE) VALUES ('000405012345', 'ICIC0000004', 'Success', :PDATE)", "PDATE", DateTime.Today.AddDays(-1));
            int sent = Accepted("nse-bank", "AAACS1234F_BA_05122026.txt.gz");

            using (var dialogs = new Dialogs())
            using (var form = new ApiData())
            {
                Database.Click(form, "btnToken_Click");
                Database.Click(form, "btnAPIBank_Click");
                // The token comes from the first click, so the bank submit has one before it
                // sends.
                Assert.Equal(sent + 1, Accepted("nse-bank", "AAACS1234F_BA_05122026.txt.gz"));
                // Statuses that cannot be written: the error is shown.
                Database.Execute("ALTER TABLE EODBALANCE_UPLOAD_REPORT RENAME TO EODBALANCE_UPLOAD_OFF");
                // The finally restores the table name even when the click throws, so Dispose and
                // the queries below still find it.
                try { Database.Click(form, "btnAPIBank_Click"); }
                finally { Database.Execute("ALTER TABLE EODBALANCE_UPLOAD_OFF RENAME TO EODBALANCE_UPLOAD_REPORT"); }
                // Overwriting txtToken1 alone is enough to make the next submit fail the token
                // check.
                form.Controls.Find("txtToken1", true)[0].Text = "expired";
                Database.Click(form, "btnAPIBank_Click");

                // Three clicks give three messages, so each click shows exactly one.
                Assert.Equal(3, dialogs.Texts.Count);
                Assert.Equal("Successfully Submited", dialogs.Texts[0]);
                Assert.Contains("eodbalance_upload_report", dialogs.Texts[1].ToLower());
                Assert.Equal("Kindly check Auth token. Token is wrong or Token has expired", dialogs.Texts[2]);
            }
            // The rows are ordered as strings, so '000405012345' comes before '50100012345678'.
            // Rows whose IFSC holds the header text are excluded.
            var rows = Database.Query("SELECT BANCKACNO, STATUS FROM EODBALANCE_UPLOAD_REPORT WHERE IFSC != 'IFSC' AND UPLOAD_DATE >= :PDATE ORDER BY BANCKACNO", "PDATE", DateTime.Today).Rows;
            Assert.Equal("Invalid IFSC", rows[0]["STATUS"]);
            Assert.Equal("Success", rows[1]["STATUS"]);
            // Yesterday's row for the same account keeps Success and is not overwritten by today's
            // upload.
            Assert.Equal("Success", Database.Query("SELECT STATUS FROM EODBALANCE_UPLOAD_REPORT WHERE UPLOAD_DATE < :PDATE", "PDATE", DateTime.Today).Rows[0]["STATUS"]);
            // The gzipped upload stays in Bank after it is sent.
            Assert.True(File.Exists(Path.Combine("Bank", "AAACS1234F_BA_05122026.txt.gz")));
        }

        [Fact]
        public void CashSubmitSendsTheUploadedFileWithTheTypedTokenAndKeepsTheReply()
        {
            string file = Path.Combine(Path.GetTempPath(), "AAACS1234F_CE_05122026_01.csv");
            File.WriteAllLines(file, new[] { "Trading member PAN,Date,UCC,Client PAN,Client name,Ledger A", "AAACS1234F,05-12-2026,C001,ABCPK1234D,RAVI KUMAR,1000" });
            using (var dialogs = new Dialogs())
            using (var form = new ApiData())
            {
                form.Controls.Find("txtCashEq", true)[0].Text = file;
                Database.Click(form, "btnCashUpload_Click");
                // The file has a single data row under its header, and the label is expected to
                // read 1 after upload.
                Assert.Equal("1", form.Controls.Find("lblCash", true)[0].Text);
                Database.Click(form, "btnToken_Click");
                // The count is taken after the token is fetched and before getCashdata sends the
                // file.
                int sent = Accepted("nse-cash", "AAACS1234F_CE_05122026_01.csv.gz");
                form.getCashdata();

                Assert.Equal("Response File Downloaded", dialogs.Texts.Last());
                Assert.Equal(sent + 1, Accepted("nse-cash", "AAACS1234F_CE_05122026_01.csv.gz"));
            }
            // The service's reply is saved gzipped as CASH/success.csv.gz, and decompressing it
            // gives JSON starting with code 601.
            string reply = Encoding.UTF8.GetString(gzCompress.Decompress(File.ReadAllBytes(Path.Combine("CASH", "success.csv.gz"))));
            Assert.StartsWith("{\"Code\":\"601\"", reply);
        }

        [Fact]
        public void NseApiGetsItsTokenAndGeneratesTheBankFileKeyedByTheDayAndTheCashFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "AAACS1234F_BA_05122026.csv");
            File.WriteAllLines(file, new[] { "Bank Account No,IFSC,Bank Account Type,05-12-2026", "50100012345678,HDFC0000123,Current,1000000" });
            string cash = Path.Combine(Path.GetTempPath(), "AAACS1234F_CE_05122026_01.csv");
            File.WriteAllLines(cash, new[] { "Trading member PAN,Date,UCC,Client PAN,Client name,Ledger A", "AAACS1234F,05-12-2026,C001,ABCPK1234D,RAVI KUMAR,1000" });
            using (var dialogs = new Dialogs())
            using (var form = new NSEApi())
            {
                // The upload steps below need this token, so it is fetched first.
                Database.Click(form, "btnGetToken_Click");
                Assert.False(string.IsNullOrEmpty(form.Controls.Find("txtToken", true)[0].Text));

                form.Controls.Find("cmbAPiTyp", true)[0].Text = "Eod Balance";
                form.Controls.Find("txtFilePath", true)[0].Text = file;
                // The choice in cmbAPiTyp decides which file the same Upload and Submit buttons
                // handle. Each pair of clicks adds one upload message and one generation message.
                Database.Click(form, "btnUpload_Click");
                Database.Click(form, "btnAPIHolding_Click");
                // The cash file is gzipped where Upload staged it.
                form.Controls.Find("cmbAPiTyp", true)[0].Text = "Cash & Cash Equivalent";
                form.Controls.Find("txtFilePath", true)[0].Text = cash;
                Database.Click(form, "btnUpload_Click");
                Database.Click(form, "btnAPIHolding_Click");
                Assert.Equal(new[] { "Eod Balance File Uploaded", "Bank File Genrated", "Cash & Cash Equivalent File Uploaded", "Cash File Genrated" }, dialogs.Texts);
            }
            // The cash file is only compressed, so its decompressed bytes equal the source CSV
            // exactly.
            Assert.Equal(File.ReadAllBytes(cash), gzCompress.Decompress(File.ReadAllBytes(Path.Combine("NSECASH", "AAACS1234F_CE_05122026_01.csv.gz"))));
            string json = Encoding.UTF8.GetString(gzCompress.Decompress(File.ReadAllBytes(Path.Combine("Bank", "AAACS1234F_BA_05122026.txt.gz"))));
            // Each row becomes an object keyed by the header texts, with every value, including
            // the balance, written as a string.
            Assert.Equal("{\"BankBalanceData\":[{\"Bank Account No\":\"50100012345678\",\"IFSC\":\"HDFC0000123\",\"Bank Account Type\":\"Current\",\"05-12-2026\":\"1000000\"}]}", json);
        }

        [Fact]
        public void MseiEodSubmitToNseHasItsGoodAccountsKeptAndShowsTheAnswer()
        {
            // The tick count keeps the file name unique, so the copy the service keeps cannot be
            // left over from another run.
            string file = Path.Combine(Path.GetTempPath(), "BANK_" + DateTime.Now.Ticks + ".csv");
            File.WriteAllLines(file, new[] { "Bank Account No,IFSC,Bank Account Type,05-12-2026",
                "50100012345678,HDFC0000123,Current,1000000", "000405012345,ICIC000004,Current,30000" });
            using (var dialogs = new Dialogs())
            using (var form = new MseiApi())
            {
                // Choosing NSE in cmbExch sends MseiApi's Eod Balance upload to the nse-bank
                // service, which is where the kept copy is read below.
                form.Controls.Find("cmbExch", true)[0].Text = "NSE";
                form.Controls.Find("cmbAPiTyp", true)[0].Text = "Eod Balance";
                form.Controls.Find("txtFilePath", true)[0].Text = file;
                Database.Click(form, "btnUpload_Click");
                Database.Click(form, "btnAPIHolding_Click");
                // The service's answer is shown: the refused account with its status.
                Assert.Contains("\"IFSC\":\"ICIC000004\",\"Bank Account Type\":\"Current\",\"Status\":\"Invalid IFSC\"", dialogs.Texts.Last());
            }
            string kept = Path.Combine(Store, "nse-bank", Path.GetFileName(file));
            // The service keeps the header and only the accepted account. The refused account
            // appears in the message shown, not in the kept file.
            Assert.Equal(new[] { "Bank Account No,IFSC,Bank Account Type,05-12-2026", "50100012345678,HDFC0000123,Current,1000000" }, File.ReadAllLines(kept));
        }
    }
}
