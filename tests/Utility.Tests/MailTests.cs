/*
 * Tests for GlobalFunctions.sendMail, which looks up a registration and sends a notice through the
 * stub mail server. It also writes one row to KYC_EMAILLOG and one to KYC_MAILINGLOG. Received
 * reads the message back from the server's Maildir and parses it into a dictionary of headers and
 * body. Logged fetches the single matching log row. Each test opens a transaction before inserting
 * and rolls it back in finally, but it deletes the mail files it reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// KYC mail notices sent to the mail server that stubs/start runs; what it receives is read
    /// back from its Maildir (the envelope's recipients in X-RcptTo).
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// The branch's two coordinator addresses, joined with ", " exactly as they appear in Cc
        /// and in CCMAIL1.
        /// </summary>
        const string Coordinators = "coord1@brokerage.example, coord2@brokerage.example";

        public MailTests()
        {
            Database.Open();
            // Written to KYC_EMAILLOG.USER_ID, as the first test asserts.
            GlobalVariable.LoginUserID = "KYCDESK";
        }

        /// <summary>
        /// The headers and body of the one message whose subject names the registration, taken
        /// out of the folder.
        /// </summary>
        static Dictionary<string, string> Received(string regNo)
        {
            // Falls back to a fixed directory when UTILITY_STUBS is not set; the messages are
            // expected under mail/new.
            string dir = Path.Combine(Environment.GetEnvironmentVariable("UTILITY_STUBS") ?? "/tmp/utility-stubs", "mail", "new");
            // A message matches when any Subject line contains the registration number. Because
            // this is a plain Contains, R501 would also match R5010.
            var found = Directory.GetFiles(dir)
                .Where(f => File.ReadAllLines(f).Any(l => l.StartsWith("Subject:") && l.Contains(regNo))).ToList();
            Assert.Single(found);
            string text = File.ReadAllText(found[0]);
            // Deleting the file keeps a later run or lookup from finding the message twice.
            File.Delete(found[0]);
            // Headers and body are separated by the first blank line, after normalising CRLF to
            // LF. The limit of 2 keeps blank lines inside the body.
            string[] parts = text.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            var mail = new Dictionary<string, string> { ["Body"] = parts[1] };
            // Folded header lines, which continue with a space or tab, are joined back first. Then
            // each line is split at its first colon, and a repeated header keeps its last value.
            foreach (string line in parts[0].Replace("\n ", " ").Replace("\n\t", " ").Split('\n'))
                mail[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
            return mail;
        }

        static DataRow Logged(string table, string column, string value)
        {
            // Single fails unless exactly one log row matches, and the value is passed as a bind
            // parameter.
            return Database.Query("SELECT * FROM " + table + " WHERE " + column + " = :PVALUE", "PVALUE", value).Rows.Cast<DataRow>().Single();
        }

        [Fact]
        public void KycNoticesReachClientBranchAndArchive()
        {
            // Opened before try, so the finally only rolls back a transaction that actually began.
            GlobalFunctions.BeginTransaction();
            try
            {
                // Branch PUNE, with two coordinator addresses and a NULL third column.
                Database.Execute("INSERT INTO KYC_COORDINATOR_BRANCHMASTER VALUES ('PUNE', 'coord1@brokerage.example', 'coord2@brokerage.example', NULL)");
                Database.Execute("INSERT INTO KYC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE, CLIENTNAME, MOBILE, EMAIL, ENTRYDATETIME) VALUES ('R501', 'C501', 'AAAPA5001A', '01', 'ASHA PATIL', '9800000001', 'asha@client.example', DATE '2026-04-02')");
                Database.Execute("INSERT INTO KYC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE, CLIENTNAME, EMAIL, ENTRYDATETIME) VALUES ('R502', 'C502', 'AAAPA5002A', '01', 'RAVI JOSHI', 'ravi@client.example', DATE '2026-04-03')");
                // An open remark for R502. R502 also has no mobile, and its body below leaves out
                // the mobile part.
                Database.Execute("INSERT INTO KYC_REMARK (REG_NO, REMARK, STATUS) VALUES ('R502', 'PAN unclear', 'N')");

                // Document type "3" sends the registration notice, and the last argument is copied
                // in.
                GlobalFunctions.sendMail("3", "asha@client.example", "R501", "PUNE", "rm1@brokerage.example");
                GlobalFunctions.sendMail("4", "ravi.new@client.example", "R502", "PUNE", "rm1@brokerage.example");

                var registration = Received("R501");
                Assert.Equal("KYC registration Reg No.R501 (ASHA PATIL, AAAPA5001A)", registration["Subject"]);
                // The date comes from ENTRYDATETIME and is formatted by DateTime.ToString under
                // the current culture, so the expected text follows the same culture.
                Assert.Equal("<p>Dear ASHA PATIL,</p><p>Your registration R501 (PAN AAAPA5001A, mobile 9800000001) of " + new DateTime(2026, 4, 2) + " is received.</p><p>Quote R501 in all mail.</p>", registration["Body"].Trim());
                Assert.Equal("asha@client.example", registration["To"]);
                Assert.Equal("rm1@brokerage.example, " + Coordinators, registration["Cc"]);
                // X-RcptTo is the envelope list: To, then Cc, then the archive address, which
                // appears in neither header.
                Assert.Equal("asha@client.example, rm1@brokerage.example, " + Coordinators + ", kycarchive@brokerage.example", registration["X-RcptTo"]);
                var draft = Logged("KYC_EMAILLOG", "TOID", "asha@client.example");
                // The draft log keeps the document type, the subject as sent, the body template
                // name, the KYC type and the login user.
                Assert.Equal(new object[] { "3", registration["Subject"], "Registration", "KYC", "KYCDESK" },
                    new[] { draft["DOC_TYPE"], draft["SUBJECT"], draft["BODYTEMP"], draft["TYPE"], draft["USER_ID"] });
                var log = Logged("KYC_MAILINGLOG", "REG_NO", "R501");
                // CCMAIL1 holds the coordinators and CCMAIL2 the extra copy passed as the last
                // argument.
                Assert.Equal(new object[] { "asha@client.example", Coordinators, "rm1@brokerage.example", "Send Mail", "KYC", "Registration" },
                    new[] { log["TOMAIL"], log["CCMAIL1"], log["CCMAIL2"], log["STATUS"], log["TYPE"], log["SENDTYPE"] });

                // Observations go to toID; the log keeps the registration's own address.
                var observations = Received("R502");
                // Document type "4" uses the observations body. It has no mobile, and R502 has
                // none.
                Assert.Equal("<p>Dear RAVI JOSHI,</p><p>Your registration R502 (PAN AAAPA5002A) of " + new DateTime(2026, 4, 3) + " has observations; please see your branch.</p>", observations["Body"].Trim());
                Assert.Equal("ravi.new@client.example, " + Coordinators + ", kycarchive@brokerage.example", observations["X-RcptTo"]);
                // The last argument is not copied into an observations notice: Cc holds only the
                // coordinators.
                Assert.Equal(Coordinators, observations["Cc"]);
                Assert.Equal("ravi@client.example", Logged("KYC_MAILINGLOG", "REG_NO", "R502")["TOMAIL"]);
                Assert.Equal("4", Logged("KYC_EMAILLOG", "TOID", "ravi.new@client.example")["DOC_TYPE"]);
            }
            finally
            {
                // The inserted rows go, but the mail files already delivered stay unless Received
                // removed them.
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void KdcNoticesTakeTheClientsAddressFromItsBackOffices()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                // The same branch row as in the KYC test, so Cc and X-RcptTo again carry the
                // coordinators.
                Database.Execute("INSERT INTO KYC_COORDINATOR_BRANCHMASTER VALUES ('PUNE', 'coord1@brokerage.example', 'coord2@brokerage.example', NULL)");
                Database.Execute("INSERT INTO KDC_REG (REG_NO, CLIENT_CODE, PAN, CLIENTNAME, ENTRYDATETIME) VALUES ('K601', 'D601', 'AAAPK6001K', 'MEERA RAO', DATE '2026-04-02')");
                Database.Execute("INSERT INTO KDC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE, CLIENTNAME, EMAIL, ENTRYDATETIME) VALUES ('K602', 'D602', 'AAAPK6002K', '03', 'VIJAY RAO', 'vijay@client.example', DATE '2026-04-03')");
                // An 'M-' party here is passed over; the commodity back office has the client.
                Database.Execute("INSERT INTO PARTYMST (PAR_CODE, ITAXNO, EMAILNO) VALUES ('M-601', 'AAAPK6001K', 'old@client.example')");
                // The commodity party with the same PAN supplies the address the K601 notice is
                // sent to.
                Database.Execute("INSERT INTO COMM.PARTYMST@COMDATA VALUES ('MC601', 'AAAPK6001K', 'meera@client.example')");
                Database.Execute("INSERT INTO PARTYMST (PAR_CODE, ITAXNO, EMAILNO) VALUES ('D602', 'AAAPK6002K', 'vijay.bo@client.example')");

                // For a KDC registration the passed address, rm1 here, ends up in Cc. To is taken
                // from the back office.
                GlobalFunctions.sendMail("1", "rm1@brokerage.example", "K601", "PUNE", "");
                // K602 is a KDC_MASTER registration, and its client has a capital party row under
                // the client code D602.
                GlobalFunctions.sendMail("2", "vijay@client.example", "K602", "PUNE", "");
                // A client with no party row in either back office yet.
                Database.Execute("INSERT INTO KDC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE, CLIENTNAME, EMAIL, ENTRYDATETIME) VALUES ('K603', 'D603', 'AAAPK6003K', '03', 'ANIL RAO', 'anil@client.example', DATE '2026-04-03')");
                // K603 has no party row in either back office, so the call runs inside Dialogs.
                // The mail is still sent and logged, as the asserts below show.
                using (new Dialogs())
                    GlobalFunctions.sendMail("2", "anil@client.example", "K603", "PUNE", "");

                var registration = Received("K601");
                Assert.Equal("KDC registration Reg No.K601 (MEERA RAO, AAAPK6001K, D601)", registration["Subject"]);
                Assert.Equal("<p>Dear MEERA RAO,</p><p>Your registration K601 (PAN AAAPK6001K) of " + new DateTime(2026, 4, 2) + " is received.</p><p>Quote K601 in all mail.</p>", registration["Body"].Trim());
                // The back-office address of the commodity party, not the argument.
                Assert.Equal("meera@client.example", registration["To"]);
                Assert.Equal("rm1@brokerage.example, " + Coordinators, registration["Cc"]);
                Assert.Equal("meera@client.example, rm1@brokerage.example, " + Coordinators + ", kycarchive@brokerage.example", registration["X-RcptTo"]);
                var log = Logged("KYC_MAILINGLOG", "REG_NO", "K601");
                Assert.Equal(new object[] { "meera@client.example", Coordinators, "rm1@brokerage.example", "Send Mail", "KDC" },
                    new[] { log["TOMAIL"], log["CCMAIL1"], log["CCMAIL2"], log["STATUS"], log["TYPE"] });
                // The draft log still records the address that was passed in, under type KDC.
                Assert.Equal("KDC", Logged("KYC_EMAILLOG", "TOID", "rm1@brokerage.example")["TYPE"]);

                // Under process: the parts joined with '_', the supervisor a real Bcc.
                var process = Received("K602");
                // Subject parts: client name, PAN, client code and registration number.
                Assert.Equal("KDC under process: VIJAY RAO_AAAPK6002K_D602_K602", process["Subject"]);
                // The supervisor is only an envelope recipient; no Bcc header is left in the
                // message.
                Assert.Equal("vijay@client.example, " + Coordinators + ", kycarchive@brokerage.example, kycsupervisor@brokerage.example", process["X-RcptTo"]);
                Assert.False(process.ContainsKey("Bcc"));
                // The mailing log takes the capital party's address, while the mail itself goes to
                // the passed address.
                Assert.Equal("vijay.bo@client.example", Logged("KYC_MAILINGLOG", "REG_NO", "K602")["TOMAIL"]);
                Assert.Equal("UnderProcess", Logged("KYC_EMAILLOG", "TOID", "vijay@client.example")["BODYTEMP"]);
                // Received asserts that exactly one K603 message arrived, even though the client
                // has no party row.
                Received("K603");
                Assert.Equal("Send Mail", Logged("KYC_MAILINGLOG", "REG_NO", "K603")["STATUS"]);
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }
    }
}
