using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utility.Tests
{
    /// <summary>
    /// The program's shared session against the stand-ins that stubs/start runs, opened once as
    /// the screens open it; ApiUser.ini comes with the build output.
    /// </summary>
    public static class Database
    {
        public static void Open()
        {
            if (GlobalVariable.GlobalConnection == null)
                Assert.True(GlobalFunctions.IsDatabaseActive());
            // The loader's folders C:\API\TEMP and D:\API\TEMP, below the run folder as Mono maps them.
            Directory.CreateDirectory("C:/API/TEMP");
            Directory.CreateDirectory("D:/API/TEMP");
        }

        /// <summary>Runs a form's click handler as its button does.</summary>
        public static void Click(Form form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>Writes lines to a new temporary file and returns its path.</summary>
        public static string DataFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        public static DataTable Query(string sql, params object[] nameValues) => GlobalFunctions.GetDataTable(Command(sql, nameValues));

        public static int Execute(string sql, params object[] nameValues) => GlobalFunctions.ExecuteNonQuery(Command(sql, nameValues));

        /// <summary>The statement with its binds, given as name, value, name, value…</summary>
        private static IDbCommand Command(string sql, object[] nameValues)
        {
            var cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < nameValues.Length; i += 2)
                GlobalFunctions.AddParameter(cmd, (string)nameValues[i], nameValues[i + 1]);
            return cmd;
        }
    }

    /// <summary>
    /// Closes the message boxes the next call shows (from a timer ticking in their modal loop)
    /// and keeps their texts.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        public Dialogs()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    Texts.Add(string.Join(" ", GetTexts(form)));
                    form.Close();
                }
            };
            timer.Start();
        }

        private static IEnumerable<string> GetTexts(Control control)
        {
            foreach (var field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(string) && field.GetValue(control) is string text)
                    yield return text;
        }

        public void Dispose() { timer.Dispose(); }
    }
}
