/*
 * Loads delimited input files into database staging tables, with one method per kind of upload and
 * MSEI variants of several. Each loading method first builds the text of a SQL*Loader-style
 * control file that names the input path, the target table and its columns. Then, inside one
 * shared lock, it clears the staging table and writes the control file into a fixed directory.
 * Still under the lock, it reads database name, user and password from ApiUser.ini into the public
 * static fields and passes the control file's base name to iRMSdll.DllLoader.execsqlldr. After
 * that call it runs follow-up SQL through GlobalFunctions, such as stamping an upload date,
 * copying rows into a report table or deleting rows that hold caption text. The last CmiAllocation
 * overload is the exception: it only writes a control file to a path the caller gives and touches
 * no table.
 */
using System;
using System.IO;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// All members are static, so the lock object and the three credential fields are shared by
    /// every caller in the process.
    /// </summary>
    public static class Loader
    {
        static bool inProcess = false;
        /// <summary>
        /// Taken by every loading method except the last CmiAllocation overload, so loads run one
        /// at a time across all tables, not only loads of the same table.
        /// </summary>
        static object obj = new object();
        static object brdobj = new object();

        /// <summary>
        /// Set from ApiUser.ini by each loading method while it holds the lock. They stay empty
        /// until the first such call, and a file with no three-field line leaves whatever values a
        /// previous call stored.
        /// </summary>
        public static string dbuser = "";
        public static string dbpass = "";
        public static string dbname = "";

        /// <summary>
        /// Declarations of kernel32 functions that open a process, wait on a handle, read a process
        /// exit code and close a handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "OpenProcess")]
        private static extern long OpenProcess(long dwDesiredAccess, long bInheritHandle, long dwProcessId);

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WaitForSingleObject")]
        private static extern long WaitForSingleObject(long hHandle, long dwMilliseconds);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetExitCodeProcess")]
        private static extern long GetExitCodeProcess(long hProcess, long lpExitCode);

        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "CloseHandle")]
        private static extern long CloseHandle(long hObject);

        /// <summary>
        /// Loads a holdings file into HOLDING_APIRECORD through UPLD.CTL. It copies every loaded
        /// row into HOLDING_APIRECORD_REPORT with the database time as ENTRYDATE, then deletes the
        /// caption rows from staging.
        /// </summary>
        public static void FileLoading(string pathname)
        {
            // The control file is written here and the same path is handed to DllLoader, so the
            // two strings must stay identical.
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            // The input path is placed verbatim between single quotes, with no escaping applied.
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            // TRUNCATE tells the loader to empty the table before inserting, in addition to the
            // delete that runs inside the lock.
            UPLDCTLContent += "into table HOLDING_APIRECORD TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            // Column names in the input file's field order; with trailing nullcols, a line with
            // fewer fields loads the missing trailing columns as null.
            UPLDCTLContent += "(RECID,MPAN,WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES,UTYPE,PLEDGE_BALQTY,FREE_BALQTY,TOTAL)  \r\n";

            // The lock covers clearing staging, the control file, the credential read, the loader
            // run and the follow-up SQL. Only one load at a time can use the staging table, the
            // shared static credentials and the C:\API\TEMP loader directory.
            lock (obj)
            {
                // Clearing staging first means the report copy below sees only rows from this
                // file.
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "delete from HOLDING_APIRECORD  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                // StreamWriter replaces any existing UPLD.CTL, and the using block closes the file
                // before the loader call reads it.
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "UPLD.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                // Relative name, so the file is looked up in the process's current directory. Each
                // line is split on '|': "db|u|p" sets dbname "db", dbuser "u" and dbpass "p",
                // while "db|u" or a line with four fields is skipped. When several lines qualify,
                // the last one wins.
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                // Created after the ini read so that it receives this call's credentials; its
                // directory argument is the one UPLD.CTL was written to.
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                // The control file is named without the .CTL extension used when writing it.
                loader.execsqlldr("UPLD", 0, true);


                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Copies all staging rows into the report table, adding sysdate as ENTRYDATE;
                // nothing in this method clears the report table, so rows from successive loads
                // accumulate there.
                delCom.CommandText = "insert into HOLDING_APIRECORD_REPORT (RECID,MPAN, WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES ,UTYPE,PLEDGE_BALQTY,FREE_BALQTY ,TOTAL,ENTRYDATE)  select RECID,MPAN, WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES ,UTYPE,PLEDGE_BALQTY,FREE_BALQTY ,TOTAL,sysdate from HOLDING_APIRECORD ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Removes rows whose MPAN holds the literal column caption 'Trading member PAN',
                // which is how a caption line in the input ends up after loading.
                delCom.CommandText = "delete from HOLDING_APIRECORD where MPAN='Trading member PAN'";
                GlobalFunctions.ExecuteNonQuery(delCom);
            }
        }

        /// <summary>
        /// Loads a nine-column bank balance file into EODBALANCE_UPLOAD through BANK.CTL. It then
        /// stamps every row with the database time and appends the rows to
        /// EODBALANCE_UPLOAD_REPORT.
        /// </summary>
        public static void FileBankLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table EODBALANCE_UPLOAD TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            // BANK.CTL is also written by FileBankNewLoading and MSEIFileBankLoading with
            // different tables and fields; each writes it under the lock, before its own run.
            UPLDCTLContent += "(BANCKACNO,IFSC,AC_TYPE,DAY1,DAY2,DAY3,DAY4,DAY5,DAY6)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                // Empties staging with truncate rather than delete; either way the table is empty
                // before the load.
                delCom.CommandText = "truncate table EODBALANCE_UPLOAD  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "BANK.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                // BANK matches the BANK.CTL file just written under the lock.
                loader.execsqlldr("BANK", 0, true);




                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // UPLOAD_DATE is not among the loaded columns, so this update sets it on every
                // staging row before the copy.
                delCom.CommandText = "update EODBALANCE_UPLOAD set UPLOAD_DATE=sysdate";
                GlobalFunctions.ExecuteNonQuery(delCom);


                delCom = null;
                delCom = GlobalFunctions.CreateCommand();
                // select * relies on EODBALANCE_UPLOAD having exactly these ten columns in this
                // order, with UPLOAD_DATE last. Adding or reordering a staging column makes this
                // insert fail or misplace values.
                delCom.CommandText = "insert into EODBALANCE_UPLOAD_REPORT (BANCKACNO,IFSC,AC_TYPE,DAY1,DAY2,DAY3,DAY4,DAY5,DAY6,UPLOAD_DATE) select * from EODBALANCE_UPLOAD ";
                GlobalFunctions.ExecuteNonQuery(delCom);

            }
        }

        /// <summary>
        /// Same flow as FileBankLoading for a four-column file (BANCKACNO, IFSC, AC_TYPE, DAY1)
        /// into EODBALANCE_UPLOADNEW and EODBALANCE_UPLOAD_REPORTNEW. It writes the same BANK.CTL
        /// name, overwriting whatever another bank loader left there.
        /// </summary>
        public static void FileBankNewLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table EODBALANCE_UPLOADNEW TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            UPLDCTLContent += "(BANCKACNO,IFSC,AC_TYPE,DAY1)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "truncate table EODBALANCE_UPLOADNEW  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "BANK.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                loader.execsqlldr("BANK", 0, true);




                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Stamps every staging row, since UPLOAD_DATE is not in this control file's column
                // list.
                delCom.CommandText = "update EODBALANCE_UPLOADNEW set UPLOAD_DATE=sysdate";
                GlobalFunctions.ExecuteNonQuery(delCom);


                delCom = null;
                delCom = GlobalFunctions.CreateCommand();
                // select * must yield exactly these five columns in this order, UPLOAD_DATE last.
                delCom.CommandText = "insert into EODBALANCE_UPLOAD_REPORTNEW (BANCKACNO,IFSC,AC_TYPE,DAY1,UPLOAD_DATE) select * from EODBALANCE_UPLOADNEW ";
                GlobalFunctions.ExecuteNonQuery(delCom);

            }
        }
        

        /// <summary>
        /// Loads a 26-column file into CashAndCashEquivalent_Upload through CASH.CTL, then deletes
        /// caption rows. Unlike the holdings and bank loaders, it copies nothing into a report
        /// table.
        /// </summary>
        public static void FileCashLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table CashAndCashEquivalent_Upload TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            UPLDCTLContent += "(TMPAN,WDATE,UCCB,CPAN,CNAME,FLEDGER_BAL_A,FLEDGER_BAL_B,FLEDGER_BAL_C,FLEDGER_BAL_MCX,FLEDGER_BAL_NCDEX,FLEDGER_BAL_ICEX,BG ,FDR ,GSEC ,GILT_FUND ,EPI ,POOL_ACCOUNT ,UNCLEARED_CHQUE ,VALUE_OF_COMM ,CASH_COLLATERAL_MTFPOSITIONS ,UNCLAIMED_UNSETTLED_CFUNDS  ,CLNT_BANK_ACNO  ,LSTATEMENT_DATE  ,ES_INFORMATION,TYPE,VALUE)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                // Same staging table that MSEIFileCashLoading clears and loads.
                delCom.CommandText = "truncate table CashAndCashEquivalent_Upload  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "CASH.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                // CASH matches the CASH.CTL file written above.
                loader.execsqlldr("CASH", 0, true);



                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // DELETE without FROM is valid in the same SQL dialect the sysdate calls belong
                // to; it removes rows whose TMPAN holds the caption text 'Trading member PAN'.
                delCom.CommandText = "DELETE CashAndCashEquivalent_Upload WHERE  TMPAN='Trading member PAN'";
                GlobalFunctions.ExecuteNonQuery(delCom);

            }
        }


        /// <summary>
        /// Same as FileLoading, but it targets the *_MSEI holding tables. It reuses UPLD.CTL, so
        /// both methods write and run their own control file under the lock.
        /// </summary>
        public static void MSEIFileLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table HOLDING_APIRECORD_MSEI TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            UPLDCTLContent += "(RECID,MPAN,WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES,UTYPE,PLEDGE_BALQTY,FREE_BALQTY,TOTAL)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                // Clears only the MSEI staging table; HOLDING_APIRECORD keeps its rows.
                delCom.CommandText = "delete from HOLDING_APIRECORD_MSEI  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "UPLD.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                loader.execsqlldr("UPLD", 0, true);


                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Copies into the MSEI report table with sysdate as ENTRYDATE, before the caption
                // rows are deleted below.
                delCom.CommandText = "insert into HOLDING_APIRECORD_MSEI_REPORT (RECID,MPAN, WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES ,UTYPE,PLEDGE_BALQTY,FREE_BALQTY ,TOTAL,ENTRYDATE)  select RECID,MPAN, WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES ,UTYPE,PLEDGE_BALQTY,FREE_BALQTY ,TOTAL,sysdate from HOLDING_APIRECORD_MSEI ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "delete from HOLDING_APIRECORD_MSEI where MPAN='Trading member PAN'";
                GlobalFunctions.ExecuteNonQuery(delCom);
            }
        }

        /// <summary>
        /// MSEI counterpart of FileBankLoading, with the same nine columns and the same BANK.CTL
        /// name. Its targets are EODBALANCE_UPLOAD_MSEI and EODBALANCE_UPLOAD_MSEI_REPORT.
        /// </summary>
        public static void MSEIFileBankLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table EODBALANCE_UPLOAD_MSEI TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            UPLDCTLContent += "(BANCKACNO,IFSC,AC_TYPE,DAY1,DAY2,DAY3,DAY4,DAY5,DAY6)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "truncate table EODBALANCE_UPLOAD_MSEI  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "BANK.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                loader.execsqlldr("BANK", 0, true);




                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Sets the date column that the control file leaves out, before the copy uses it.
                delCom.CommandText = "update EODBALANCE_UPLOAD_MSEI set UPLOAD_DATE=sysdate";
                GlobalFunctions.ExecuteNonQuery(delCom);


                delCom = null;
                delCom = GlobalFunctions.CreateCommand();
                // As in FileBankLoading, select * must match these ten report columns in order,
                // UPLOAD_DATE last.
                delCom.CommandText = "insert into EODBALANCE_UPLOAD_MSEI_REPORT (BANCKACNO,IFSC,AC_TYPE,DAY1,DAY2,DAY3,DAY4,DAY5,DAY6,UPLOAD_DATE) select * from EODBALANCE_UPLOAD_MSEI ";
                GlobalFunctions.ExecuteNonQuery(delCom);

            }
        }


        /// <summary>
        /// Unlike the other MSEI methods, this one loads the same CashAndCashEquivalent_Upload
        /// table through the same CASH.CTL as FileCashLoading. A run of either method replaces the
        /// other's staged rows, and the shared lock keeps the two from interleaving.
        /// </summary>
        public static void MSEIFileCashLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table CashAndCashEquivalent_Upload TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            UPLDCTLContent += "(TMPAN,WDATE,UCCB,CPAN,CNAME,FLEDGER_BAL_A,FLEDGER_BAL_B,FLEDGER_BAL_C,FLEDGER_BAL_MCX,FLEDGER_BAL_NCDEX,FLEDGER_BAL_ICEX,BG ,FDR ,GSEC ,GILT_FUND ,EPI ,POOL_ACCOUNT ,UNCLEARED_CHQUE ,VALUE_OF_COMM ,CASH_COLLATERAL_MTFPOSITIONS ,UNCLAIMED_UNSETTLED_CFUNDS  ,CLNT_BANK_ACNO  ,LSTATEMENT_DATE  ,ES_INFORMATION,TYPE,VALUE)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "truncate table CashAndCashEquivalent_Upload  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "CASH.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                loader.execsqlldr("CASH", 0, true);



                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Same caption-row delete as in FileCashLoading.
                delCom.CommandText = "DELETE CashAndCashEquivalent_Upload WHERE  TMPAN='Trading member PAN'";
                GlobalFunctions.ExecuteNonQuery(delCom);

            }
        }
        
       

        /// <summary>
        /// Loads a 15-column allocation file into CmiAllocation through UPLDCMI.CTL. It then
        /// deletes rows whose Action column holds the caption 'Action'.
        /// </summary>
        public static void FileAllocationLoading(string pathname)
        {
            string loaderPath = @"C:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table CmiAllocation TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";
            // The six filler columns still occupy field positions, so the Action value is read
            // from the fifteenth field.
            UPLDCTLContent += "(CurrentDate,Segment,CmCode,TmCode,CpCode,CliCode,AccountType,Amount,Filler1,Filler2,Filler3,Filler4,Filler5,Filler6,Action)  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "truncate table CmiAllocation  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "UPLDCMI.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"C:\API\TEMP");
                loader.execsqlldr("UPLDCMI", 0, true);


                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                // Only rows whose Action field is the literal 'Action' are removed; all other
                // loaded rows stay.
                delCom.CommandText = "delete from CmiAllocation where Action='Action'";
                GlobalFunctions.ExecuteNonQuery(delCom);
            }
        }


        /// <summary>
        /// Like FileAllocationLoading, except the column list comes from the caller, and each
        /// column gets a NULLIF clause so an all-blank field loads as null. It writes to and passes
        /// D:\API\TEMP instead of C:\API\TEMP, so its UPLDCMI.CTL is a different file from
        /// FileAllocationLoading's.
        /// </summary>
        public static void CmiAllocation1(string pathname, string columnList)
        {
            string loaderPath = @"D:\API\TEMP";
            string UPLDCTLContent = string.Empty;
            UPLDCTLContent = "OPTIONS  \r\n";
            UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
            UPLDCTLContent += "LOAD DATA  \r\n";
            UPLDCTLContent += "infile '" + pathname + "'  \r\n";
            UPLDCTLContent += "into table CmiAllocation TRUNCATE  \r\n";
            UPLDCTLContent += "fields terminated by ',' optionally enclosed by ','  \r\n";
            UPLDCTLContent += "trailing nullcols  \r\n";

            string Columns = "";
            // Split always yields at least one element, so the loop always appends at least one
            // column entry ending in a comma.
            foreach(string col in columnList.Split(','))
            {
                // col.Trim() names the column, but the NULLIF part uses col as split, keeping any
                // space around it. For example, " B" gives "B NULLIF ( B= BLANKS) ,".
                Columns = Columns + col.Trim() + " NULLIF (" + col + "= BLANKS) ,";
            }
            // Appending the marker and removing ",~~~~~~" strips the final comma. For example, "A
            // NULLIF (A= BLANKS) ," becomes "A NULLIF (A= BLANKS) ". Each entry ends in a comma,
            // so the marker is always removed.
            Columns = Columns + "~~~~~~";
            Columns = Columns.Replace(",~~~~~~", "");
                
            UPLDCTLContent += "("+ Columns + ")  \r\n";

            lock (obj)
            {
                System.Data.IDbCommand delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "truncate table CmiAllocation  ";
                GlobalFunctions.ExecuteNonQuery(delCom);
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(loaderPath, "UPLDCMI.CTL")))
                {
                    sw.Write(UPLDCTLContent);
                }
                System.IO.StreamReader file = new System.IO.StreamReader("ApiUser.ini");
                while (!file.EndOfStream)
                {
                    string a = file.ReadLine();
                    string[] fields = a.Split('|');
                    if (fields.Length == 3)
                    {
                        dbname = fields[0];
                        dbuser = fields[1];
                        dbpass = fields[2];
                    }
                }
                // This directory must match loaderPath above, where UPLDCMI.CTL was written.
                iRMSdll.DllLoader loader = new iRMSdll.DllLoader(dbuser, dbpass, dbname, @"D:\API\TEMP");
                loader.execsqlldr("UPLDCMI", 0, true);


                delCom = null;

                delCom = GlobalFunctions.CreateCommand();
                delCom.CommandText = "delete from CmiAllocation where Action='Action'";
                // Same caption-row delete as in FileAllocationLoading.
                GlobalFunctions.ExecuteNonQuery(delCom);
            }
        }



        /// <summary>
        /// Only builds and writes a control file. It takes no lock, clears no table, reads no
        /// credentials and makes no loader call. Fields are split on seperator and may be enclosed
        /// in double quotes, and each column passes through a TRIM expression so surrounding spaces
        /// are dropped at load time.
        /// </summary>
        public static void CmiAllocation(string dbname, string tablename, string filename, string columnList, string seperator = ",", string loaderfilename = "loader.ctl", string logfilename = "log.txt")
        {
            try
            {
                
                var UPLDCTLContent = string.Empty;
                UPLDCTLContent = "OPTIONS  \r\n";
                UPLDCTLContent += "(ROWS=60000,BINDSIZE=5442880,READSIZE=5442880,,silent=feedback)  \r\n";
                UPLDCTLContent += "LOAD DATA  \r\n";
                UPLDCTLContent += "infile '" + filename + "'  \r\n";
                // tablename is inserted as given, and the TRUNCATE keyword makes a load with this
                // file empty that table first.
                UPLDCTLContent += "into table " + tablename + " TRUNCATE  \r\n";
                // seperator is placed between single quotes as given: "|" produces fields
                // terminated by '|'. The enclosure character here is a double quote, not the comma
                // used by the other methods.
                UPLDCTLContent += "fields terminated by '"+ seperator + "' optionally enclosed by '\"'  \r\n";
                UPLDCTLContent += "trailing nullcols  \r\n";


                string Columns = "";
                foreach (string col in columnList.Split(','))
                {
                    // Both the column name and the bind variable use the trimmed name. For
                    // example, "A, B" yields A "TRIM(:A)",B "TRIM(:B)", and the marker step below
                    // then drops the final comma.
                    Columns = Columns + col.Trim() + " \"TRIM(:"+col.Trim()+")\",";
                }
                Columns = Columns + "~~~~~~";
                Columns = Columns.Replace(",~~~~~~", "");

                UPLDCTLContent += "(" + Columns + ")  \r\n";

                // A relative loaderfilename resolves against the current directory, and an
                // existing file is replaced. WriteLine adds one more line break after the
                // content's own trailing CRLF.
                StreamWriter st = new StreamWriter(loaderfilename);
                st.WriteLine(UPLDCTLContent);
                st.Close();
            }
            catch (Exception ex)
            {
                throw;
            }

            
        }

    }
    
}
