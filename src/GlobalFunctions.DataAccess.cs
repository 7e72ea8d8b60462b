/*
 * Provides static helpers that run Oracle commands on one shared connection and an optional shared
 * transaction, both held in GlobalVariable, and helpers that move values between query results and
 * WinForms controls. Callers build a command with CreateCommand and AddParameter, then run it
 * through GetDataTable or ExecuteNonQuery. Those two attach GlobalVariable.GlobalConnection, and
 * GlobalVariable.GlobalTransaction when it is not null, just before execution, so callers never
 * set them. Nothing here opens, commits or closes anything, so the shared connection must already
 * be open. The remark, lock-code and user-name routines follow the same build, bind and execute
 * path with fixed SQL, GetDatabaseValue and SetDatabaseValue turn column values into display text
 * or control state, and a private routine substitutes single characters through one of eight
 * rotation tables.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.OracleClient;




namespace Utility
{
    public partial class GlobalFunctions
    {

        #region "Database Functions"

        /// <summary>
        /// Runs cmd as a query on the shared connection and copies its first result set into a new
        /// DataTable. The connection is replaced on every call, so any connection the caller set is
        /// ignored. The transaction is only replaced when a global one exists; otherwise whatever
        /// the command already carries stays.
        /// </summary>
        public static  DataTable GetDataTable(IDbCommand cmd)
        {
            DataTable dataTable=new DataTable();
            // Assigned before the transaction check so that every read through this method uses
            // the same session as the writes made through ExecuteNonQuery.
            cmd.Connection = GlobalVariable.GlobalConnection;
            // Enlisting in the shared transaction puts the query in the same unit of work as
            // earlier writes through ExecuteNonQuery, so it sees their uncommitted rows.
            if (GlobalVariable.GlobalTransaction != null)
                cmd.Transaction = GlobalVariable.GlobalTransaction;
            // DataTable.Load builds the columns from the reader's schema and reads the rows of the
            // first result set, so an empty result gives a table with columns but no rows.
            dataTable.Load(cmd.ExecuteReader());
            return dataTable;

        }

        /// <summary>
        /// Variant for stored procedures that return a ref cursor. The command runs as a non-query,
        /// and the named output parameter then holds an OracleDataReader whose rows are loaded into
        /// the table. That parameter is the one AddParameter creates for DbType.Object,
        /// OracleType.Cursor, with Output direction. Both casts below are direct, so the command
        /// and that parameter must be Oracle types or an InvalidCastException is thrown.
        /// </summary>
        public static DataTable GetDataTable(IDbCommand cmd, string OutParamName)
        {
            DataTable dataTable = new DataTable();
            cmd.Connection = GlobalVariable.GlobalConnection;
            if (GlobalVariable.GlobalTransaction != null)
                cmd.Transaction = GlobalVariable.GlobalTransaction;
            // Execution has to come before the parameter is read, because the cursor value only
            // exists once the procedure has run.
            cmd.ExecuteNonQuery();
            // The lookup is by name, so OutParamName must be the same string that was passed to
            // AddParameter. A name that is not in the collection makes the indexer throw instead
            // of returning null.
            OracleParameter  outparam = (OracleParameter)cmd.Parameters[OutParamName];
            // The output value is cast straight to a reader, so an output parameter that is not a
            // cursor fails here.
            OracleDataReader odr = (OracleDataReader)outparam.Value;
            
            // Load consumes the cursor's rows into the table; a cursor with no rows gives columns
            // only.
            dataTable.Load(odr);
            return dataTable;

        }
        /// <summary>
        /// Runs an insert, update, delete or procedure call on the shared connection, inside the
        /// shared transaction when one exists, and returns the count the provider reports.
        /// Committing or rolling back is left to whatever owns GlobalVariable.GlobalTransaction, so
        /// a write made here stays pending until that happens.
        /// </summary>
        public static int ExecuteNonQuery(IDbCommand cmd)
        {
            int i = 0;
            if (GlobalVariable.GlobalTransaction != null)
                cmd.Transaction = GlobalVariable.GlobalTransaction;
            cmd.Connection = GlobalVariable.GlobalConnection;
            // i is always overwritten here. If the provider throws, the exception reaches the
            // caller and nothing is returned.
            i = cmd.ExecuteNonQuery();
            return i;

        }
        /// <summary>
        /// Every command built by this class is an OracleCommand, which the Oracle-specific casts
        /// in GetDataTable and AddParameter rely on. The caller sets CommandText, and CommandType
        /// where needed, and the connection is attached only at execution.
        /// </summary>
        public static IDbCommand CreateCommand()
        {
            return new   System.Data.OracleClient.OracleCommand();
        }
        /// <summary>
        /// Creates an Oracle parameter, translates the generic DbType into an OracleType for the
        /// types this code spells out, and appends the parameter to cmd. Strings become VarChar,
        /// Date becomes DateTime, Object becomes Cursor for ref-cursor outputs, and all five
        /// numeric types become Number. Any other DbType is set through the generic DbType
        /// property. The parameter is returned so the caller can read its value after execution.
        /// </summary>
        public static IDbDataParameter AddParameter(IDbCommand cmd, string name, DbType dbtype, ParameterDirection direction, object value)
        {
            // The parameter is created as an OracleParameter, so the as-casts in the branches
            // below never yield null.
            IDbDataParameter parameter = new   System.Data.OracleClient.OracleParameter ();
            // The name is the placeholder in CommandText without its colon, as the inserts below
            // show: :PTag is bound by a parameter named PTag.
            parameter.ParameterName = name;
            // Example: DbType.Int32 with value 42 matches the numeric branch and is bound as
            // OracleType.Number. DbType.Boolean matches none of the tests and falls through to
            // parameter.DbType.
            if (dbtype==System.Data.DbType.String)
                (parameter  as OracleParameter ).OracleType =OracleType.VarChar  ;
            else if  (dbtype==System.Data.DbType.Date)
                (parameter   as OracleParameter ).OracleType =OracleType.DateTime  ;
            else if  (dbtype==System.Data.DbType.Object)
                (parameter  as OracleParameter ).OracleType =OracleType.Cursor   ;
            else if  (dbtype==System.Data.DbType.Int16 ||
                       dbtype==System.Data.DbType.Int32 ||
                       dbtype==System.Data.DbType.Int64 ||
                       dbtype==System.Data.DbType.Decimal ||
                       dbtype==System.Data.DbType.Double 
                       
                       )
                (parameter  as OracleParameter ).OracleType =OracleType.Number;
            else
                parameter.DbType= dbtype;
            parameter.Direction = direction;
            // Output parameters get no value, so Value stays unset until the command runs. Input,
            // InputOutput and ReturnValue directions all take the supplied value.
            if (direction != ParameterDirection.Output)
                parameter.Value = value;
            // Adding the parameter to the command's collection lets execution bind it, and lets a
            // caller find it again by name, as GetDataTable(cmd, OutParamName) does.
            cmd.Parameters.Add(parameter);
            return parameter;
        }
       

       
        /// <summary>
        /// Shortcut for an input parameter with an explicit type. The argument order differs from
        /// the full overload: value comes before dbtype.
        /// </summary>
        public static IDbDataParameter  AddParameter  (IDbCommand  cmd ,string name, object value, DbType dbtype)
        {
            return AddParameter(cmd, name, dbtype, ParameterDirection.Input, value);
        }
        /// <summary>
        /// Binds value as an input VarChar whatever its runtime type. Every column in the remark
        /// and lock-code inserts goes through this overload.
        /// </summary>
        public static IDbDataParameter  AddParameter  (IDbCommand  cmd, string name, object value)
        {
            return AddParameter (cmd, name, DbType.String, ParameterDirection.Input , value );
        }


        #endregion

        #region "String manipulation Functions"
        /// <summary>
        /// Removes the placeholder and separator characters that a masked input leaves behind.
        /// Underscores and hyphens first become spaces, then every space is deleted, so the
        /// remaining characters close up, and Trim then removes other leading or trailing
        /// whitespace such as tabs. Example: "12-34_5 " becomes "12 34 5 " and then "12345". Null
        /// or empty input returns string.Empty, never null.
        /// </summary>
        public static string RemoveMaskPadding(string data)
        {
            if (string.IsNullOrEmpty(data)) return string.Empty;
            else
                return data.Replace('_', ' ').Replace('-', ' ').Replace(" ", string.Empty).Trim();

        }        

		/// <summary>
		/// Calls the stored procedure SYSTEM.PKG_BOPARAM_CTX.SET_CONTEXT with NAME = "USER_NAME"
		/// and VALUE = the login user ID, both bound as input VarChar through the three-argument
		/// AddParameter. The method builds its own OracleCommand and sets the connection and
		/// transaction itself rather than going through ExecuteNonQuery, with the same result: it
		/// uses the shared connection, and the shared transaction when one exists.
		/// </summary>
		public static void SetuserName()
        {
            // This builds an OracleCommand directly instead of calling CreateCommand; both give
            // the same type.
            OracleCommand _cmd = new OracleCommand();
            _cmd.Connection =GlobalVariable.GlobalConnection ;
            // CommandText holds only the procedure name. That works because CommandType is set to
            // StoredProcedure before execution; the order of these assignments does not matter as
            // long as all of them happen before ExecuteNonQuery.
            _cmd.CommandText = "SYSTEM.PKG_BOPARAM_CTX.SET_CONTEXT";
            AddParameter(_cmd, "NAME", "USER_NAME");
            AddParameter(_cmd, "VALUE", GlobalVariable.LoginUserID);
            _cmd.CommandType = CommandType.StoredProcedure;
            if (GlobalVariable.GlobalTransaction != null)
                _cmd.Transaction = GlobalVariable.GlobalTransaction;
            // The returned count is discarded, and an error raised by the procedure reaches the
            // caller as an exception.
            _cmd.ExecuteNonQuery();
        }   

        /// <summary>
        /// Inserts one row into KYC_REMARK for the given tag, registration number, segment and PAN.
        /// The row is stamped with the database server's sysdate and the current login user ID, and
        /// STATUS is fixed at "N". All values are bound as input VarChar, and the insert runs
        /// through ExecuteNonQuery, so it joins the shared transaction when one is open and is not
        /// committed here.
        /// </summary>
        public static void AddRemark(string Tag,string Remark,string RegNo,string segment,string PAN)
        {
            string user=GlobalVariable.LoginUserID;

            IDbCommand cmd=CreateCommand() ;
            cmd = GlobalFunctions.CreateCommand();           

            // Each :name placeholder is matched by a parameter below with the same name minus the
            // colon. REMARK_DATE is filled by sysdate on the server, so the client's clock plays
            // no part.
            cmd.CommandText ="insert into KYC_REMARK(REMARK_TAG,REG_NO,REMARK_DATE,USERID,REMARK,SEGMENT,KYC_PAN,STATUS) values (:PTag,:PRegNo,sysdate,:PuserID,:PRemark,:PSEGMENT,:PKYC_PAN,:PSTATUS)";
            GlobalFunctions.AddParameter(cmd,"PTag",Tag );
            GlobalFunctions.AddParameter(cmd,"PRegNo", RegNo);
            // The user ID is read from GlobalVariable when the method runs, not taken as an
            // argument, so each remark is recorded against whoever is logged in at that moment.
            GlobalFunctions.AddParameter(cmd, "PuserID",GlobalVariable.LoginUserID );
            GlobalFunctions.AddParameter(cmd, "PRemark", Remark);
            GlobalFunctions.AddParameter(cmd, "PSEGMENT",segment);
            GlobalFunctions.AddParameter(cmd, "PKYC_PAN",PAN );
            // Every remark written here starts with STATUS "N"; nothing in this method writes any
            // other status.
            GlobalFunctions.AddParameter(cmd, "PSTATUS", "N");
            GlobalFunctions.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Writes the same row as AddRemark, with the same parameters, sysdate stamp and fixed
        /// STATUS "N", but into KDC_REMARK. The column list, including KYC_PAN, is identical, so
        /// the statement only runs against a table that has all of these column names.
        /// </summary>
        public static void AddKDCRemark(string Tag,string Remark,string RegNo,string segment,string PAN)
        {
            string user=GlobalVariable.LoginUserID;

            IDbCommand cmd=CreateCommand() ;
            cmd = GlobalFunctions.CreateCommand();           

            // Uses the same placeholder names as AddRemark, so the parameter lines below pair with
            // this statement exactly as AddRemark's pair with its own.
            cmd.CommandText ="insert into KDC_REMARK(REMARK_TAG,REG_NO,REMARK_DATE,USERID,REMARK,SEGMENT,KYC_PAN,STATUS) values (:PTag,:PRegNo,sysdate,:PuserID,:PRemark,:PSEGMENT,:PKYC_PAN,:PSTATUS)";
            GlobalFunctions.AddParameter(cmd,"PTag",Tag );
            GlobalFunctions.AddParameter(cmd,"PRegNo", RegNo);
            GlobalFunctions.AddParameter(cmd, "PuserID",GlobalVariable.LoginUserID );
            GlobalFunctions.AddParameter(cmd, "PRemark", Remark);
            GlobalFunctions.AddParameter(cmd, "PSEGMENT",segment);
            GlobalFunctions.AddParameter(cmd, "PKYC_PAN",PAN );
            GlobalFunctions.AddParameter(cmd, "PSTATUS", "N");
            GlobalFunctions.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Records a lock code with its name and remark in LOCK_CODE, adding the machine IP and
        /// user ID from GlobalVariable and the server's sysdate as the entry time. Code, name and
        /// remark use the short AddParameter overload. IP and user use the full overload with
        /// String and Input, so all five are bound as VarChar inputs.
        /// </summary>
        public static void AddLockCode(string code,string name,string remark)
        {
            IDbCommand cmd = null ;        
            cmd =CreateCommand() ;
            // ENTRYDATETIME comes from sysdate, the database server's clock, not from the client
            // machine.
            cmd.CommandText ="insert into LOCK_CODE(LOCK_CCODE,LOCK_NAME,LOCK_REMARK,MACHINEIP,USER_ID,ENTRYDATETIME) values (:PLOCK_CCODE,:PLOCK_NAME,:PLOCK_REMARK,:PMACHINEIP,:PUSER_ID,sysdate)";
            AddParameter (cmd,"PLOCK_CCODE",code);
            AddParameter (cmd,"PLOCK_NAME",name);
            AddParameter (cmd,"PLOCK_REMARK",remark);
            // The IP and user are read from GlobalVariable at call time, so they carry whatever
            // was stored there before this call.
            AddParameter(cmd, "PMACHINEIP", DbType.String, ParameterDirection.Input, GlobalVariable.IPAddress);
            AddParameter(cmd, "PUSER_ID", DbType.String, ParameterDirection.Input, GlobalVariable.LoginUserID);
            // The insert runs in the shared transaction when one exists; the row is not committed
            // here.
            ExecuteNonQuery(cmd);
           
        }
		/// <summary>
		/// Formats Value with an empty format string, which gives the "{0:}" pattern and the
		/// value's default text under GlobalVariable.Culture. DBNull gives string.Empty.
		/// </summary>
		public static string GetDatabaseValue(object Value)
        {
            return GetDatabaseValue(Value, string.Empty);
        }

        /// <summary>
        /// Builds a composite format such as "{0:N2}" from Format and applies it under
        /// GlobalVariable.Culture, so separators and date names follow that culture rather than the
        /// thread's. Example: Value 1234.5 with Format "N2" gives "1,234.50" in a culture with
        /// comma grouping and a dot decimal. DBNull gives string.Empty, and a plain null also
        /// formats to an empty string, since string.Format writes nothing for a null argument. A
        /// Format containing a brace breaks the pattern and makes string.Format throw a
        /// FormatException.
        /// </summary>
        public static string GetDatabaseValue(object Value, string Format)
        {
            if (Value == DBNull.Value) return string.Empty;
            else return string.Format(GlobalVariable.Culture, "{0:" + Format + "}", Value); ;
        }
        /// <summary>
        /// Formats Value as the two-argument overload does, then limits its length when MaxSize is
        /// positive. A MaxSize of zero or less turns the limit off and returns the formatted text
        /// as it is.
        /// </summary>
        public static string GetDatabaseValue(object Value, int MaxSize, string Format)
        {
            string text = GetDatabaseValue(Value, Format);
            if (MaxSize <= 0) return text;
            else
            {
                if (text.Length >= MaxSize)
                    return text.Substring(0, MaxSize - 1);
                else
                    return text;
            }
        }

        /// <summary>
        /// Length-limited text with default formatting; a MaxSize of 0 or less means no limit.
        /// </summary>
        public static string GetDatabaseValue(object Value, int MaxSize)
        {
            return GetDatabaseValue(Value, MaxSize, string.Empty);
        }

        /// <summary>
        /// Turns a stored code into its description. The raw value is formatted and limited by
        /// MaxSize, looked up through GetStaticCodeDesc for the given CodeType, and the description
        /// is passed to Mid with start 0 and length MaxSize.
        /// </summary>
        public static string GetDatabaseValue(object Value, int MaxSize, StaticDataType CodeType)
        {
            // The limit is applied to the code before the lookup as well as to the description
            // after it, so a code longer than MaxSize is looked up in its shortened form.
            string text = GetDatabaseValue(Value, MaxSize, string.Empty);
            // DBNull or an empty value returns early, so no lookup is attempted for a missing
            // code.
            if (string.IsNullOrEmpty(text)) return text;
            text = GetStaticCodeDesc(text, string.Empty, CodeType);
            return Mid(text, 0, MaxSize);
        }

        /// <summary>
        /// Writes a database value into a control with no format string; the three-argument
        /// overload decides how each control type is handled.
        /// </summary>
        public static void SetDatabaseValue(object ctl, object Value)
        {
            SetDatabaseValue(ctl, Value, string.Empty);
        }


        /// <summary>
        /// Writes a column value into a WinForms control, choosing the behaviour by the control's
        /// exact runtime type. A class derived from one of the listed controls matches no branch
        /// and is left untouched, and so is any unlisted control type, with no error raised. Each
        /// branch handles DBNull first with a reset value, then converts a real value for that
        /// control.
        /// </summary>
        public static void SetDatabaseValue(object ctl, object Value, string Format)
        {
           
            // Calling GetType needs ctl to be non-null; a null control throws a
            // NullReferenceException here.
            if (ctl.GetType() == typeof(TextBox))
            {
                // DBNull clears the text. Other values go through GetDatabaseValue, so Format is
                // applied under GlobalVariable.Culture.
                if (Value == System.DBNull.Value)
                    (ctl as TextBox).Text = string.Empty;
                else
                   (ctl  as TextBox).Text  = GetDatabaseValue(Value, Format);

            }
            else if (ctl.GetType() == typeof(DateTimePicker))
            {
                // A date picker cannot be left blank, so DBNull shows the current date and time.
                // Convert.ToDateTime throws on a value that is neither a date nor a string it can
                // parse as one.
                if (Value == System.DBNull.Value)
                    (ctl  as DateTimePicker ).Value = DateTime.Now;
                else
                    (ctl as  DateTimePicker).Value = Convert.ToDateTime (Value);

            }
            else if (ctl.GetType() == typeof(ComboBox))
            {
                // SelectedIndex -1 clears the selection. A real value is written to Text, which
                // selects the item whose text matches when the list has one.
                if (Value == DBNull.Value)
                    (ctl as ComboBox).SelectedIndex = -1;
                else
                    (ctl as ComboBox).Text= GetDatabaseValue(Value, Format);

            }
            else if (ctl.GetType() == typeof(MaskedTextBox))
            {
                // Unlike the TextBox branch, this calls string.Format directly, so it uses the
                // current thread culture, not GlobalVariable.Culture.
                if (Value == DBNull.Value)
                    (ctl  as MaskedTextBox).Text = string.Empty;
                else
                    (ctl  as MaskedTextBox).Text = string.Format("{0:" + Format  + "}", Value );

            }
            else if (ctl.GetType() == typeof(CheckBox))
            {
                // The box is checked only for the exact strings "Y" or "1". The test is
                // case-sensitive, so "y", "N", "0" and DBNull all leave it unchecked. An integer 1
                // also checks it, because its ToString is "1", while a bool true gives "True" and
                // does not.
                if (Value == DBNull.Value )
                    (ctl as CheckBox ).Checked  = false;  
                else
                {
                    if ( Value.ToString() == "Y" || Value.ToString() =="1")
                         (ctl as CheckBox ).Checked  = true;
                    else
                        (ctl as CheckBox ).Checked  = false;
                }
            }
            else if (ctl.GetType() == typeof(RadioButton))
            {
                // Uses the same "Y" or "1" rule as the CheckBox branch. With AutoCheck on, setting
                // Checked to true on a RadioButton also unchecks the other radio buttons in the
                // same container.
                if (Value == DBNull.Value )
                    (ctl as  RadioButton ).Checked  = false;  
                else
                {
                    if ( Value.ToString() == "Y" || Value.ToString() =="1")
                        (ctl as  RadioButton ).Checked  = true;
                    else
                        (ctl as  RadioButton ).Checked  = false;
                }
            }
        }


        #endregion

        #region "Remark Procedure"
        /// <summary>
        /// Used to load the Remark Combo Box with possible values of Remarks from KYC_REMARK_MASTER Table
        /// </summary>
        public static void LoadRemarks(ComboBox cmb,string Tag)
        {
            // A plain query with no parameters, so it runs on the shared connection through
            // GetDataTable like any other read.
            System.Data.IDbCommand cmd = GlobalFunctions.CreateCommand();
            // Nulls are filtered out in SQL and rows arrive sorted by the database's ordering.
            // Duplicate remarks in the table are not removed, so they appear more than once in the
            // list.
            cmd.CommandText = "SELECT REMARKS FROM KYC_REMARK_MASTER  WHERE REMARKS IS NOT NULL ORDER BY REMARKS";
            DataTable dt = GlobalFunctions.GetDataTable (cmd);
            // Clearing first means a repeated call replaces the list instead of appending to it.
            cmb.Items.Clear();
            // The blank first entry makes index 0 an empty choice, so a form can show that no
            // remark is selected.
            cmb.Items.Add(string.Empty);
            foreach (DataRow dr in dt.Rows)
            {
                // The column is read as "remarks" although the query returns REMARKS. DataRow
                // falls back to a case-insensitive match when no column has the exact case.
                cmb.Items.Add(dr["remarks"].ToString());
            }
        }
        #endregion

        #region "encryption and decryption function"
        /// <summary>
        /// Substitutes a single character through one of eight tables chosen by version. Each table
        /// maps the 36 symbols A to Z and then 0 to 9 onto the same ordered list, moved forward and
        /// wrapping at the end: version 1 moves each symbol 19 places, version 2 moves it 18, and
        /// so on down to 12 places for version 8. The listed punctuation and the space map to
        /// themselves. Matching is on the whole string, so only one-character inputs can change.
        /// Lower-case letters, longer strings, unlisted symbols and versions outside 1 to 8 come
        /// back unchanged.
        /// </summary>
        private static string N_Encrypt(string data, int version)
        {
            // Starting from the input means every unmatched case falls through unchanged. A null
            // data matches no test and returns null.
            string encrypt = data;
            // Version 1 worked through: A becomes T, 19 places along A to Z then 0 to 9. H becomes
            // 0 after passing Z, and 9 wraps round to S.
            if (version == 1)
            {

                // Each symbol appears once in the chain, and the chain stops at the first match,
                // so the order of the tests does not change the result.
                if (data == "A")
                    encrypt = "T";
                else if (data == "B")
                    encrypt = "U";
                else if (data == "C")
                    encrypt = "V";
                else if (data == "D")
                    encrypt = "W";
                else if (data == "E")
                    encrypt = "X";
                else if (data == "F")
                    encrypt = "Y";
                else if (data == "G")
                    encrypt = "Z";
                else if (data == "H")
                    encrypt = "0";
                else if (data == "I")
                    encrypt = "1";
                else if (data == "J")
                    encrypt = "2";
                else if (data == "K")
                    encrypt = "3";
                else if (data == "L")
                    encrypt = "4";
                else if (data == "M")
                    encrypt = "5";
                else if (data == "N")
                    encrypt = "6";
                else if (data == "O")
                    encrypt = "7";
                else if (data == "P")
                    encrypt = "8";
                else if (data == "Q")
                    encrypt = "9";
                else if (data == "R")
                    encrypt = "A";
                else if (data == "S")
                    encrypt = "B";
                else if (data == "T")
                    encrypt = "C";
                else if (data == "U")
                    encrypt = "D";
                else if (data == "V")
                    encrypt = "E";
                else if (data == "W")
                    encrypt = "F";
                else if (data == "X")
                    encrypt = "G";
                else if (data == "Y")
                    encrypt = "H";
                else if (data == "Z")
                    encrypt = "I";
                else if (data == "0")
                    encrypt = "J";
                else if (data == "1")
                    encrypt = "K";
                else if (data == "2")
                    encrypt = "L";
                else if (data == "3")
                    encrypt = "M";
                else if (data == "4")
                    encrypt = "N";
                else if (data == "5")
                    encrypt = "O";
                else if (data == "6")
                    encrypt = "P";
                else if (data == "7")
                    encrypt = "Q";
                else if (data == "8")
                    encrypt = "R";
                else if (data == "9")
                    encrypt = "S";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            if (version == 2)
            {
                // Every table is a rotation of the same 36-symbol ring, so distinct inputs always
                // give distinct outputs, and rotating back the same number of places restores the
                // input.
                if (data == "A")
                    encrypt = "S";
                else if (data == "B")
                    encrypt = "T";
                else if (data == "C")
                    encrypt = "U";
                else if (data == "D")
                    encrypt = "V";
                else if (data == "E")
                    encrypt = "W";
                else if (data == "F")
                    encrypt = "X";
                else if (data == "G")
                    encrypt = "Y";
                else if (data == "H")
                    encrypt = "Z";
                else if (data == "I")
                    encrypt = "0";
                else if (data == "J")
                    encrypt = "1";
                else if (data == "K")
                    encrypt = "2";
                else if (data == "L")
                    encrypt = "3";
                else if (data == "M")
                    encrypt = "4";
                else if (data == "N")
                    encrypt = "5";
                else if (data == "O")
                    encrypt = "6";
                else if (data == "P")
                    encrypt = "7";
                else if (data == "Q")
                    encrypt = "8";
                else if (data == "R")
                    encrypt = "9";
                else if (data == "S")
                    encrypt = "A";
                else if (data == "T")
                    encrypt = "B";
                else if (data == "U")
                    encrypt = "C";
                else if (data == "V")
                    encrypt = "D";
                else if (data == "W")
                    encrypt = "E";
                else if (data == "X")
                    encrypt = "F";
                else if (data == "Y")
                    encrypt = "G";
                else if (data == "Z")
                    encrypt = "H";
                else if (data == "0")
                    encrypt = "I";
                else if (data == "1")
                    encrypt = "J";
                else if (data == "2")
                    encrypt = "K";
                else if (data == "3")
                    encrypt = "L";
                else if (data == "4")
                    encrypt = "M";
                else if (data == "5")
                    encrypt = "N";
                else if (data == "6")
                    encrypt = "O";
                else if (data == "7")
                    encrypt = "P";
                else if (data == "8")
                    encrypt = "Q";
                else if (data == "9")
                    encrypt = "R";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 3 moves 17 places: A becomes R, J becomes 0, and 9 wraps round to Q.
            if (version == 3)
            {
                // The closing punctuation entries are identity mappings. They leave their symbol
                // as it is and only list which symbols the table names.
                if (data == "A")
                    encrypt = "R";
                else if (data == "B")
                    encrypt = "S";
                else if (data == "C")
                    encrypt = "T";
                else if (data == "D")
                    encrypt = "U";
                else if (data == "E")
                    encrypt = "V";
                else if (data == "F")
                    encrypt = "W";
                else if (data == "G")
                    encrypt = "X";
                else if (data == "H")
                    encrypt = "Y";
                else if (data == "I")
                    encrypt = "Z";
                else if (data == "J")
                    encrypt = "0";
                else if (data == "K")
                    encrypt = "1";
                else if (data == "L")
                    encrypt = "2";
                else if (data == "M")
                    encrypt = "3";
                else if (data == "N")
                    encrypt = "4";
                else if (data == "O")
                    encrypt = "5";
                else if (data == "P")
                    encrypt = "6";
                else if (data == "Q")
                    encrypt = "7";
                else if (data == "R")
                    encrypt = "8";
                else if (data == "S")
                    encrypt = "9";
                else if (data == "T")
                    encrypt = "A";
                else if (data == "U")
                    encrypt = "B";
                else if (data == "V")
                    encrypt = "C";
                else if (data == "W")
                    encrypt = "D";
                else if (data == "X")
                    encrypt = "E";
                else if (data == "Y")
                    encrypt = "F";
                else if (data == "Z")
                    encrypt = "G";
                else if (data == "0")
                    encrypt = "H";
                else if (data == "1")
                    encrypt = "I";
                else if (data == "2")
                    encrypt = "J";
                else if (data == "3")
                    encrypt = "K";
                else if (data == "4")
                    encrypt = "L";
                else if (data == "5")
                    encrypt = "M";
                else if (data == "6")
                    encrypt = "N";
                else if (data == "7")
                    encrypt = "O";
                else if (data == "8")
                    encrypt = "P";
                else if (data == "9")
                    encrypt = "Q";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 4 moves 16 places: A becomes Q, K becomes 0, and 9 wraps round to P.
            if (version == 4)
            {
                // Letters and digits can swap class: in this table K to T become the digits 0 to
                // 9, while U to Z and 0 to 9 become letters.
                if (data == "A")
                    encrypt = "Q";
                else if (data == "B")
                    encrypt = "R";
                else if (data == "C")
                    encrypt = "S";
                else if (data == "D")
                    encrypt = "T";
                else if (data == "E")
                    encrypt = "U";
                else if (data == "F")
                    encrypt = "V";
                else if (data == "G")
                    encrypt = "W";
                else if (data == "H")
                    encrypt = "X";
                else if (data == "I")
                    encrypt = "Y";
                else if (data == "J")
                    encrypt = "Z";
                else if (data == "K")
                    encrypt = "0";
                else if (data == "L")
                    encrypt = "1";
                else if (data == "M")
                    encrypt = "2";
                else if (data == "N")
                    encrypt = "3";
                else if (data == "O")
                    encrypt = "4";
                else if (data == "P")
                    encrypt = "5";
                else if (data == "Q")
                    encrypt = "6";
                else if (data == "R")
                    encrypt = "7";
                else if (data == "S")
                    encrypt = "8";
                else if (data == "T")
                    encrypt = "9";
                else if (data == "U")
                    encrypt = "A";
                else if (data == "V")
                    encrypt = "B";
                else if (data == "W")
                    encrypt = "C";
                else if (data == "X")
                    encrypt = "D";
                else if (data == "Y")
                    encrypt = "E";
                else if (data == "Z")
                    encrypt = "F";
                else if (data == "0")
                    encrypt = "G";
                else if (data == "1")
                    encrypt = "H";
                else if (data == "2")
                    encrypt = "I";
                else if (data == "3")
                    encrypt = "J";
                else if (data == "4")
                    encrypt = "K";
                else if (data == "5")
                    encrypt = "L";
                else if (data == "6")
                    encrypt = "M";
                else if (data == "7")
                    encrypt = "N";
                else if (data == "8")
                    encrypt = "O";
                else if (data == "9")
                    encrypt = "P";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 5 moves 15 places: A becomes P, L becomes 0, and 9 wraps round to O.
            if (version == 5)
            {
                // Example: the input "B" gives "Q", but "BB" matches no test and is returned as
                // "BB". A whole word only changes if this is called once for each character.
                if (data == "A")
                    encrypt = "P";
                else if (data == "B")
                    encrypt = "Q";
                else if (data == "C")
                    encrypt = "R";
                else if (data == "D")
                    encrypt = "S";
                else if (data == "E")
                    encrypt = "T";
                else if (data == "F")
                    encrypt = "U";
                else if (data == "G")
                    encrypt = "V";
                else if (data == "H")
                    encrypt = "W";
                else if (data == "I")
                    encrypt = "X";
                else if (data == "J")
                    encrypt = "Y";
                else if (data == "K")
                    encrypt = "Z";
                else if (data == "L")
                    encrypt = "0";
                else if (data == "M")
                    encrypt = "1";
                else if (data == "N")
                    encrypt = "2";
                else if (data == "O")
                    encrypt = "3";
                else if (data == "P")
                    encrypt = "4";
                else if (data == "Q")
                    encrypt = "5";
                else if (data == "R")
                    encrypt = "6";
                else if (data == "S")
                    encrypt = "7";
                else if (data == "T")
                    encrypt = "8";
                else if (data == "U")
                    encrypt = "9";
                else if (data == "V")
                    encrypt = "A";
                else if (data == "W")
                    encrypt = "B";
                else if (data == "X")
                    encrypt = "C";
                else if (data == "Y")
                    encrypt = "D";
                else if (data == "Z")
                    encrypt = "E";
                else if (data == "0")
                    encrypt = "F";
                else if (data == "1")
                    encrypt = "G";
                else if (data == "2")
                    encrypt = "H";
                else if (data == "3")
                    encrypt = "I";
                else if (data == "4")
                    encrypt = "J";
                else if (data == "5")
                    encrypt = "K";
                else if (data == "6")
                    encrypt = "L";
                else if (data == "7")
                    encrypt = "M";
                else if (data == "8")
                    encrypt = "N";
                else if (data == "9")
                    encrypt = "O";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 6 moves 14 places: A becomes O, M becomes 0, and 9 wraps round to N.
            if (version == 6)
            {
                // Lower-case "a" is not listed, so it passes through unchanged even though "A"
                // becomes "O"; letters only change when they are upper-case.
                if (data == "A")
                    encrypt = "O";
                else if (data == "B")
                    encrypt = "P";
                else if (data == "C")
                    encrypt = "Q";
                else if (data == "D")
                    encrypt = "R";
                else if (data == "E")
                    encrypt = "S";
                else if (data == "F")
                    encrypt = "T";
                else if (data == "G")
                    encrypt = "U";
                else if (data == "H")
                    encrypt = "V";
                else if (data == "I")
                    encrypt = "W";
                else if (data == "J")
                    encrypt = "X";
                else if (data == "K")
                    encrypt = "Y";
                else if (data == "L")
                    encrypt = "Z";
                else if (data == "M")
                    encrypt = "0";
                else if (data == "N")
                    encrypt = "1";
                else if (data == "O")
                    encrypt = "2";
                else if (data == "P")
                    encrypt = "3";
                else if (data == "Q")
                    encrypt = "4";
                else if (data == "R")
                    encrypt = "5";
                else if (data == "S")
                    encrypt = "6";
                else if (data == "T")
                    encrypt = "7";
                else if (data == "U")
                    encrypt = "8";
                else if (data == "V")
                    encrypt = "9";
                else if (data == "W")
                    encrypt = "A";
                else if (data == "X")
                    encrypt = "B";
                else if (data == "Y")
                    encrypt = "C";
                else if (data == "Z")
                    encrypt = "D";
                else if (data == "0")
                    encrypt = "E";
                else if (data == "1")
                    encrypt = "F";
                else if (data == "2")
                    encrypt = "G";
                else if (data == "3")
                    encrypt = "H";
                else if (data == "4")
                    encrypt = "I";
                else if (data == "5")
                    encrypt = "J";
                else if (data == "6")
                    encrypt = "K";
                else if (data == "7")
                    encrypt = "L";
                else if (data == "8")
                    encrypt = "M";
                else if (data == "9")
                    encrypt = "N";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 7 moves 13 places: A becomes N, N becomes 0, and 9 wraps round to M.
            if (version == 7)
            {
                // Because the ring has 36 symbols, not 26, applying version 7 twice does not give
                // back the input: A becomes N, and N then becomes 0.
                if (data == "A")
                    encrypt = "N";
                else if (data == "B")
                    encrypt = "O";
                else if (data == "C")
                    encrypt = "P";
                else if (data == "D")
                    encrypt = "Q";
                else if (data == "E")
                    encrypt = "R";
                else if (data == "F")
                    encrypt = "S";
                else if (data == "G")
                    encrypt = "T";
                else if (data == "H")
                    encrypt = "U";
                else if (data == "I")
                    encrypt = "V";
                else if (data == "J")
                    encrypt = "W";
                else if (data == "K")
                    encrypt = "X";
                else if (data == "L")
                    encrypt = "Y";
                else if (data == "M")
                    encrypt = "Z";
                else if (data == "N")
                    encrypt = "0";
                else if (data == "O")
                    encrypt = "1";
                else if (data == "P")
                    encrypt = "2";
                else if (data == "Q")
                    encrypt = "3";
                else if (data == "R")
                    encrypt = "4";
                else if (data == "S")
                    encrypt = "5";
                else if (data == "T")
                    encrypt = "6";
                else if (data == "U")
                    encrypt = "7";
                else if (data == "V")
                    encrypt = "8";
                else if (data == "W")
                    encrypt = "9";
                else if (data == "X")
                    encrypt = "A";
                else if (data == "Y")
                    encrypt = "B";
                else if (data == "Z")
                    encrypt = "C";
                else if (data == "0")
                    encrypt = "D";
                else if (data == "1")
                    encrypt = "E";
                else if (data == "2")
                    encrypt = "F";
                else if (data == "3")
                    encrypt = "G";
                else if (data == "4")
                    encrypt = "H";
                else if (data == "5")
                    encrypt = "I";
                else if (data == "6")
                    encrypt = "J";
                else if (data == "7")
                    encrypt = "K";
                else if (data == "8")
                    encrypt = "L";
                else if (data == "9")
                    encrypt = "M";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Version 8 moves 12 places: A becomes M, O becomes 0, and 9 wraps round to L.
            if (version == 8)
            {
                // Three applications of version 8 bring a symbol back to itself, since 3 × 12 = 36
                // places is one full turn: A becomes M, then Y, then A again.
                if (data == "A")
                    encrypt = "M";
                else if (data == "B")
                    encrypt = "N";
                else if (data == "C")
                    encrypt = "O";
                else if (data == "D")
                    encrypt = "P";
                else if (data == "E")
                    encrypt = "Q";
                else if (data == "F")
                    encrypt = "R";
                else if (data == "G")
                    encrypt = "S";
                else if (data == "H")
                    encrypt = "T";
                else if (data == "I")
                    encrypt = "U";
                else if (data == "J")
                    encrypt = "V";
                else if (data == "K")
                    encrypt = "W";
                else if (data == "L")
                    encrypt = "X";
                else if (data == "M")
                    encrypt = "Y";
                else if (data == "N")
                    encrypt = "Z";
                else if (data == "O")
                    encrypt = "0";
                else if (data == "P")
                    encrypt = "1";
                else if (data == "Q")
                    encrypt = "2";
                else if (data == "R")
                    encrypt = "3";
                else if (data == "S")
                    encrypt = "4";
                else if (data == "T")
                    encrypt = "5";
                else if (data == "U")
                    encrypt = "6";
                else if (data == "V")
                    encrypt = "7";
                else if (data == "W")
                    encrypt = "8";
                else if (data == "X")
                    encrypt = "9";
                else if (data == "Y")
                    encrypt = "A";
                else if (data == "Z")
                    encrypt = "B";
                else if (data == "0")
                    encrypt = "C";
                else if (data == "1")
                    encrypt = "D";
                else if (data == "2")
                    encrypt = "E";
                else if (data == "3")
                    encrypt = "F";
                else if (data == "4")
                    encrypt = "G";
                else if (data == "5")
                    encrypt = "H";
                else if (data == "6")
                    encrypt = "I";
                else if (data == "7")
                    encrypt = "J";
                else if (data == "8")
                    encrypt = "K";
                else if (data == "9")
                    encrypt = "L";
                else if (data == " ")
                    encrypt = " ";
                else if (data == ".")
                    encrypt = ".";
                else if (data == ",")
                    encrypt = ",";
                else if (data == "-")
                    encrypt = "-";
                else if (data == "(")
                    encrypt = "(";
                else if (data == ")")
                    encrypt = ")";
                else if (data == "[")
                    encrypt = "[";
                else if (data == "]")
                    encrypt = "]";
                else if (data == @"\")
                    encrypt = @"\";
                else if (data == "/")
                    encrypt = "/";
                else if (data == ">")
                    encrypt = ">";
                else if (data == "<")
                    encrypt = "<";
                else if (data == "'")
                    encrypt = "'";
                else if (data == "\"")
                    encrypt = "\"";
                else if (data == "?")
                    encrypt = "?";
                else if (data == "!")
                    encrypt = "!";
                else if (data == "@")
                    encrypt = "@";
                else if (data == ":")
                    encrypt = ":";
                else if (data == "|")
                    encrypt = "|";
                else if (data == "^")
                    encrypt = "^";
                else if (data == "=")
                    encrypt = "=";
                else if (data == "_")
                    encrypt = "_";
                else if (data == "#")
                    encrypt = "#";
                else if (data == "{")
                    encrypt = "{";
                else if (data == "}")
                    encrypt = "}";
                else if (data == "~")
                    encrypt = "~";
                else if (data == "$")
                    encrypt = "$";
                else if (data == "*")
                    encrypt = "*";
                else if (data == ";")
                    encrypt = ";";
                else if (data == "+")
                    encrypt = "+";
                else if (data == "%")
                    encrypt = "%";
                else if (data == "&")
                    encrypt = "&";
            }
            // Returns the substituted symbol, or the input itself when neither the version nor the
            // character matched an entry.
            return encrypt;
        }
        #endregion
    }

}
