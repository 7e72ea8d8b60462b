using System.Data;
using System.IO;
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

        /// <summary>Writes lines to a new temporary file and returns its path.</summary>
        public static string DataFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        public static DataTable Query(string sql, params object[] nameValues)
        {
            var cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < nameValues.Length; i += 2)
                GlobalFunctions.AddParameter(cmd, (string)nameValues[i], nameValues[i + 1]);
            return GlobalFunctions.GetDataTable(cmd);
        }

        public static int Execute(string sql, params object[] nameValues)
        {
            var cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < nameValues.Length; i += 2)
                GlobalFunctions.AddParameter(cmd, (string)nameValues[i], nameValues[i + 1]);
            return GlobalFunctions.ExecuteNonQuery(cmd);
        }
    }
}
