/*
 * Static helpers for a Windows Forms client that works through one shared Oracle connection held
 * in GlobalVariable. IsDatabaseActive reads credentials from ApiUser.ini, opens that connection
 * and loads session-wide settings: the client address, the financial year, database link names and
 * member codes. The transaction helpers use that connection, so IsDatabaseActive has to succeed
 * before BeginTransaction, and each BeginTransaction must be followed by exactly one Commit or
 * Rollback. Another group walks a form's controls in tab order to snapshot, clear, disable or
 * upper-case its input fields, and ShowForm makes Enter move focus like Tab. The lookup helpers
 * read kyc_codes, filtered by a category number chosen from StaticDataType, to fill a ComboBox,
 * select a value in it or return one description.
 */
using Ionic.Zip;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Utility
{
    public partial class GlobalFunctions
    {
        /// <summary>
        /// Creates the folder when it is missing; Directory.CreateDirectory also creates any
        /// missing parent folders, so a nested path works in one call.
        /// </summary>
        public static void CreateDirectory(string Path)
        {
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
        }
        /// <summary>
        /// Starts a ReadCommitted transaction on the shared connection and keeps it in
        /// GlobalVariable.GlobalTransaction. The connection must already be open, which
        /// IsDatabaseActive does.
        /// </summary>
        public static void BeginTransaction()
        {
            GlobalVariable.GlobalTransaction = GlobalVariable.GlobalConnection.BeginTransaction(IsolationLevel.ReadCommitted);
        }
        /// <summary>
        /// Precondition: BeginTransaction was called first, otherwise GlobalTransaction is null and
        /// this throws. Clearing the field afterwards lets the next BeginTransaction start a fresh
        /// transaction.
        /// </summary>
        public static void CommitTransaction()
        {
            GlobalVariable.GlobalTransaction.Commit();
            GlobalVariable.GlobalTransaction = null;
        }
        /// <summary>
        /// Same pairing rule as CommitTransaction: it needs an open transaction, and it resets the
        /// field to null so that a rolled-back transaction is not reused.
        /// </summary>
        public static void RollbackTransaction()
        {
            GlobalVariable.GlobalTransaction.Rollback();
            GlobalVariable.GlobalTransaction = null;
        }
        /// <summary>
        /// Loads credentials, opens the shared connection and fills the session globals in a fixed
        /// order. Returns false, after showing the message, when anything in the outer try fails,
        /// such as the connection, the IP query, the PARA query or the DBMAST read. Failures in the
        /// member-code lookups are only written to the console, and the method still returns true
        /// with the connection open.
        /// </summary>
        public static bool IsDatabaseActive()
        {
            StreamReader reader;
            string configLine = "";
            // ApiUser.ini is read line by line from the working folder. Only lines that split into
            // exactly three fields on '|' count, as database|user|password. When several lines
            // qualify, the last one wins. When none do, the earlier global values stay as they
            // were.
            reader = new StreamReader("ApiUser.ini");
            while (!reader.EndOfStream)
            {
                configLine = reader.ReadLine();
                string[] configArray = configLine.Split('|');
                if (configArray.Length == 3)
                {
                    GlobalVariable.DatabaseName = configArray[0];
                    GlobalVariable.UserID = configArray[1];
                    GlobalVariable.DatabasePassword = configArray[2];
                }
            }
            reader.Close();
            GlobalVariable.DatabaseProvider = "Provider=MSDAORA.1";
            GlobalVariable.DateFormat = "dd-MM-yyyy";
            GlobalVariable.TimeFormat = "HH:mm:ss";
            GlobalVariable.DateTimeFormat = "dd-MM-yyyy HH:mm:ss";
            // Built from the fields read above. For example, a line A|B|C gives "User
            // ID=B;PASSWORD=C;Data Source=A;".
            GlobalVariable.DatabaseConneectionString = "User ID=" + GlobalVariable.UserID + ";PASSWORD=" + GlobalVariable.DatabasePassword + ";Data Source=" + GlobalVariable.DatabaseName + ";";


            try
            {
                // The connection is opened here and left open in GlobalVariable for the rest of
                // the session. The transaction helpers above depend on it.
                GlobalVariable.GlobalConnection = new System.Data.OracleClient.OracleConnection(GlobalVariable.DatabaseConneectionString);
                GlobalVariable.GlobalConnection.Open();
                System.Data.OracleClient.OracleCommand cmd = GlobalVariable.GlobalConnection.CreateCommand();
                cmd.CommandText = "SELECT SYS_CONTEXT('USERENV','IP_ADDRESS') FROM DUAL";
                // SYS_CONTEXT returns the client address as the database session sees it. The
                // value is stored as a string.
                GlobalVariable.IPAddress = (string)cmd.ExecuteScalar();


                cmd = GlobalVariable.GlobalConnection.CreateCommand();
                cmd.CommandText = "SELECT FINYRFROM,FINYRTO FROM PARA";
                // Only the first row of PARA is used. With no rows, FinYearFrom and FinYearTo keep
                // their earlier values. A NULL in either column makes the DateTime cast throw,
                // which the outer catch turns into a false return.
                DataTable dt = GetDataTable(cmd);
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    GlobalVariable.FinYearFrom =  (System.DateTime)dr["FINYRFROM"];
                    GlobalVariable.FinYearTo = (System.DateTime)dr["FINYRTO"];
                }

                cmd = GlobalVariable.GlobalConnection.CreateCommand();
                // Reads the link name and owning user for each separate database kind. NVL
                // supplies SYSADM when DBUSER is NULL, so the user fields are never set to an
                // empty owner from a NULL column.
                cmd.CommandText = "SELECT EXCHANGE,LINKNAME,NVL(DBUSER,'SYSADM') DBUSER FROM SYSTEM.DBMAST WHERE SEP_DB = 'Y' AND EXCHANGE IN ('NCUR','COM','DP','DPC') AND LINKNAME IS NOT NULL";
                System.Data.OracleClient.OracleDataReader Reader = cmd.ExecuteReader();
                while (Reader.Read())
                {
                    // Reader column lookups by name fall back to a case-insensitive match, so the
                    // lower-case names here find the upper-case columns that the query returns.
                    if (Reader["exchange"].ToString() == "NCUR")
                    {
                        GlobalVariable.CurrLink = Reader["linkname"].ToString();
                        GlobalVariable.CurrUser = Reader["dbuser"].ToString();
                    }
                    else if (Reader["exchange"].ToString() == "COM")
                    {
                        GlobalVariable.ComLink = Reader["linkname"].ToString();
                        GlobalVariable.ComUser = Reader["dbuser"].ToString();
                    }
                    else if (Reader["exchange"].ToString() == "DP")
                    {
                        GlobalVariable.NsdlLink = Reader["linkname"].ToString();
                        GlobalVariable.NsdlUser = Reader["dbuser"].ToString();
                    }
                    else if (Reader["exchange"].ToString() == "DPC")
                    {
                        GlobalVariable.CdslLink = Reader["linkname"].ToString();
                        GlobalVariable.CdslUser = Reader["dbuser"].ToString();
                    }
                }
                Reader.Close();
                // These fixed values are applied after the loop, so whatever the DP and DPC rows
                // supplied for the Nsdl and Cdsl fields is replaced by these.
                GlobalVariable.NsdlLink = "DPDATA";
                GlobalVariable.NsdlUser = "SYSADM";

                GlobalVariable.CdslLink = "CDSLDATA";
                GlobalVariable.CdslUser = "SYSADM";

                // This inner try keeps member-code failures from failing the whole start-up; any
                // exception here only reaches the console.
                try
                {
                    System.Data.IDbCommand cmd1 = CreateCommand();
                    cmd1.CommandText = "SELECT STN_CODE,MEMBERID FROM STNMAST WHERE STN_CODE IN ('N','B','M') ";
                    DataTable dt1 = GetDataTable(cmd1);
                    // Each station code fills its own member code. A later duplicate row for the
                    // same code overwrites the earlier one. DataRow column names are matched
                    // case-insensitively, so stn_code finds STN_CODE.
                    foreach (DataRow dr in dt1.Rows)
                    {
                        if (dr["stn_code"].ToString() == "N")
                        {
                            GlobalVariable.NSE_MEMBER_CODE = dr["memberid"].ToString();
                        }
                        else if (dr["stn_code"].ToString() == "B")
                        {
                            GlobalVariable.BSE_MEMBER_CODE = dr["memberid"].ToString();
                        }
                        else if (dr["stn_code"].ToString() == "M")
                        {
                            GlobalVariable.MCX_MEMBER_CODE = dr["memberid"].ToString();
                        }
                    }
                    // Fallback source for member codes: it runs only when both parts of the
                    // currency link are known, and it fills only codes that STNMAST left empty.
                    // For example, if STNMAST had an N row but no M row, the NSE code is kept and
                    // the MCX code comes from CUPARA.
                    if (!string.IsNullOrEmpty(GlobalVariable.CurrLink) && !string.IsNullOrEmpty(GlobalVariable.CurrUser))
                    {
                        cmd1 = CreateCommand();
                        // The table is addressed as owner.table@link. For example, CurrUser SYSADM
                        // and CurrLink L1 give "SELECT EXCHANGE,NSETRDID FROM SYSADM.CUPARA@L1".
                        cmd1.CommandText = "SELECT EXCHANGE,NSETRDID FROM " + GlobalVariable.CurrUser + ".CUPARA@" + GlobalVariable.CurrLink;
                        dt1 = GetDataTable(cmd1);
                        foreach (DataRow dr in dt1.Rows)
                        {
                            if (dr["EXCHANGE"].ToString() == "NSE" && string.IsNullOrEmpty(GlobalVariable.NSE_MEMBER_CODE))
                            {
                                GlobalVariable.NSE_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                            else if (dr["EXCHANGE"].ToString() == "BSE" && string.IsNullOrEmpty(GlobalVariable.BSE_MEMBER_CODE))
                            {
                                GlobalVariable.BSE_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                            else if (dr["EXCHANGE"].ToString() == "MCX" && string.IsNullOrEmpty(GlobalVariable.MCX_MEMBER_CODE))
                            {
                                GlobalVariable.MCX_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                        }
                    }
                    // Unlike the block above, the commodity codes are assigned without checking
                    // whether they are already set, so each matching row overwrites the previous
                    // value.
                    if (!string.IsNullOrEmpty(GlobalVariable.ComLink) && !string.IsNullOrEmpty(GlobalVariable.ComUser))
                    {
                        cmd1 = CreateCommand();
                        cmd1.CommandText = "SELECT EXCHANGE,NSETRDID FROM " + GlobalVariable.ComUser + ".PARA@" + GlobalVariable.ComLink;
                        dt1 = GetDataTable(cmd1);
                        foreach (DataRow dr in dt1.Rows)
                        {
                            if (dr["EXCHANGE"].ToString() == "MCX")
                            {
                                GlobalVariable.MCXCOM_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                            else if (dr["EXCHANGE"].ToString() == "NCDEX")
                            {
                                GlobalVariable.NCDEXCOM_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                            else if (dr["EXCHANGE"].ToString() == "NMCE")
                            {
                                GlobalVariable.NMCE_COM_MEMBER_CODE = dr["NSETRDID"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Walks every descendant control in tab order; GetNextControl with forward true and a null
        /// start returns the first control. The exact-type check means only plain TextBox instances
        /// change, and subclasses of TextBox are skipped. Upper casing applies to what the user
        /// types afterwards.
        /// </summary>
        public static void tabDataUpperCaseForm(Form frm)
        {
            Control control = null;
            while ((control = frm.GetNextControl(control, true)) != null)
            {
                try
                {
                    if (control.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        ((System.Windows.Forms.TextBox)control).CharacterCasing = CharacterCasing.Upper;

                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex);
                }
            }
        }

        /// <summary>
        /// Stores each input control's current value in its Tag, replacing any earlier Tag.
        /// TextBox, ComboBox, ListBox and MaskedTextBox store their Text as a string. CheckBox
        /// stores a boxed bool, so code reading Tag back must expect both types.
        /// </summary>
        public static void tabDataForm(Form frm)
        {
            Control control = null;
            while ((control = frm.GetNextControl(control, true)) != null)
            {
                try
                {
                    if (control.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        ((System.Windows.Forms.TextBox)control).Tag = ((System.Windows.Forms.TextBox)control).Text;

                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ((System.Windows.Forms.ComboBox)control).Tag = ((System.Windows.Forms.ComboBox)control).Text;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ListBox))
                    {
                        ((System.Windows.Forms.ListBox)control).Tag = ((System.Windows.Forms.ListBox)control).Text;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.MaskedTextBox))
                    {
                        ((System.Windows.Forms.MaskedTextBox)control).Tag = ((System.Windows.Forms.MaskedTextBox)control).Text;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        ((System.Windows.Forms.CheckBox)control).Tag = ((System.Windows.Forms.CheckBox)control).Checked;
                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex);
                }
            }

        }
        /// <summary>
        /// Disables only the five exact input types. Buttons, grids and any other controls keep
        /// their Enabled state, as do subclasses of these types.
        /// </summary>
        public static void DisableForm(Form frm)
        {
            Control control = null;
            while ((control = frm.GetNextControl(control, true)) != null)
            {
                try
                {
                    if (control.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        ((System.Windows.Forms.TextBox)control).Enabled = false;

                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ((System.Windows.Forms.ComboBox)control).Enabled = false;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ListBox))
                    {
                        ((System.Windows.Forms.ListBox)control).Enabled = false;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.MaskedTextBox))
                    {
                        ((System.Windows.Forms.MaskedTextBox)control).Enabled = false;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        ((System.Windows.Forms.CheckBox)control).Enabled = false;
                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex);
                }
            }
        }
        /// <summary>
        /// Resets the same five exact input types. Setting SelectedIndex to -1 leaves a combo with
        /// no selection. This differs from picking the blank first row that GetSetStaticData
        /// inserts at index 0.
        /// </summary>
        public static void RefForm(Form frm)
        {
            Control control = null;
            while ((control = frm.GetNextControl(control, true)) != null)
            {
                try
                {
                    if (control.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        ((System.Windows.Forms.TextBox)control).Text = "";

                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ((System.Windows.Forms.ComboBox)control).SelectedIndex = -1;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ListBox))
                    {
                        ((System.Windows.Forms.ListBox)control).SelectedIndex = -1;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.MaskedTextBox))
                    {
                        ((System.Windows.Forms.MaskedTextBox)control).Text = string.Empty;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        ((System.Windows.Forms.CheckBox)control).Checked = false ;
                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex);
                }
            }
        }
        /// <summary>
        /// Same reset as RefForm but rooted at a TabControl. GetNextControl walks the tab control's
        /// descendants, which include the controls on each of its pages.
        /// </summary>
        public static void RefTab(TabControl tab)
        {
            Control control = null;
            while ((control = tab.GetNextControl(control, true)) != null)
            {
                try
                {
                    if (control.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        ((System.Windows.Forms.TextBox)control).Text = "";

                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ((System.Windows.Forms.ComboBox)control).SelectedIndex = -1;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.ListBox))
                    {
                        ((System.Windows.Forms.ListBox)control).SelectedIndex = -1;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.MaskedTextBox))
                    {
                        ((System.Windows.Forms.MaskedTextBox)control).Text = string.Empty;
                    }
                    else if (control.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        ((System.Windows.Forms.CheckBox)control).Checked = false;
                    }
                }
                catch (Exception Ex)
                {
                    Console.WriteLine(Ex);
                }
            }
        }
        /// <summary>
        /// KeyPreview makes the form receive KeyDown before the focused control, which is what lets
        /// frm_KeyDown turn Enter into Tab. An MDI child is pinned to the parent's top-left corner.
        /// WinForms refuses to show an MDI child modally, so IsModel should be true only with a
        /// null MdiParent. Otherwise the exception is caught below and only written to the console.
        /// </summary>
        public static void ShowForm(Form frm, bool IsModel, Form MdiParent)
        {
            try
            {
                frm.KeyPreview = true;
                frm.KeyDown += new KeyEventHandler(frm_KeyDown);
                if (MdiParent != null)
                {
                    frm.MdiParent = MdiParent;
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.Location = new System.Drawing.Point(0, 0);
                }
                if (IsModel)
                {
                    // ShowDialog blocks until the form closes, while Show returns at once, so
                    // callers in the non-modal case continue while the form is open.
                    frm.ShowDialog();
                }
                else
                {
                    frm.Show();
                }
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex);
            }
        }

        /// <summary>
        /// Enter sends a Tab keystroke, so focus moves to the next control in tab order. The event
        /// is not marked handled, so the focused control still receives the Enter key as well.
        /// </summary>
        private static void frm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Builds one of three query shapes on kyc_codes. With both Code and PCode empty, it
        /// returns the top-level rows (pcode null). With only Code, it returns that code among the
        /// top-level rows. With a PCode, it returns the rows under that parent, narrowed by Code
        /// when given. The columns are aliased Value and Name, which the ComboBox binding uses.
        /// </summary>
        private static DataTable GetStaticData(string Code, string PCode, StaticDataType CodeType)
        {
            System.Data.IDbCommand cmd = CreateCommand();
            if (string.IsNullOrEmpty(Code) && string.IsNullOrEmpty(PCode))
            {
                cmd.CommandText = "select code Value,des name from kyc_codes where pcode is null  ";
            }
            else
            {
                // The constant 1=1 lets every later filter be appended with a leading "and",
                // whichever of them apply.
                cmd.CommandText = "select code value,des name from kyc_codes  where 1=1";
                if (!string.IsNullOrEmpty(Code))
                {
                    cmd.CommandText += "  and  code = :CODE";
                    AddParameter(cmd, "CODE", Code);
                }
                if (!string.IsNullOrEmpty(PCode))
                {
                    cmd.CommandText += "  and  pcode = :PCODE";
                    AddParameter(cmd, "PCODE", PCode);
                }
                else
                {
                    // With Code set but PCode empty, the lookup is limited to top-level rows, so
                    // the same code under a parent is not matched.
                    cmd.CommandText += "  and  pcode is null ";
                }
            }
            // Each StaticDataType maps to a two-digit type string, from '01' for Segment up to
            // '58' for PcdData. GetSetcmboName repeats this mapping, so a new category must be
            // added to both chains with the same number. A value matching no branch adds no type
            // filter, which returns rows of every category.
            if (CodeType == StaticDataType.Segment)
            {
                cmd.CommandText += "  and  type = '01'";
            }
            else if (CodeType == StaticDataType.ClientCategoty)
            {
                cmd.CommandText += "  and  type = '02'";
            }
            else if (CodeType == StaticDataType.ClientKYCStatus)
            {
                cmd.CommandText += "  and  type = '03'";
            }
            else if (CodeType == StaticDataType.Gender)
            {
                cmd.CommandText += "  and  type = '04'";
            }
            else if (CodeType == StaticDataType.Nationality)
            {
                cmd.CommandText += "  and  type = '05'";
            }
            else if (CodeType == StaticDataType.IDProof)
            {
                cmd.CommandText += "  and  type = '06'";
            }
            else if (CodeType == StaticDataType.MaritalStatus)
            {
                cmd.CommandText += "  and  type = '07'";
            }

            else if (CodeType == StaticDataType.IndividualStatus)
            {
                cmd.CommandText += "  and  type = '08'";
            }
            else if (CodeType == StaticDataType.NonIndividualStatus)
            {
                cmd.CommandText += "  and  type = '09'";
            }
            else if (CodeType == StaticDataType.Country)
            {
                cmd.CommandText += "  and  type = '10'";
            }
            else if (CodeType == StaticDataType.State)
            {
                cmd.CommandText += "  and  type = '11'";
            }
            else if (CodeType == StaticDataType.AddressProof)
            {
                cmd.CommandText += "  and  type = '12'";
            }
            else if (CodeType == StaticDataType.Occupation)
            {
                cmd.CommandText += "  and  type = '13'";
            }
            else if (CodeType == StaticDataType.MobileEmailRelation)
            {
                cmd.CommandText += "  and  type = '14'";
            }
            else if (CodeType == StaticDataType.AnnualIncome)
            {
                cmd.CommandText += "  and  type = '15'";
            }
            else if (CodeType == StaticDataType.PoliticallyExpPerson)
            {
                cmd.CommandText += "  and  type = '16'";
            }
            else if (CodeType == StaticDataType.SpacialSector)
            {
                cmd.CommandText += "  and  type = '17'";
            }
            else if (CodeType == StaticDataType.BankMaster)
            {
                cmd.CommandText += "  and  type = '18'";
            }
            else if (CodeType == StaticDataType.BankAccountType)
            {
                cmd.CommandText += "  and  type = '19'";
            }
            else if (CodeType == StaticDataType.DepositoryType)
            {
                cmd.CommandText += "  and  type = '20'";
            }
            else if (CodeType == StaticDataType.FinancialProof)
            {
                cmd.CommandText += "  and  type = '21'";
            }
            else if (CodeType == StaticDataType.KDCDocumentsTypes)
            {
                cmd.CommandText += "  and  type = '22'";
            }
            else if (CodeType == StaticDataType.CallType)
            {
                cmd.CommandText += "  and  type = '23'";
            }
            else if (CodeType == StaticDataType.CallStatus)
            {
                cmd.CommandText += "  and  type = '24'";
            }
            else if (CodeType == StaticDataType.CallRelation)
            {
                cmd.CommandText += "  and  type = '25'";
            }
            else if (CodeType == StaticDataType.UnderSchemeAc)
            {
                cmd.CommandText += "  and  type = '26'";
            }
            else if (CodeType == StaticDataType.NonIndividualAuthSign)
            {
                cmd.CommandText += "  and  type = '27'";
            }
            else if (CodeType == StaticDataType.ClientKDCStatus)
            {
                cmd.CommandText += "  and  type = '28'";
            }
            else if(CodeType==StaticDataType.SegmentType)
            {
                cmd.CommandText += "  and  type = '29'";
            }
            else if (CodeType == StaticDataType.NSECategoty)
            {
                cmd.CommandText += "  and  type = '30'";
            }
            else if (CodeType == StaticDataType.BSEType)
            {
                cmd.CommandText += "  and  type = '31'";
            }
            else if (CodeType == StaticDataType.BSEStatus)
            {
                cmd.CommandText += "  and  type = '32'";
            }
            else if (CodeType == StaticDataType.BSECategoty)
            {
                cmd.CommandText += "  and  type = '33'";
            }
            else if (CodeType == StaticDataType.DATAType)
            {
                cmd.CommandText += "  and  type = '34'";
            }
            else if (CodeType == StaticDataType.BADocType)
            {
                cmd.CommandText += "  and  type = '35'";
            }
            else if (CodeType == StaticDataType.BAType)
           {
                cmd.CommandText += "  and  type = '36'";
            }
            else if (CodeType == StaticDataType.BACategory)
            {
                cmd.CommandText += "  and  type = '37'";
            }
            else if (CodeType == StaticDataType.EducationProof)
            {
                cmd.CommandText += " and type='38'";
            }
            else if (CodeType == StaticDataType.LOAReletions)
            {
                cmd.CommandText += " and type='39'";
            }
            else if (CodeType == StaticDataType.ReportEntity)
            {
                cmd.CommandText += " and type='40'";
            }
            else if (CodeType == StaticDataType.ReportBy)
            {
                cmd.CommandText += " and type='41'";
            }
            else if (CodeType == StaticDataType.ModeType)
            {
                cmd.CommandText += " and type='42'";
            }
            else if (CodeType == StaticDataType.RequestType)
            {
                cmd.CommandText += " and type='43'";
            }
            else if (CodeType == StaticDataType.ProblemType)
            {
                cmd.CommandText += " and type='44'";
            }
            else if (CodeType == StaticDataType.Priority)
            {
                cmd.CommandText += " and type='45'";
            }
            else if (CodeType == StaticDataType.Fyear)
            {
                cmd.CommandText += " and type='46'";
            }
            else if (CodeType == StaticDataType.RequestStatus)
            {
                cmd.CommandText += " and type='47'";
            }
            else if (CodeType == StaticDataType.NomRelations)
            {
                cmd.CommandText += " and type='48'";
            }
            else if (CodeType == StaticDataType.CStatus)
            {
                cmd.CommandText += " and type='49'";
            }
            else if (CodeType == StaticDataType.CBelongTo)
            {
                cmd.CommandText += " and type='50'";
            }
            else if (CodeType == StaticDataType.DocLevel)
            {
                cmd.CommandText += " and type='51'";
            }
            else if (CodeType == StaticDataType.KDCLevel)
            {
                cmd.CommandText += " and type='52'";
            }
            else if (CodeType == StaticDataType.Scantype)
            {
                cmd.CommandText += " and type='53'";
            }
            else if (CodeType == StaticDataType.NomRelns)
            {
                cmd.CommandText += " and type='54'";
            }
            else if (CodeType == StaticDataType.Ckycfilename)
            {
                cmd.CommandText += " and type='55'";
            }
            else if (CodeType == StaticDataType.KdcFlag)
            {
                cmd.CommandText += " and type='56'";
            }
            else if (CodeType == StaticDataType.HolderType)
            {
                cmd.CommandText += " and type='57'";
            }
            else if (CodeType == StaticDataType.PcdData)
            {
                cmd.CommandText += " and type='58'";
            }
            // The query has no ORDER BY, so row order, including which row counts as first for
            // callers, is whatever the database returns.
            return GetDataTable(cmd);
        }

        /// <summary>
        /// Returns the Name column of the first matching row, or an empty string when nothing
        /// matches. A NULL description also comes back as empty, because DBNull.ToString is empty.
        /// </summary>
        public static string GetStaticCodeDesc(string Code, string PCode, StaticDataType CodeType)
        {
            DataTable dt=GetStaticData(Code, PCode, CodeType);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["name"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Has two modes, chosen by the arguments. With both codes empty, it binds the whole
        /// category list to the combo. Otherwise it only selects, in the already bound list, the
        /// value found for Code and PCode.
        /// </summary>
        public static void GetSetStaticData(ComboBox cmb, string Code, string PCode, StaticDataType CodeType)
        {
            DataTable dt = GetStaticData(Code, PCode, CodeType);
            if (string.IsNullOrEmpty(Code) && string.IsNullOrEmpty(PCode))
            {
                // Any earlier DataSource is released and Items are cleared before DataSource is
                // set, because the two ways of filling a ComboBox cannot be mixed.
                cmb.DataSource = null;
                cmb.Items.Clear();
                // These names match the query's Name and Value aliases. DataTable column lookup
                // ignores case, so they resolve against the NAME and VALUE columns the database
                // returns.
                cmb.DisplayMember = "Name";
                cmb.ValueMember = "Value";
                // A blank first row, so that the combo starts empty and the user can pick an
                // empty choice.
                DataRow blank = dt.NewRow();
                // Two values because the query returns exactly two columns, value then name.
                blank.ItemArray = new object[] { string.Empty, string.Empty };
                dt.Rows.InsertAt(blank, 0);
                cmb.DataSource = dt;
            }
            else
            {
                // Lookup mode selects by the value column of the first match, and leaves the
                // combo unselected when nothing matches.
                if (dt.Rows.Count > 0)
                    cmb.SelectedValue = dt.Rows[0][0];
                else
                    cmb.SelectedIndex = -1;
            }           
        }
        /// <summary>
        /// Fill-mode shortcut: both codes are empty, so the combo is rebound to the whole top-level
        /// list of the category.
        /// </summary>
        public static void GetSetStaticData(ComboBox cmb, StaticDataType CodeType)
        {
            GetSetStaticData(cmb, string.Empty, string.Empty, CodeType);

        }
        /// <summary>
        /// Returns the description for one code within a category, or an empty string when cvalue
        /// is empty, not found, or the stored description is NULL.
        /// </summary>
        public static string GetSetcmboName(StaticDataType CodeType,string cvalue)
        {
            DataTable dt = null;
            string cmbName = "";
            System.Data.IDbCommand cmd = CreateCommand();
            // An empty cvalue skips the query entirely and returns "".
            if (cvalue != "")
            {
                // Only code and type filter this lookup; pcode is not used, so a code that appears
                // under several parents returns whichever matching row the database lists first.
                // The bind name is PCODE, and it carries cvalue.
                cmd.CommandText = "select  des from kyc_codes  where code=:PCODE ";
                if (CodeType == StaticDataType.Segment)
                {
                    cmd.CommandText += "  and  type = '01'";
                }
                else if (CodeType == StaticDataType.ClientCategoty)
                {
                    cmd.CommandText += "  and  type = '02'";
                }
                else if (CodeType == StaticDataType.ClientKYCStatus)
                {
                    cmd.CommandText += "  and  type = '03'";
                }
                else if (CodeType == StaticDataType.Gender)
                {
                    cmd.CommandText += "  and  type = '04'";
                }
                else if (CodeType == StaticDataType.Nationality)
                {
                    cmd.CommandText += "  and  type = '05'";
                }
                else if (CodeType == StaticDataType.IDProof)
                {
                    cmd.CommandText += "  and  type = '06'";
                }
                else if (CodeType == StaticDataType.MaritalStatus)
                {
                    cmd.CommandText += "  and  type = '07'";
                }

                else if (CodeType == StaticDataType.IndividualStatus)
                {
                    cmd.CommandText += "  and  type = '08'";
                }
                else if (CodeType == StaticDataType.NonIndividualStatus)
                {
                    cmd.CommandText += "  and  type = '09'";
                }
                else if (CodeType == StaticDataType.Country)
                {
                    cmd.CommandText += "  and  type = '10'";
                }
                else if (CodeType == StaticDataType.State)
                {
                    cmd.CommandText += "  and  type = '11'";
                }
                else if (CodeType == StaticDataType.AddressProof)
                {
                    cmd.CommandText += "  and  type = '12'";
                }
                else if (CodeType == StaticDataType.Occupation)
                {
                    cmd.CommandText += "  and  type = '13'";
                }
                else if (CodeType == StaticDataType.MobileEmailRelation)
                {
                    cmd.CommandText += "  and  type = '14'";
                }
                else if (CodeType == StaticDataType.AnnualIncome)
                {
                    cmd.CommandText += "  and  type = '15'";
                }
                else if (CodeType == StaticDataType.PoliticallyExpPerson)
                {
                    cmd.CommandText += "  and  type = '16'";
                }
                else if (CodeType == StaticDataType.SpacialSector)
                {
                    cmd.CommandText += "  and  type = '17'";
                }
                else if (CodeType == StaticDataType.BankMaster)
                {
                    cmd.CommandText += "  and  type = '18'";
                }
                else if (CodeType == StaticDataType.BankAccountType)
                {
                    cmd.CommandText += "  and  type = '19'";
                }
                else if (CodeType == StaticDataType.DepositoryType)
                {
                    cmd.CommandText += "  and  type = '20'";
                }
                else if (CodeType == StaticDataType.FinancialProof)
                {
                    cmd.CommandText += "  and  type = '21'";
                }
                else if (CodeType == StaticDataType.KDCDocumentsTypes)
                {
                    cmd.CommandText += "  and  type = '22'";
                }
                else if (CodeType == StaticDataType.CallType)
                {
                    cmd.CommandText += "  and  type = '23'";
                }
                else if (CodeType == StaticDataType.CallStatus)
                {
                    cmd.CommandText += "  and  type = '24'";
                }
                else if (CodeType == StaticDataType.CallRelation)
                {
                    cmd.CommandText += "  and  type = '25'";
                }
                else if (CodeType == StaticDataType.UnderSchemeAc)
                {
                    cmd.CommandText += "  and  type = '26'";
                }
                else if (CodeType == StaticDataType.NonIndividualAuthSign)
                {
                    cmd.CommandText += "  and  type = '27'";
                }
                else if (CodeType == StaticDataType.ClientKDCStatus)
                {
                    cmd.CommandText += "  and  type = '28'";
                }
                else if (CodeType == StaticDataType.SegmentType)
                {
                    cmd.CommandText += "  and  type = '29'";
                }
                else if (CodeType == StaticDataType.NSECategoty)
                {
                    cmd.CommandText += "  and  type = '30'";
                }
                else if (CodeType == StaticDataType.BSEType)
                {
                    cmd.CommandText += "  and  type = '31'";
                }
                else if (CodeType == StaticDataType.BSEStatus)
                {
                    cmd.CommandText += "  and  type = '32'";
                }
                else if (CodeType == StaticDataType.BSECategoty)
                {
                    cmd.CommandText += "  and  type = '33'";
                }
                else if (CodeType == StaticDataType.DATAType)
                {
                    cmd.CommandText += "  and  type = '34'";
                }
                else if (CodeType == StaticDataType.BADocType)
                {
                    cmd.CommandText += "  and  type = '35'";
                }
                else if (CodeType == StaticDataType.BAType)
                {
                    cmd.CommandText += "  and  type = '36'";
                }
                else if (CodeType == StaticDataType.BACategory)
                {
                    cmd.CommandText += "  and  type = '37'";
                }
                else if (CodeType == StaticDataType.EducationProof)
                {
                    cmd.CommandText += " and type='38'";
                }
                else if (CodeType == StaticDataType.LOAReletions)
                {
                    cmd.CommandText += " and type='39'";
                }
                else if (CodeType == StaticDataType.ReportEntity)
                {
                    cmd.CommandText += " and type='40'";
                }
                else if (CodeType == StaticDataType.ReportBy)
                {
                    cmd.CommandText += " and type='41'";
                }
                else if (CodeType == StaticDataType.ModeType)
                {
                    cmd.CommandText += " and type='42'";
                }
                else if (CodeType == StaticDataType.RequestType)
                {
                    cmd.CommandText += " and type='43'";
                }
                else if (CodeType == StaticDataType.ProblemType)
                {
                    cmd.CommandText += " and type='44'";
                }
                else if (CodeType == StaticDataType.Priority)
                {
                    cmd.CommandText += " and type='45'";
                }
                else if (CodeType == StaticDataType.Fyear)
                {
                    cmd.CommandText += " and type='46'";
                }
                else if (CodeType == StaticDataType.RequestStatus)
                {
                    cmd.CommandText += " and type='47'";
                }
                else if (CodeType == StaticDataType.NomRelations)
                {
                    cmd.CommandText += " and type='48'";
                }
                else if (CodeType == StaticDataType.CStatus)
                {
                    cmd.CommandText += " and type='49'";
                }
                else if (CodeType == StaticDataType.CBelongTo)
                {
                    cmd.CommandText += " and type='50'";
                }
                else if (CodeType == StaticDataType.DocLevel)
                {
                    cmd.CommandText += " and type='51'";
                }
                else if (CodeType == StaticDataType.KDCLevel)
                {
                    cmd.CommandText += " and type='52'";
                }
                else if (CodeType == StaticDataType.Scantype)
                {
                    cmd.CommandText += " and type='53'";
                }
                else if (CodeType == StaticDataType.NomRelns)
                {
                    cmd.CommandText += " and type='54'";
                }
                else if (CodeType == StaticDataType.Ckycfilename)
                {
                    cmd.CommandText += " and type='55'";
                }
                else if (CodeType == StaticDataType.KdcFlag)
                {
                    cmd.CommandText += " and type='56'";
                }
                else if (CodeType == StaticDataType.HolderType)
                {
                    cmd.CommandText += " and type='57'";
                }
                else if (CodeType == StaticDataType.PcdData)
                {
                    cmd.CommandText += " and type='58'";
                }
                AddParameter(cmd, "PCODE",cvalue);
                dt = GetDataTable(cmd);
                if (dt.Rows.Count > 0 && dt.Rows[0]["DES"] != System.DBNull.Value)
                {
                    cmbName = dt.Rows[0]["DES"].ToString();
                }
                else
                {
                    cmbName = "";
                }
            }
            return cmbName;
        }
        /// <summary>
        /// Fill mode stretches the columns to share the grid's width by their FillWeight. Row
        /// heights are left as set, with no automatic resizing.
        /// </summary>
        public static void GridViewAutoSize(DataGridView grd)
        {
            grd.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grd.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
        }
        /// <summary>
        /// With both codes empty, this only clears the selection and runs no query. Otherwise it
        /// delegates to the lookup mode of GetSetStaticData, which selects the matching value in
        /// the bound list.
        /// </summary>
        public static void SetStaticData(ComboBox cmb, string Code, string PCode, StaticDataType CodeType)
        {
            if (string.IsNullOrEmpty(Code) && string.IsNullOrEmpty(PCode))
            {
                cmb.SelectedIndex = -1;
            }
            else
            {
                GetSetStaticData(cmb, Code, PCode, CodeType);
            }
        }

        /// <summary>
        /// PCode is passed empty, so a non-empty Code is looked up among the top-level rows (pcode
        /// null), and an empty Code just clears the selection.
        /// </summary>
        public static void SetStaticData(ComboBox cmb, string Code, StaticDataType CodeType)
        {
             SetStaticData(cmb, Code, string.Empty, CodeType);
        }
    }
}
