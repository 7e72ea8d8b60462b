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
        public NseTests() { Database.Open(); }

        public void Dispose()
        {
            Database.Execute("DELETE FROM HOLDING_APIRECORD");
            Database.Execute("DELETE FROM HOLDING_APIRECORD_REPORT");
        }

        const string HoldingHeader = "Sr No,Trading member PAN,Date,Demat account number,Account type,UCC,Client name,Client PAN,ISIN,Security/Commodity type,Name of commodities,Unit type,Pledge balance quantity,Free balance quantity,Total";

        static void Click(Form form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

        [Fact]
        public void HoldingSubmitSendsEveryRecordAndWritesTheirStatuses()
        {
            Loader.FileLoading(Database.DataFile(HoldingHeader,
                "1,AAACS1234F,01/12/2026,1201090000012345,B,C001,RAVI KUMAR,ABCPK1234D,INE002A01018,EQ,,Shares,0,100,100",
                "2,AAACS1234F,05/12/2026,1201090000012346,B,C002,SITA DEVI,BCDPS2345E,XYZ009A01021,EQ,,Shares,10,40,50",
                "3,AAACS1234F,05/12/2026,1201090000012347,B,C003,AMIT SHAH,CDEPS3456F,INE467B01029,EQ,,Shares,5,5,10"));

            using (var dialogs = new Dialogs())
            using (var form = new ApiData())
            {
                form.getdata();
                Assert.Contains("PARTIAL_SUBMISSION", dialogs.Texts.Last());
            }

            var rows = Database.Query("SELECT RECID, STATUS FROM HOLDING_APIRECORD_REPORT WHERE TRUNC(ENTRYDATE) = TRUNC(SYSDATE) ORDER BY RECID").Rows;
            Assert.Equal(new[] { "1", "2", "3" }, rows.Cast<System.Data.DataRow>().Select(r => (string)r["RECID"]));
            Assert.Equal(new[] { "601", "906", "601" }, rows.Cast<System.Data.DataRow>().Select(r => (string)r["STATUS"]));
            // The week runs from the earliest to the latest stored WDATE; the file is named by the latter.
            string json = File.ReadAllText(Path.Combine("Holding", "AAACS1234F_HS_12052026_01.txt"));
            Assert.StartsWith("{ \"memberPan\": \"AAACS1234F\", \"lastWeekDay\": \"05-12-2026\", \"weekDay\": \"01-12-2026\",\"holdingData\": [{ \"recId\": \"1\",", json);
            Assert.DoesNotContain("Trading member PAN", json);
        }

        [Fact]
        public void RefusedLoginShowsTheServiceRefusalAndSendsNothing()
        {
            Loader.FileLoading(Database.DataFile(HoldingHeader,
                "1,AAACS1234F,05/12/2026,1201090000012345,B,C001,RAVI KUMAR,ABCPK1234D,INE002A01018,EQ,,Shares,0,100,100"));
            // A run folder of its own, whose ApiUser.ini has the NSE member with another password.
            string run = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nse" + DateTime.Now.Ticks)).FullName;
            File.WriteAllLines("ApiUser.ini", File.ReadAllLines(Path.Combine(run, "ApiUser.ini")).Select(l => l.Replace("|Pass@1234|", "|Wrong@1234|")));
            try
            {
                using (var dialogs = new Dialogs())
                using (var form = new ApiData())
                {
                    form.getdata();
                    Assert.Equal(new[] { "INVALID_MEMBER_CODE_OR_LOGIN_ID_OR_PASSWORD", "Try Again" }, dialogs.Texts);
                }
            }
            finally
            {
                Environment.CurrentDirectory = run;
            }
        }

        [Fact]
        public void GetTokenFillsBothTokenBoxes()
        {
            using (var form = new ApiData())
            {
                Click(form, "btnToken_Click");

                string token = form.Controls.Find("txtToken", true)[0].Text;
                Assert.False(string.IsNullOrEmpty(token));
                Assert.Equal(token, form.Controls.Find("txtToken1", true)[0].Text);
            }
        }
    }
}
