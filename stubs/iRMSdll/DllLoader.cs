// Stand-in for the SQL*Loader library (iRMSdll) that Loader.cs calls: SQL*Loader and that library
// can't be had here. It will read the control file Loader writes and load the rows itself.
using System;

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

        /// <summary>Runs the control file folder/NAME.CTL and returns the rows loaded.</summary>
        public int execsqlldr(string name, int skip, bool wait)
        {
            throw new NotSupportedException("The SQL*Loader stand-in does not load files yet.");
        }
    }
}
