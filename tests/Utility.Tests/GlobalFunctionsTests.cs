/*
 * Exercises GlobalFunctions against a live database and real Windows Forms screens. Each test
 * reopens the database, then wraps its inserts and calls in BeginTransaction and
 * RollbackTransaction so the seeded rows disappear. Only the lock test commits, and it deletes its
 * row by hand. Screen tests build NSEApi or ContractNoteApi, find controls by name through Find,
 * and show the form so that handles and bindings exist before the helpers run. MarkActive talks to
 * the X server directly so that SendKeys input reaches a form shown under Xvfb.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Utility.Tests
{
    /// <summary>
    /// GlobalFunctions' code lookups, form and grid helpers, remarks and locks, each test's rows
    /// made inside a transaction that is rolled back.
    /// </summary>
    public class GlobalFunctionsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the database is opened before each one.
        /// </summary>
        public GlobalFunctionsTests() { Database.Open(); }

        /// <summary>
        /// Inserts one KYC_CODES row through named parameters. A null pcode makes it a top-level
        /// code; a value makes it a child of that code.
        /// </summary>
        static void Code(string type, string code, string pcode, string des)
        {
            Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, PCODE, DES) VALUES (:PTYPE, :PCODE, :PPCODE, :PDES)",
                "PTYPE", type, "PCODE", code, "PPCODE", pcode, "PDES", des);
        }

        /// <summary>
        /// Bindings into the X11 client library, used only by MarkActive.
        /// </summary>
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Does what a window manager does when a window comes to the front (names it in the
        /// root's _NET_ACTIVE_WINDOW), so that keys the program sends reach the form under Xvfb.
        /// </summary>
        static void MarkActive(Form form)
        {
            // Opens its own connection to the default display. Reading form.Handle creates the
            // window if it does not exist yet.
            IntPtr display = XOpenDisplay(IntPtr.Zero), window = form.Handle;
            // Sets the root window's _NET_ACTIVE_WINDOW property to one 32-bit item, the form's
            // window handle, passed by reference as the data buffer.
            XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref window, 1);
            // Closing the display also flushes the property change to the server.
            XCloseDisplay(display);
        }

        /// <summary>
        /// Searches all nested controls and takes the first match; a missing name throws
        /// IndexOutOfRangeException and fails the test.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void CodeComboIsFilledAndACodeSelectedOnAForm()
        {
            // A screen opens its own session, so the transaction comes after it.
            using (var form = new NSEApi())
            {
                // Rows inserted from here until the rollback in finally are never committed.
                GlobalFunctions.BeginTransaction();
                try
                {
                    Code("04", "M", null, "Male");
                    Code("04", "F", null, "Female");
                    // T is a child of F, so it is not a top-level gender code.
                    Code("04", "T", "F", "Other");
                    // Showing the form creates the combo's handle, which the data binding needs
                    // before Items can be read.
                    form.Show();
                    var cmb = Find<ComboBox>(form, "cmbExch");

                    GlobalFunctions.GetSetStaticData(cmb, StaticDataType.Gender);
                    // A blank first entry, then only the top-level codes in insert order; the
                    // child T is left out. The items are DataRowView rows, so the combo is bound
                    // to a table with a name column.
                    Assert.Equal(new[] { "", "Male", "Female" }, cmb.Items.Cast<DataRowView>().Select(r => r["name"].ToString()));

                    // Selects by code: SelectedValue becomes the code and Text its description.
                    GlobalFunctions.SetStaticData(cmb, "F", StaticDataType.Gender);
                    Assert.Equal("F", cmb.SelectedValue);
                    Assert.Equal("Female", cmb.Text);
                    // A child code without its parent matches nothing: the combo is left unselected.
                    GlobalFunctions.SetStaticData(cmb, "T", StaticDataType.Gender);
                    Assert.Equal("", cmb.Text);
                    // An empty code also leaves the blank entry shown.
                    GlobalFunctions.SetStaticData(cmb, "", StaticDataType.Gender);
                    Assert.Equal("", cmb.Text);
                }
                finally
                {
                    // Runs inside the using block, so the rollback happens before the form is
                    // disposed.
                    GlobalFunctions.RollbackTransaction();
                }
            }
        }

        [Fact]
        public void StaticDataLooksUpTopLevelCodesUnlessAParentIsGiven()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                Code("04", "M", null, "Male");
                Code("04", "T", "F", "Other");
                // The same code M under a second type, to check that lookups keep types apart.
                Code("13", "M", null, "Manager");

                // Gender reads the type 04 rows and Occupation the type 13 rows, so M gives two
                // different descriptions.
                Assert.Equal("Male", GlobalFunctions.GetStaticCodeDesc("M", "", StaticDataType.Gender));
                Assert.Equal("Manager", GlobalFunctions.GetStaticCodeDesc("M", "", StaticDataType.Occupation));
                // A child code is found only with its parent.
                Assert.Equal("", GlobalFunctions.GetStaticCodeDesc("T", "", StaticDataType.Gender));
                Assert.Equal("Other", GlobalFunctions.GetStaticCodeDesc("T", "F", StaticDataType.Gender));
                // GetSetcmboName reads children too, and the code alone.
                Assert.Equal("Other", GlobalFunctions.GetSetcmboName(StaticDataType.Gender, "T"));
                // Empty and unknown codes both give an empty string rather than null or an
                // exception.
                Assert.Equal("", GlobalFunctions.GetSetcmboName(StaticDataType.Gender, ""));
                Assert.Equal("", GlobalFunctions.GetSetcmboName(StaticDataType.Gender, "X"));
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void DatabaseValueFormatsTruncatesAndDescribesCodes()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                Code("04", "M", null, "Male");

                // DBNull becomes an empty string.
                Assert.Equal("", GlobalFunctions.GetDatabaseValue(DBNull.Value));
                // GlobalVariable.DateFormat gives day, month and year separated by dashes, with a
                // two-digit day and month.
                Assert.Equal("01-04-2026", GlobalFunctions.GetDatabaseValue(new DateTime(2026, 4, 1), GlobalVariable.DateFormat));
                // A MaxSize of 0 cuts nothing here, and the format string pads the decimal to two
                // places.
                Assert.Equal("12.50", GlobalFunctions.GetDatabaseValue(12.5m, 0, "0.00"));
                // MaxSize counts one place for a terminator: a text that long loses its last letter.
                Assert.Equal("ABC", GlobalFunctions.GetDatabaseValue("ABCD", 4));
                // Three characters fit in the three usable places of MaxSize 4, so they come back
                // whole.
                Assert.Equal("ABC", GlobalFunctions.GetDatabaseValue("ABC", 4));
                // The code's description, cut to MaxSize.
                Assert.Equal("Mal", GlobalFunctions.GetDatabaseValue("M", 3, StaticDataType.Gender));
                // A null code gives an empty description and no lookup result.
                Assert.Equal("", GlobalFunctions.GetDatabaseValue(DBNull.Value, 3, StaticDataType.Gender));
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void KycCodeAndStateLookups()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                // One type 11 row carrying the extra columns the lookups below read: NEWCODE, CKYC
                // and NSE_CODE.
                Database.Execute("INSERT INTO KYC_CODES (TYPE, CODE, DES, NEWCODE, CKYC, NSE_CODE) VALUES ('11', '36', 'Telangana', '37', 'TS', 'TG')");
                Database.Execute("INSERT INTO CITYSTATE (CITY, STATE, CODE) VALUES ('HYDERABAD', 'TELANGANA', 'HYD')");
                Database.Execute("INSERT INTO STATEMST (CODE, STATEID, NAME) VALUES ('36', 'TS', 'TELANGANA')");

                Assert.Equal("Telangana", GlobalFunctions.getcodeName("11", "36"));
                // getCDSLcodeName joins CKYC and DES with a hyphen; an unknown code gives an empty
                // string.
                Assert.Equal("TS-Telangana", GlobalFunctions.getCDSLcodeName("11", "36"));
                Assert.Equal("", GlobalFunctions.getCDSLcodeName("11", "00"));
                // The reverse lookup gets the name in upper case and still returns code 36.
                Assert.Equal("36", GlobalFunctions.getCode("11", "TELANGANA"));
                Assert.Equal("Telangana", GlobalFunctions.GetValueByCode("11", "36"));
                Assert.Equal("", GlobalFunctions.GetValueByCode("11", "00"));
                Assert.Equal("TG", GlobalFunctions.getExchangeCode("NSE_CODE", "11", "36"));
                // A column argument with extra SQL text after the name returns an empty string
                // instead of the NSE_CODE value.
                Assert.Equal("", GlobalFunctions.getExchangeCode("NSE_CODE FROM DUAL --", "11", "36"));
                // getStateMSTCode returns the NEWCODE value 37 for code 36, while getStateMSTNCode
                // returns 36 itself.
                Assert.Equal("37", GlobalFunctions.getStateMSTCode("36"));
                Assert.Equal("36", GlobalFunctions.getStateMSTNCode("36"));
                // A mixed-case city and state still find the CITYSTATE code.
                Assert.Equal("HYD", GlobalFunctions.GetUCCStateCode("Hyderabad", "Telangana"));
                // The STATEMST CODE and STATEID are joined by a tilde. An unknown state gives both
                // halves empty, which leaves only the tilde.
                Assert.Equal("36~TS", GlobalFunctions.GetStampAndGSTStateCode("Telangana"));
                Assert.Equal("~", GlobalFunctions.GetStampAndGSTStateCode("Atlantis"));
                // StateListCode also returns the NEWCODE value.
                Assert.Equal("37", GlobalFunctions.StateListCode("Telangana"));

                // An existing TYPE and CODE is left as it is.
                GlobalFunctions.UpdateKycCodes("11", "36", null, "Other");
                // A new TYPE and CODE pair is inserted with its description.
                GlobalFunctions.UpdateKycCodes("11", "38", null, "Ladakh");
                Assert.Equal("Telangana", GlobalFunctions.getcodeName("11", "36"));
                Assert.Equal("Ladakh", GlobalFunctions.getcodeName("11", "38"));
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void ClientDpAndRmLookups()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                Database.Execute("INSERT INTO DPMASTER VALUES ('IN300001', 'First Depository Participant')");
                Database.Execute("INSERT INTO RMMASTER VALUES ('RM1', 'rm1@broker.example', 'PUNE')");
                Database.Execute("INSERT INTO FRANMASTER VALUES ('BA1', 'ba1@broker.example', 'NASHIK')");
                Database.Execute("INSERT INTO KYC_REG (REG_NO, RM_BACODE) VALUES ('R100', 'BA1')");
                Database.Execute("INSERT INTO KYC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE) VALUES ('R100', 'C100', 'AAAPA1111A', '01')");
                Database.Execute("INSERT INTO KYC_MASTER (REG_NO, CLIENT_CODE, PAN, SEGMENT_TYPE, OPTIONAL_SCHEME) VALUES ('R101', 'C101', 'AAAPA2222A', '01', 'GOLD')");
                Database.Execute("INSERT INTO KDC_MASTER (REG_NO, CLIENT_CODE, PAN) VALUES ('K100', 'D100', 'AAAPK1111K')");
                Database.Execute("INSERT INTO MASTER_LOG VALUES (1, 'KYC_MASTER', 'R100')");
                Database.Execute("INSERT INTO MASTER_LOG_DETAIL VALUES (1, 'EMAIL', 'old@mail.example', 'new@mail.example')");
                Database.Execute("INSERT INTO PARTYMST (PAR_CODE, SHORTNM) VALUES ('C100', 'ASHA')");
                Database.Execute("INSERT INTO COMM.PARTYMST (PAR_CODE, SHORTNM) VALUES ('MC100', 'ASHA')");

                Assert.Equal("First Depository Participant", GlobalFunctions.DPName("IN300001"));
                // An unknown DP ID gives an empty string.
                Assert.Equal("", GlobalFunctions.DPName("IN399999"));
                Assert.Equal("First Depository Participant", GlobalFunctions.GetDpName("IN300001"));
                Assert.Equal("rm1@broker.example", GlobalFunctions.getRMEmail("RM1"));
                // BA1 has no RMMASTER row, so its email comes from FRANMASTER; getRMBranch falls
                // back the same way.
                Assert.Equal("ba1@broker.example", GlobalFunctions.getRMEmail("BA1"));
                Assert.Equal("PUNE", GlobalFunctions.getRMBranch("RM1"));
                Assert.Equal("NASHIK", GlobalFunctions.getRMBranch("BA1"));
                // A code found in neither master gives the branch GLOBE.
                Assert.Equal("GLOBE", GlobalFunctions.getRMBranch("NONE"));
                // getRMCode reads RM_BACODE from KYC_REG by registration number.
                Assert.Equal("BA1", GlobalFunctions.getRMCode("R100"));
                Assert.Equal("AAAPA1111A", GlobalFunctions.GetPan("R100", "KYC"));
                // The second argument picks the table: KYC reads KYC_MASTER and KDC reads
                // KDC_MASTER.
                Assert.Equal("AAAPK1111K", GlobalFunctions.GetPan("K100", "KDC"));
                // The old email comes from the MASTER_LOG_DETAIL row, which MASTER_LOG ties to
                // registration R100.
                Assert.Equal("old@mail.example", GlobalFunctions.getOldEmailId("R100"));
                Assert.Equal("D100", GlobalFunctions.getClientCode("K100"));
                // CAP searches PARTYMST and COM searches COMM.PARTYMST, so one short name gives a
                // different code in each.
                Assert.Equal("C100", GlobalFunctions.getParCodeBYShortnm("CAP", "ASHA"));
                Assert.Equal("MC100", GlobalFunctions.getParCodeBYShortnm("COM", "ASHA"));
                // N when OPTIONAL_SCHEME is null, Y when it holds a value.
                Assert.Equal("N", GlobalFunctions.GETOptionalScheme("C100"));
                Assert.Equal("Y", GlobalFunctions.GETOptionalScheme("C101"));
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void ClosingRmDetailsAddsAWwwwRowStartingTomorrow()
        {
            GlobalFunctions.BeginTransaction();
            try
            {
                Database.Execute("INSERT INTO CLIENTDETAIL (CONTROLNO, TRCODE, CLIENTCODE, CLIENTNAME, EXCHANGE, RMCODE, RMSHARE) VALUES (1, 'T1', 'C400', 'ASHA PATIL', 'NSE', 'RM1', '50')");

                // An instance method, unlike the static helpers the other tests call.
                new GlobalFunctions().CloseRMDetails("C400", "NSE");

                // CloseRMDetails adds a row under RM code WWWW that copies the client code, name
                // and share and sets ISTRANSFER to Y.
                var row = Database.Query("SELECT * FROM CLIENTDETAIL WHERE RMCODE = 'WWWW'").Rows[0];
                Assert.Equal(new object[] { "C400", "ASHA PATIL", "50", "Y" }, new[] { row["CLIENTCODE"], row["CLIENTNAME"], row["RMSHARE"], row["ISTRANSFER"] });
                // ACTDATE and STARTDATE are both tomorrow, and ENDDATE is a fixed far-future date.
                Assert.Equal(DateTime.Today.AddDays(1), row["ACTDATE"]);
                Assert.Equal(DateTime.Today.AddDays(1), row["STARTDATE"]);
                Assert.Equal(new DateTime(2999, 12, 31), row["ENDDATE"]);
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
        }

        [Fact]
        public void RemarksAreWrittenAndRolledBack()
        {
            // AddRemark records this as USERID, and SetuserName writes it into the session
            // context.
            GlobalVariable.LoginUserID = "KYCDESK";
            GlobalFunctions.BeginTransaction();
            try
            {
                Database.Execute("INSERT INTO KYC_REMARK_MASTER VALUES ('PAN unclear')");
                Database.Execute("INSERT INTO KYC_REMARK_MASTER VALUES ('Address proof missing')");
                var cmb = new ComboBox();
                // A blank first entry, followed by the remark texts in alphabetical order.
                GlobalFunctions.LoadRemarks(cmb, "KYC");
                Assert.Equal(new object[] { "", "Address proof missing", "PAN unclear" }, cmb.Items.Cast<object>());

                // Stores the tag, user, remark, segment and PAN, with status N and today's date.
                GlobalFunctions.AddRemark("KYC", "PAN unclear", "R200", "01", "AAAPA3333A");
                // AddKDCRemark writes to KDC_REMARK instead.
                GlobalFunctions.AddKDCRemark("KDC", "Address proof missing", "K200", "03", "AAAPK3333K");
                // Stores the login user as USER_NAME in SYSTEM.BOPARAM_CTX.
                GlobalFunctions.SetuserName();

                var kyc = Database.Query("SELECT * FROM KYC_REMARK WHERE REG_NO = :PREG", "PREG", "R200").Rows[0];
                Assert.Equal(new object[] { "KYC", "KYCDESK", "PAN unclear", "01", "AAAPA3333A", "N" },
                    new[] { kyc["REMARK_TAG"], kyc["USERID"], kyc["REMARK"], kyc["SEGMENT"], kyc["KYC_PAN"], kyc["STATUS"] });
                Assert.Equal(DateTime.Today, ((DateTime)kyc["REMARK_DATE"]).Date);
                Assert.Single(Database.Query("SELECT * FROM KDC_REMARK WHERE REG_NO = :PREG AND KYC_PAN = :PPAN", "PREG", "K200", "PPAN", "AAAPK3333K").Rows);
                Assert.Equal("KYCDESK", Database.Query("SELECT VALUE FROM SYSTEM.BOPARAM_CTX WHERE NAME = 'USER_NAME'").Rows[0][0]);
            }
            finally
            {
                GlobalFunctions.RollbackTransaction();
            }
            // Both remark tables are empty again after the rollback; this check holds only if they
            // started empty.
            Assert.Empty(Database.Query("SELECT * FROM KYC_REMARK").Rows);
            Assert.Empty(Database.Query("SELECT * FROM KDC_REMARK").Rows);
        }

        [Fact]
        public void CommittedLockCodeStays()
        {
            GlobalVariable.LoginUserID = "KYCDESK";
            GlobalFunctions.BeginTransaction();
            // Committed straight away, so a rollback cannot undo it; the finally block below
            // deletes every LOCK_CODE row instead.
            GlobalFunctions.AddLockCode("C300", "ASHA PATIL", "KYC under review");
            GlobalFunctions.CommitTransaction();
            try
            {
                var row = Database.Query("SELECT * FROM LOCK_CODE WHERE LOCK_CCODE = :PCODE", "PCODE", "C300").Rows[0];
                // MACHINEIP comes from GlobalVariable.IPAddress and USER_ID from the login user
                // set above.
                Assert.Equal(new object[] { "ASHA PATIL", "KYC under review", GlobalVariable.IPAddress, "KYCDESK" },
                    new[] { row["LOCK_NAME"], row["LOCK_REMARK"], row["MACHINEIP"], row["USER_ID"] });
                // ENTRYDATETIME is checked only for its type, since the test cannot know the exact
                // time.
                Assert.IsType<DateTime>(row["ENTRYDATETIME"]);
            }
            finally
            {
                Database.Execute("DELETE FROM LOCK_CODE");
            }
        }

        [Fact]
        public void FormHelpersOnAScreen()
        {
            using (var form = new NSEApi())
            {
                var path = Find<TextBox>(form, "txtFilePath");
                var token = Find<TextBox>(form, "txtToken");
                var type = Find<ComboBox>(form, "cmbAPiTyp");
                // Enter moves on, as Tab does; the dialog closes once the keys are handled.
                Control next = null;
                // The 300 ms delay leaves time for the Enter key to be handled before the active
                // control is read.
                var timer = new Timer { Interval = 300 };
                // Stops the timer first so the tick runs once, records where focus went, then
                // closes the form so that ShowForm returns.
                timer.Tick += (s, e) => { timer.Stop(); next = form.ActiveControl; form.Close(); };
                // Waits for Shown, when the window exists. The form is marked active before
                // SendKeys so that the key reaches it.
                form.Shown += (s, e) => { path.Focus(); MarkActive(form); SendKeys.Send("{ENTER}"); timer.Start(); };
                // Returns only after the timer closes the form, so next is already set for the
                // assert below.
                GlobalFunctions.ShowForm(form, true, null);
                // Enter in txtFilePath must move focus to btnGetToken.
                Assert.Same(Find<Button>(form, "btnGetToken"), next);

                // Turns on upper-case entry in the form's text boxes.
                GlobalFunctions.tabDataUpperCaseForm(form);
                Assert.Equal(CharacterCasing.Upper, path.CharacterCasing);
                GlobalFunctions.SetDatabaseValue(path, "HOLDING.CSV");
                GlobalFunctions.SetDatabaseValue(token, new DateTime(2026, 4, 1), GlobalVariable.DateFormat);
                // A combo is set by item text, here its third item.
                GlobalFunctions.SetDatabaseValue(type, "Eod Balance");
                Assert.Equal(2, type.SelectedIndex);
                var check = new CheckBox();
                // Y checks a CheckBox.
                GlobalFunctions.SetDatabaseValue(check, "Y");
                Assert.True(check.Checked);

                // tabDataForm copies each control's current text into its Tag; the date is stored
                // as its formatted text.
                GlobalFunctions.tabDataForm(form);
                Assert.Equal("HOLDING.CSV", path.Tag);
                Assert.Equal("01-04-2026", token.Tag);
                Assert.Equal("Eod Balance", type.Tag);

                // RefForm empties the text boxes and leaves the combos with no selection.
                GlobalFunctions.RefForm(form);
                Assert.Equal("", path.Text);
                Assert.Equal(-1, type.SelectedIndex);

                // DisableForm disables the inputs but leaves buttons such as btnUpload enabled.
                GlobalFunctions.DisableForm(form);
                Assert.False(path.Enabled);
                Assert.False(type.Enabled);
                Assert.True(Find<Button>(form, "btnUpload").Enabled);
            }
        }

        [Fact]
        public void GridHelpersShowXmlAndAlignColumns()
        {
            var xml = XElement.Parse("<Clients><Client><CODE>C1</CODE><NAME>Asha</NAME></Client><Client><CODE>C2</CODE><NAME>Ravi</NAME></Client></Clients>");
            using (var form = new ContractNoteApi())
            {
                var grid = Find<DataGridView>(form, "datagrdReport");
                // Shown first so that the grid has a handle and the binding creates rows.
                form.Show();

                // Each Client element becomes a row, and each child element name becomes a column.
                GlobalFunctions.DisplayData(grid, xml);
                // The placeholder new row is skipped, which leaves one row per Client.
                Assert.Equal(2, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.Equal("Ravi", grid.Rows[1].Cells["NAME"].Value);

                var table = GlobalFunctions.XElementToDataTable(xml);
                // XElementToDataTable takes its column names from the child elements, in order.
                Assert.Equal(new[] { "CODE", "NAME" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

                var amounts = new DataTable();
                amounts.Columns.Add("TRADEDATE", typeof(DateTime));
                amounts.Columns.Add("QTY", typeof(int));
                amounts.Columns.Add("AMOUNT", typeof(decimal));
                amounts.Rows.Add(new DateTime(2026, 4, 1), 5, 3.456m);
                grid.DataSource = null;
                grid.AutoGenerateColumns = false;
                GlobalFunctions.AlignmentGrid(amounts, grid);
                GlobalFunctions.GridViewAutoSize(grid);
                // The date column uses GlobalVariable.DateFormat, the integer column is
                // right-aligned, and the decimal is rounded to two places, so 3.456 shows as 3.46.
                Assert.Equal("01-04-2026", grid.Rows[0].Cells[0].FormattedValue);
                Assert.Equal(DataGridViewContentAlignment.TopRight, grid.Columns[1].DefaultCellStyle.Alignment);
                Assert.Equal("3.46", grid.Rows[0].Cells[2].FormattedValue);
                // GridViewAutoSize makes the columns fill the grid's width.
                Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grid.AutoSizeColumnsMode);
            }
        }

        [Fact]
        public void PasswordIsEncodedBackwardsWithAShiftPerPlace()
        {
            // Reversed, "321NIMDA": the n-th character moves 20 - n places along A-Z0-9.
            Assert.Equal("MKI3X0QM", GlobalFunctions.GetEncryptPwd("ADMIN123"));
            // Lower case and places past the eighth stay as they are.
            Assert.Equal("ssap", GlobalFunctions.GetEncryptPwd("pass"));
            Assert.Equal("1ZXVTRPNA", GlobalFunctions.GetEncryptPwd("ABCDEFGHI"));
        }
    }
}
