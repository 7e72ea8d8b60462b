/*
 * Lets a user pick an exchange and a report type, copy a chosen file into a working folder and
 * pass it to a loader, then build a gzip-compressed report file for that type from database tables
 * or from the copied file. Control starts in the button handlers: Browse fills the path box,
 * Upload copies and loads, and Generate builds a URL and hands off to getHolding, getCASH or
 * getBank, each of which writes a .gz file into a relative folder. The combo boxes and text boxes
 * are the only shared state, and each handler reads them again. The cash path needs Upload to have
 * run first, because getCASH compresses the copy that Upload leaves in NSECASH. Two static helper
 * classes provide Rijndael block encryption and in-memory gzip compression.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;
using System.Net;
using System.IO.Compression;
using System.Security.Cryptography;
using Newtonsoft.Json;
namespace Utility
{
    public partial class NSEApi : Form
    {
        /// <summary>
        /// Checks the database before the controls are built.
        /// </summary>
        public NSEApi()
        {
            if (!GlobalFunctions.IsDatabaseActive())
            {
                MessageBox.Show("Database Not Running");
                // Application.Exit only asks the message loops to end, so the constructor keeps
                // running and InitializeComponent still executes after this message.
                Application.Exit();
            }

            InitializeComponent();
        }

        /// <summary>
        /// The dialog result is not read: FileName stays empty when the user cancels, so a cancel
        /// clears the path box.
        /// </summary>
        private void btnBrowes_Click(object sender, EventArgs e)
        {
            OpenFileDialog file1 = new OpenFileDialog();
            file1.ShowDialog();

            string EodJsonPath = file1.FileName;
            txtFilePath.Text = EodJsonPath;
        }

        /// <summary>
        /// Mirrors the exchange and report-type mapping in btnAPIHolding_Click, so a new report
        /// type must be added in both places. An exchange or type text that matches none of the
        /// listed values leaves sDir empty, and Directory.CreateDirectory throws ArgumentException
        /// on an empty path.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {

            string sDir = "";
            if (cmbExch.Text == "NSE")
            {

                if (cmbAPiTyp.Text == "Holding") sDir = "NSEHOLDING";
                if (cmbAPiTyp.Text == "Cash & Cash Equivalent") sDir = "NSECASH";
                if (cmbAPiTyp.Text == "Eod Balance") sDir = "NSEBANK";

            }

            bool exists1 = System.IO.Directory.Exists(sDir);
            if (!exists1) System.IO.Directory.CreateDirectory(sDir);
            // Emptying the folder leaves only the newly copied file in it, which is the file
            // getCASH later compresses.
            clearFolder(sDir);



            string fileName = txtFilePath.Text;

            System.IO.FileInfo FI = new System.IO.FileInfo(fileName);
            String File = "";
            File = FI.Name;


            // File.Delete does not throw when the file is absent, and deleting first stops
            // File.Copy from throwing when the target name already exists.
            System.IO.File.Delete(sDir + "\\" + File);
            System.IO.File.Copy(fileName, sDir + "\\" + File);

            // Only Eod Balance and Holding go to the loader; a cash file is only copied here.
            if (cmbAPiTyp.Text == "Eod Balance")
            {

                string fullFile = txtFilePath.Text;
                Loader.FileBankNewLoading(fullFile);
            }

            if (cmbAPiTyp.Text == "Holding")
            {
                string fullFile = txtFilePath.Text;
                Loader.FileLoading(fileName);
            }
            MessageBox.Show(cmbAPiTyp.Text + " File Uploaded");
            return;


        }
        /// <summary>
        /// Empties a folder depth-first but keeps the folder itself. Each subfolder is cleared
        /// before Directory.Delete runs, because the non-recursive overload throws on a folder that
        /// still has content.
        /// </summary>
        private void clearFolder(string FolderName)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.Delete();
            }

            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                clearFolder(di.FullName);
                di.Delete();
            }
        }

        private void btnAPIHolding_Click(object sender, EventArgs e)
        {

            string Employee_Code = string.Empty;
            string AA_Code = string.Empty;
            string AA_Name = string.Empty;
            string Intemediary_Type = string.Empty;
            string[] Result;
            string tmp = string.Empty;



            // Each line is split on '|', and a line with at least four fields overwrites the
            // previous values, so the last such line in ApiUser.ini wins.
            System.IO.StreamReader File = new System.IO.StreamReader("ApiUser.ini");
            while (!File.EndOfStream)
            {
                tmp = File.ReadLine();
                Result = tmp.Split('|');
                if (Result.Length > 3)
                {
                    Employee_Code = Result[0];
                    AA_Name = Result[2];
                    AA_Code = Result[1];
                    Intemediary_Type = Result[3];
                }
            }
            File.Close();


            DayOfWeek fromDay = DayOfWeek.Saturday;

            // Subtracting the enum values gives the distance to Saturday, for example Wednesday
            // (3) gives 6 - 3 = 3 and AddDays(-4) lands on the previous Saturday. On a Saturday x
            // is 0, so the result is seven days back.
            int x = fromDay - DateTime.Now.DayOfWeek;
            DateTime lastfromDayDate = DateTime.Now.AddDays(-7 + x);


            string sDir = "";
            if (cmbExch.Text == "NSE")
            {

                if (cmbAPiTyp.Text == "Holding") sDir = "NSEHOLDING";
                if (cmbAPiTyp.Text == "Cash & Cash Equivalent") sDir = "NSECASH";
                if (cmbAPiTyp.Text == "Eod Balance") sDir = "NSEBANK";

            }

            string fileName = txtFilePath.Text;

            System.IO.FileInfo FI = new System.IO.FileInfo(fileName);
            // Only the exact ".csv" and ".CSV" endings are removed; a mixed-case extension such as
            // ".Csv" stays in the name.
            string allName = FI.Name.Replace(".csv", "").Replace(".CSV", "");

            string Token = txtToken.Text;
            string postUrl = "";

            if (cmbExch.Text == "NSE")
            {

                // The base address comes from the NseApi app setting, with a fixed path for each
                // report type appended to it.
                if (cmbAPiTyp.Text == "Holding") postUrl =ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingHoldingUpload/1.0";
                if (cmbAPiTyp.Text == "Cash & Cash Equivalent") postUrl =ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingCashAndCashEquivalentUpload/1.0";
                if (cmbAPiTyp.Text == "Eod Balance") postUrl =ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingEodBalanceUpload/1.0";


                string EncJsonData = "";

                byte[] bytesOriginal = Encoding.UTF8.GetBytes(EncJsonData);

                byte[] bytesZipped = gzCompress.Compress(bytesOriginal);

                string strCompressed = Encoding.UTF8.GetString(bytesZipped);


                // The combo text must match exactly, so text the user types in that differs from
                // the list items sends nothing to any builder.
                if (cmbAPiTyp.Text == "Holding")
                {
                    getHolding(Token, postUrl);
                }
                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                {
                    getCASH(Token, postUrl);
                }
                if (cmbAPiTyp.Text == "Eod Balance")
                {
                    getBank(Token, postUrl);
                }




            }



            return;



        }
        /// <summary>
        /// Builds the holding JSON from HOLDING_APIRECORD and writes it gzipped into the Holding
        /// folder. When the table is empty, the record keeps whatever values its constructor gives,
        /// and the file is still written.
        /// </summary>
        public void getHolding(string Token, string posturl)
        {
            string postApiResult = string.Empty;
            string HoldingData = "";
            string separator = "";
            HoldingResponseBody MyJsonB = new HoldingResponseBody();
            Utility.HoldingData MyJson = new Utility.HoldingData();
            HoldingRecord MyJsonDD = new HoldingRecord();
            IDbCommand cmd = null;

            string fileName = txtFilePath.Text;

            System.IO.FileInfo FI = new System.IO.FileInfo(fileName);
            String File = FI.Name;

            var nameParts = File.Split('_');

            // The chosen file name needs at least three underscore-separated parts, or indexing
            // throws IndexOutOfRangeException, and the third part needs eight or more characters
            // for the Substring calls. For example, third part "12345678" becomes "12-34-5678".
            string str = nameParts[2];
            string lastweekday = str.Substring(0, 2) + "-" + str.Substring(2, 2) + "-" + str.Substring(4, 4);


            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from HOLDING_APIRECORD   ";
            System.Data.DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {

                cmd = null;
                cmd = GlobalFunctions.CreateCommand();

                // Removes the report rows whose ENTRYDATE falls on the current database day before
                // the rows are read again.
                cmd.CommandText = "delete from HOLDING_APIRECORD_REPORT where trunc(ENTRYDATE)=trunc(sysdate)";
                GlobalFunctions.ExecuteNonQuery(cmd);

                string Wdate = "";
                int i1 = 1;
                int i = 1;

                // The member PAN comes from the first row only.
                MyJsonDD.memberPan = dt.Rows[0]["MPAN"].ToString();
                MyJsonDD.lastWeekDay = lastweekday;
                MyJsonDD.weekDay = lastweekday;

                foreach (DataRow dr in dt.Rows)
                {
                    // i1 starts at 1 and only grows, so every row passes this check.
                    if (i1 >= 1)
                    {
                        Wdate= dr["WDATE"].ToString(); 
                       
                            // One HoldingData instance is reused for every row. Each row is
                            // serialized at once, before the next row overwrites its fields, and
                            // recId counts up from 1.
                            MyJson.recId = i.ToString();
                            MyJson.dmat = dr["MDEMATACC"].ToString();
                            MyJson.accountType = dr["MTYPE"].ToString();
                            MyJson.ucc = dr["UCC"].ToString();
                            MyJson.clientName = dr["CNAME"].ToString();
                            MyJson.pan = dr["CPAN"].ToString();
                            MyJson.isin = dr["ISIN"].ToString();
                            MyJson.securityType = dr["SECURITY_COMM_TYPE"].ToString();
                            MyJson.nameOfCommodity = dr["NCOMMODITIES"].ToString();
                            MyJson.unitType = dr["UTYPE"].ToString();
                            MyJson.totalPldgQty = dr["PLEDGE_BALQTY"].ToString();
                            MyJson.freeBalQty = dr["FREE_BALQTY"].ToString();
                            MyJson.totalQty = dr["TOTAL"].ToString();

                            postApiResult = postApiResult + separator + JsonConvert.SerializeObject(MyJson);
                            separator = ",";
                            i++;
                        

                    }
                    i1++;
                }

                // The Replace calls run over the whole text, values included, so any colon or
                // comma inside a value also gets a space added after it.
                MyJsonDD.holdingData = "[" + postApiResult.Replace(":", ": ").Replace(",", ", ").Replace("{", "{ ").Replace("}", " }") + "]";
            }

            HoldingData = "{ \"memberPan\": \"" + MyJsonDD.memberPan + "\", \"filePeriodDate\": \"" + MyJsonDD.weekDay + "\", \"date\": \"" + MyJsonDD.weekDay + "\",\"holdingData\": " + MyJsonDD.holdingData + "}";

            // Strips every backslash, including escape characters that serialization added inside
            // values.
            HoldingData = HoldingData.Replace("\\", "");



            string sDir = "Holding";
            bool exists = System.IO.Directory.Exists(sDir);
            if (!exists) System.IO.Directory.CreateDirectory(sDir);

            // str is the whole third underscore part, so when that part is last in the name, its
            // extension also ends up inside the output file name.
            string txtFileName = MyJsonDD.memberPan + "_HS_" + str + "_01.txt";



            byte[] bytesOriginal = Encoding.UTF8.GetBytes(HoldingData);

            byte[] bytesZipped = gzCompress.Compress(bytesOriginal);

            string strCompressed = Encoding.UTF8.GetString(bytesZipped);

            string gzFileName = txtFileName + ".gz";


            // WriteAllBytes replaces any earlier file with the same name.
            System.IO.File.WriteAllBytes(sDir + "\\" + gzFileName, bytesZipped);

            MessageBox.Show("Holding File Genrated");
        }
        /// <summary>
        /// Looks for the uploaded file by name inside NSECASH. If Upload has not copied it there,
        /// OpenRead throws FileNotFoundException.
        /// </summary>
        public void getCASH(string Token, string posturl)
        {
            string postApiResult = string.Empty;
            string HoldingData = "";
            string separator = "";
            string sDir = "NSECASH";

            string fileName = txtFilePath.Text;

            System.IO.FileInfo FI = new System.IO.FileInfo(fileName);
            String File = FI.Name;

            string gzFileName = File + ".gz";

            System.IO.File.Delete(sDir + "\\" + gzFileName);
            CompressStringToFile(sDir + "\\" + File, sDir + "\\" + gzFileName);

            MessageBox.Show("Cash File Genrated");
        }
        /// <summary>
        /// Streams the source through an Ionic.Zlib gzip stream in 1 KB chunks. The loop ends when
        /// Read returns 0.
        /// </summary>
        public void CompressStringToFile(string sourceFile, string destinationFile)
        {
            // Open the file as a FileStream object.
            using (FileStream originalFileStream = System.IO.File.OpenRead(sourceFile))
            {
                using (FileStream compressedFileStream = System.IO.File.Create(destinationFile))
                {
                    using (Ionic.Zlib.GZipStream compressionStream = new Ionic.Zlib.GZipStream(compressedFileStream, Ionic.Zlib.CompressionMode.Compress))
                    {
                        byte[] buffer = new byte[1024];
                        int nRead;
                        while ((nRead = originalFileStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            compressionStream.Write(buffer, 0, nRead);

                        }
                        // Closing the compression stream writes the gzip trailer and closes the
                        // file stream; the enclosing using blocks then dispose streams that are
                        // already closed.
                        compressionStream.Close();
                    }
                }

            }
        }

        /// <summary>
        /// Treats the EODBALANCE_UPLOADNEW row whose IFSC column holds the literal text IFSC as a
        /// header row, and uses its DAY1 value as a label. All other rows become bank entries in
        /// the gzipped JSON written to the Bank folder.
        /// </summary>
        public void getBank(string Token, string posturl)
        {
            string strLastDay = "";
           string postApiResult = string.Empty;
            string bankJson = "";
            string separator = "";
            IDbCommand cmd = null;
            BankEod MyJsonD = new BankEod();
            BankEodD MyJsonDD = new BankEodD();
            BankData BankBalanceData = new BankData();
 
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from EODBALANCE_UPLOADNEW where IFSC='IFSC' ";
            System.Data.DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count != 0)
            {
                int x = 0;
                MyJsonDD.DayN1 = dt.Rows[0]["DAY1"].ToString();
                strLastDay = dt.Rows[0]["DAY1"].ToString();
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = "SELECT * from EODBALANCE_UPLOADNEW where IFSC!='IFSC' ";
                System.Data.DataTable dt1 = GlobalFunctions.GetDataTable(cmd);
                foreach (DataRow dr in dt1.Rows)
                {
                    MyJsonD.Bank_Account_No = dr["BANCKACNO"].ToString();
                    MyJsonD.IFSC = dr["IFSC"].ToString();
                    MyJsonD.Bank_Account_Type = dr["AC_TYPE"].ToString();
                    MyJsonD.Day1 = dr["DAY1"].ToString();

                    // The first entry gets no leading comma, and each later entry is appended
                    // after one.
                    if (x==0)
                    {
                        bankJson = JsonConvert.SerializeObject(MyJsonD);
                       
                    }
                    else
                    {
                        bankJson = bankJson + "," + JsonConvert.SerializeObject(MyJsonD);
                    }

                  
                    x++;
                }
                // Replace runs over the serialized text, so the Day1 key is renamed to the
                // header's DAY1 value, and the same text inside any value is renamed too.
                postApiResult = bankJson.Replace("Day1", MyJsonDD.DayN1).Replace("Bank_Account_Type", "Bank Account Type").Replace("Bank_Account_No", "Bank Account No");
                
            }

            BankBalanceData.BankBalanceData = "[" + postApiResult + "]";

            // Serializing the wrapper quotes and escapes the embedded array, for example
            // {"BankBalanceData":"[{\"IFSC\":…}]"}. The replacements strip those escapes and
            // quotes so that the array appears as raw JSON.
            bankJson = JsonConvert.SerializeObject(BankBalanceData).Replace("\\", "").Replace("\"{", "{").Replace("}\"", "}").Replace("\"[", "[").Replace("]\"", "]");

            string sDir = "Bank";

            string memberPan = string.Empty;
            string AA_Code = string.Empty;
            string AA_Name = string.Empty;
            string Intemediary_Type = string.Empty;
            string[] Result;
            string tmp = string.Empty;

            System.IO.StreamReader File = new System.IO.StreamReader("ApiUser.ini");
            while (!File.EndOfStream)
            {
                tmp = File.ReadLine();
                Result = tmp.Split('|');
                // The member PAN is the fifth field of the last line in ApiUser.ini that has at
                // least five fields.
                if (Result.Length > 4)
                {
                    memberPan = Result[4];
                }
            }
            File.Close();


            // These ServicePointManager settings are process-wide and stay in force for every
            // later HTTP request the program makes.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


            bool exists = System.IO.Directory.Exists(sDir);
            if (!exists) System.IO.Directory.CreateDirectory(sDir);

            // Removes the dashes from the header label for the file name, so "12-34-5678" becomes
            // "12345678".
            string strLastDay1 = strLastDay.Replace("-", "");
            string txtFileName = memberPan + "_BA_" + strLastDay1 + ".txt";



            byte[] bytesOriginal = Encoding.UTF8.GetBytes(bankJson);

            byte[] bytesZipped = gzCompress.Compress(bytesOriginal);

            string strCompressed = Encoding.UTF8.GetString(bytesZipped);

            string gzFileName = txtFileName + ".gz";

            System.IO.File.WriteAllBytes(sDir + "\\" + gzFileName, bytesZipped);

            MessageBox.Show("Bank File Genrated");
        }

        private void btnGetToken_Click(object sender, EventArgs e)
        {


            // Fills the token box, which btnAPIHolding_Click reads and passes to each builder.
            txtToken.Text = AllFunction.getToken();

        }
    }

    /// <summary>
    /// Static helpers that run Rijndael with a 128-bit block, PKCS7 padding and ECB mode, so no IV
    /// is set.
    /// </summary>
    public static class PaswordGenrator
    {


        static string getString(byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString(b);
        }

        static void Main1(string[] args)
        {
        }


        

        /// <summary>
        /// Assigning Key after KeySize resets the size to the key's length, so 16-, 24- or 32-byte
        /// keys are accepted and other lengths throw CryptographicException. PKCS7 always pads, so
        /// 20 input bytes give 32 output bytes and 16 input bytes also give 32.
        /// </summary>
        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            using (var rijndael = new RijndaelManaged())
            {

                rijndael.KeySize = 256;
                rijndael.BlockSize = 128;
                rijndael.Key = key;
                rijndael.Padding = PaddingMode.PKCS7;
                rijndael.Mode = CipherMode.ECB;

                var encryptor = rijndael.CreateEncryptor();
                return encryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Needs the same key used for encryption and input that is a whole number of 16-byte
        /// blocks, or TransformFinalBlock throws on bad padding or bad length.
        /// </summary>
        static byte[] Decrypt(byte[] data, byte[] key)
        {
            using (var rijndael = new RijndaelManaged())
            {

                rijndael.KeySize = 256;
                rijndael.BlockSize = 128;
                rijndael.Key = key;
                rijndael.Padding = PaddingMode.PKCS7;
                rijndael.Mode = CipherMode.ECB;

                var decryptor = rijndael.CreateDecryptor();
                return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }



    }

    /// <summary>
    /// In-memory gzip helpers built on System.IO.Compression; Decompress(Compress(b)) returns the
    /// original bytes.
    /// </summary>
    public static class gzCompress
    {
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(ms, System.IO.Compression.CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                    // Closing the gzip stream before ToArray flushes the last compressed bytes and
                    // the footer. MemoryStream.ToArray still works after its stream is closed.
                    gzip.Close();
                    return ms.ToArray();
                }
            }
        }

        public static byte[] Decompress(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    using (MemoryStream msOut = new MemoryStream())
                    {
                        // CopyTo reads until the gzip stream ends, so the output size does not
                        // need to be known in advance.
                        gzip.CopyTo(msOut);
                        return msOut.ToArray();
                    }
                }
            }
        }

    }
}
