/*
 * Drives the BEFS upload forms by calling their click handlers directly and recording every
 * message box they raise. Screen fills the exchange combo when one is given, the API type and the
 * file path. NewFile writes a one-account bank balance CSV whose name carries the current tick
 * count. The tests upload, submit and check the acknowledgement text, and one also checks the
 * answer to a second submit of the same file. The login test runs from its own temporary folder so
 * that the form reads a different ApiUserBSE.ini.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Utility.Tests
{
    /// <summary>The BSE BEFS screens against the exchanges' stand-in, with ApiUserBSE.ini of the build output.</summary>
    public class BseTests
    {
        /// <summary>Runs a form's handlers, answering each message box and returning its text.</summary>
        static List<string> Click(Form form, params string[] handlers)
        {
            // The list is taken before Dialogs is disposed at the end of the using block; the
            // tests index it as one text per message box in the order shown.
            using (var dialogs = new Dialogs())
            {
                // Handlers run in the given order on the same form, so what the upload leaves on
                // the form carries into the submit that follows.
                foreach (string handler in handlers)
                    Database.Click(form, handler);
                return dialogs.Texts;
            }
        }

        static Form Screen(Form form, string exchange, string type, string file)
        {
            // A null exchange leaves cmbExch untouched; the holding test passes null.
            if (exchange != null) form.Controls.Find("cmbExch", true)[0].Text = exchange;
            form.Controls.Find("cmbAPiTyp", true)[0].Text = type;
            form.Controls.Find("txtFilePath", true)[0].Text = file;
            return form;
        }

        /// <summary>A CSV with a name the stand-in has not seen yet.</summary>
        static string NewFile(string prefix)
        {
            // The tick count changes every 100 nanoseconds, so each call gives a new name and the
            // first submit in a run sends a name not sent before.
            string path = Path.Combine(Path.GetTempPath(), prefix + DateTime.Now.Ticks + ".csv");
            // A header row of column names ending in a balance date, then one account with its
            // balance.
            File.WriteAllLines(path, new[] { "Bank Account No,IFSC,Bank Account Type,05-12-2026", "50100012345678,HDFC0000123,Current,1000000" });
            return path;
        }

        [Fact]
        public void BseSubmitAcknowledgesTheFileThenAnswers905ForTheSameFile()
        {
            using (var form = Screen(new BSEApi(), null, "Holding", NewFile("HOLD_")))
            {
                // One upload, then two submits of the same file; the three message texts come back
                // in that order.
                var shown = Click(form, "btnUpload_Click", "btnAPIHolding_Click", "btnAPIHolding_Click");

                Assert.Equal("Holding File Uploaded", shown[0]);
                Assert.Matches("^File uploaded successfully. Your Acknowledge Id is [0-9]+$", shown[1]);
                // The second submit of the unchanged file is refused with the duplicate-file text.
                Assert.Equal("File already exists. Kindly upload new file or contact Administrator", shown[2]);
            }
        }

        [Fact]
        public void BseLoginWithAWrongPasscodeIsRefused()
        {
            // A run folder of its own whose ApiUserBSE.ini has the member with another passcode.
            string run = Environment.CurrentDirectory;
            // CurrentDirectory is process-wide; the finally puts it back so other tests find the
            // build output's ApiUserBSE.ini again.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bse" + DateTime.Now.Ticks)).FullName;
            // One pipe-separated line of four fields, the last of which is the wrong passcode.
            File.WriteAllText("ApiUserBSE.ini", "BSEUSER1|6001|Bse@1234|not-the-passcode");
            try
            {
                // The login handler shows exactly one message, the refusal text.
                using (var form = new BSEApi())
                    Assert.Equal(new[] { "INVALID_MEMBER_CODE_OR_LOGIN_ID_OR_PASSWORD" }, Click(form, "button1_Click"));
            }
            finally { Environment.CurrentDirectory = run; }
        }

        [Fact]
        public void MseiSubmitToBseAcknowledgesTheFile()
        {
            // This form needs the exchange chosen explicitly. With the type "Eod Balance", the
            // upload message names that type.
            using (var form = Screen(new MseiApi(), "BSE", "Eod Balance", NewFile("BANK_")))
            {
                var shown = Click(form, "btnUpload_Click", "btnAPIHolding_Click");

                Assert.Equal("Eod Balance File Uploaded", shown[0]);
                Assert.Matches("^File uploaded successfully. Your Acknowledge Id is [0-9]+$", shown[1]);
            }
        }
    }
}
