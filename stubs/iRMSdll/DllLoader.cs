// Stand-in for the SQL*Loader library (iRMSdll) that Loader.cs calls: SQL*Loader and that library
// can't be had here, so this reads the control file Loader writes and loads the data file's lines
// itself, through the Oracle stand-in with bound values.
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace iRMSdll
{
    public class DllLoader
    {
        private readonly string user;
        private readonly string password;
        private readonly string database;
        private readonly string folder;

        public DllLoader(string user, string password, string database, string folder)
        {
            this.user = user;
            this.password = password;
            this.database = database;
            this.folder = folder;
        }

        /// <summary>
        /// Runs folder/NAME.CTL: infile, into table (TRUNCATE clears it first), fields terminated
        /// by / optionally enclosed by, trailing nullcols, and the field list with its
        /// NULLIF (col = BLANKS) and "EXPR(:COL)" forms. Skips the first skip records, and
        /// rejects a record the table refuses, as SQL*Loader does. Returns the rows loaded; a
        /// data file it cannot open loads none and leaves the table as it is.
        /// </summary>
        public int execsqlldr(string name, int skip, bool wait)
        {
            string control = File.ReadAllText(Path.Combine(folder, name + ".CTL"));
            string infile = Regex.Match(control, @"infile\s+'([^']*)'", RegexOptions.IgnoreCase).Groups[1].Value;
            Match into = Regex.Match(control, @"into\s+table\s+(\S+)(\s+TRUNCATE)?", RegexOptions.IgnoreCase);
            Match fields = Regex.Match(control, @"fields\s+terminated\s+by\s+'(.)'(\s+optionally\s+enclosed\s+by\s+'(.)')?", RegexOptions.IgnoreCase);
            bool trailingNullcols = Regex.IsMatch(control, @"trailing\s+nullcols", RegexOptions.IgnoreCase);
            char terminator = fields.Groups[1].Value[0];
            char? enclosure = fields.Groups[3].Success && fields.Groups[3].Value[0] != terminator ? fields.Groups[3].Value[0] : (char?)null;

            string list = control.Substring(fields.Index + fields.Length);
            list = list.Substring(list.IndexOf('(') + 1, list.LastIndexOf(')') - list.IndexOf('(') - 1);
            var columns = new List<string>();
            var values = new List<string>();
            var blanksNull = new List<bool>();
            foreach (string spec in SplitList(list))
            {
                string column = spec.Trim().Split(' ', '\t', '"')[0];
                Match expression = Regex.Match(spec, "\"(.*)\"");
                columns.Add(column);
                values.Add(expression.Success
                    ? Regex.Replace(expression.Groups[1].Value, ":" + Regex.Escape(column) + @"\b", ":P" + columns.Count, RegexOptions.IgnoreCase)
                    : ":P" + columns.Count);
                blanksNull.Add(Regex.IsMatch(spec, @"NULLIF\s*\(.*=\s*BLANKS\s*\)", RegexOptions.IgnoreCase));
            }

            // As SQL*Loader, one that cannot open its data file says so and loads nothing. ReadLines
            // opens the file here and reads it line by line in the loop below.
            IEnumerable<string> lines;
            try { lines = File.ReadLines(infile); }
            catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("SQL*Loader-500: Unable to open file (" + infile + "): " + e.Message);
                return 0;
            }

            int loaded = 0;
            using (var connection = new OracleConnection("User ID=" + user + ";PASSWORD=" + password + ";Data Source=" + database + ";"))
            {
                connection.Open();
                if (into.Groups[2].Success)
                {
                    var truncate = connection.CreateCommand();
                    truncate.CommandText = "TRUNCATE TABLE " + into.Groups[1].Value;
                    truncate.ExecuteNonQuery();
                }
                string insert = "INSERT INTO " + into.Groups[1].Value + " (" + string.Join(",", columns) + ") VALUES (" + string.Join(",", values) + ")";
                foreach (string line in lines.Skip(skip))
                {
                    string record = line.TrimEnd('\r');
                    if (record.Length == 0) continue;
                    List<string> data = SplitRecord(record, terminator, enclosure);
                    if (data.Count < columns.Count && !trailingNullcols) continue;
                    var command = connection.CreateCommand();
                    command.CommandText = insert;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        string value = i < data.Count ? data[i] : null;
                        if (value != null && blanksNull[i] && value.Trim().Length == 0) value = null;
                        command.Parameters.Add(new OracleParameter { ParameterName = "P" + (i + 1), OracleType = OracleType.VarChar, Value = value });
                    }
                    try
                    {
                        command.ExecuteNonQuery();
                        loaded++;
                    }
                    catch (MySqlConnector.MySqlException)
                    {
                        // Rejected, as SQL*Loader writes a refused record to its bad file.
                    }
                }
            }
            return loaded;
        }

        /// <summary>A record's fields; an enclosed field may hold the terminator.</summary>
        private static List<string> SplitRecord(string record, char terminator, char? enclosure)
        {
            var fields = new List<string>();
            var current = new StringBuilder();
            bool enclosed = false;
            foreach (char c in record)
            {
                if (c == enclosure) enclosed = !enclosed;
                else if (c == terminator && !enclosed)
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else current.Append(c);
            }
            fields.Add(current.ToString());
            return fields;
        }

        /// <summary>The field list's entries: commas outside parentheses and quotes.</summary>
        private static List<string> SplitList(string list)
        {
            var specs = new List<string>();
            var current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char c in list)
            {
                if (c == '"') quoted = !quoted;
                if (!quoted && c == '(') depth++;
                if (!quoted && c == ')') depth--;
                if (c == ',' && depth == 0 && !quoted)
                {
                    specs.Add(current.ToString());
                    current.Clear();
                }
                else current.Append(c);
            }
            specs.Add(current.ToString());
            return specs;
        }
    }
}
