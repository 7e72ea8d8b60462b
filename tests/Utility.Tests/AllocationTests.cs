/*
 * Checks the collateral allocation form's Submit API path end to end. The constructor loads an
 * allocation file of three lines, two marked New and one Del, so every test starts from the same
 * pending rows. Submit presses the API button through Database.Click while capturing console
 * output. The tests then read that log, the form's access_token and the count of rows flagged
 * IS_DATA_SENT = 'Y'. One test submits twice to show that sent rows are not sent again; the other
 * swaps the configured credentials and restores them afterwards.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace Utility.Tests
{
    /// <summary>Allocation_of_collateral's Submit API against the collateral stand-in.</summary>
    public class AllocationTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the database is opened and the allocation
        /// rows are loaded again before each test.
        /// </summary>
        public AllocationTests()
        {
            Database.Open();
            // The header names fifteen columns, and each data line leaves CPCode and the six
            // Filler fields empty; one Amount has a fractional part.
            Loader.FileAllocationLoading(Database.DataFile("CurrentDate,Segment,CMCode,TMCode,CPCode,CliCode,AccountType,Amount,Filler1,Filler2,Filler3,Filler4,Filler5,Filler6,Action",
                "14-12-2026,CM,M50001,90001,,C001,C,100000,,,,,,,New",
                "14-12-2026,FO,M50001,90001,,C002,C,2500.50,,,,,,,New",
                "14-12-2026,CM,M50001,90001,,C003,C,500,,,,,,,Del"));
        }

        /// <summary>Clicks Submit API as the button does; returns what the form logged to the console.</summary>
        static string Submit(Allocation_of_collateral form)
        {
            // The current writer is kept so that the finally can put it back even when the click
            // throws; otherwise later tests would write into this discarded log.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { Database.Click(form, "btnAPIHolding_Click"); }
            finally { Console.SetOut(console); }
            // Holds everything the form wrote to the console during the click, including the API
            // responses the tests search.
            return log.ToString();
        }

        /// <summary>
        /// COUNT(*) comes back as a decimal, hence the cast and the 2m and 0m comparisons.
        /// </summary>
        static decimal Marked() => (decimal)Database.Query("SELECT COUNT(*) N FROM CmiAllocation WHERE IS_DATA_SENT = 'Y'").Rows[0]["N"];

        [Fact]
        public void SubmitSendsThePendingAllocationsOnceAndMarksThem()
        {
            using (var form = new Allocation_of_collateral())
            {
                // Of the three loaded lines, two are reported accepted and none rejected. The JSON
                // is matched as raw text, so a change in key order or spacing would fail this
                // check.
                Assert.Contains("\"accepted\":2,\"rejected\":0", Submit(form));
                // Both accepted rows are now flagged as sent.
                Assert.Equal(2m, Marked());

                // A second click on the same form still obtains a token, but with nothing pending
                // the log shows no getCmiAllocation call.
                string again = Submit(form);
                Assert.Contains("Token Generated.", again);
                Assert.DoesNotContain("getCmiAllocation", again);
            }
        }

        [Fact]
        public void WrongCredentialsGiveNoTokenAndSendNothing()
        {
            // Mono hands out a fresh copy of appSettings at each read: the setting is changed in the
            // configuration it copies them from.
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // cfg holds the Configuration from which the copies of appSettings are built, so
            // editing it changes what the form reads.
            var configuration = (Configuration)system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            KeyValueConfigurationElement setting = configuration.AppSettings.Settings["NscclClientCredentials"];
            // Kept for the finally block, so the real value returns even when an assertion fails.
            string credentials = setting.Value;
            // The setting holds Base64 of UTF-8 text, so the wrong pair is encoded the same way
            // and only the credentials differ.
            setting.Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("COLL90001:wrong"));
            try
            {
                using (var form = new Allocation_of_collateral())
                {
                    // With the login refused, no allocation call is made, no token is stored and
                    // no row is flagged.
                    Assert.DoesNotContain("getCmiAllocation", Submit(form));
                    Assert.Null(form.access_token);
                    Assert.Equal(0m, Marked());
                }
            }
            finally
            {
                // Restored on the shared configuration, since other tests in the run read the same
                // setting.
                setting.Value = credentials;
            }
        }
    }
}
