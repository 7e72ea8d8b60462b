/*
 * Stages a CSV chosen in the form into a per-API working folder, zips that folder and posts the
 * zip to the BEFS upload service for holdings, cash balances or end-of-day bank balances. Browse
 * fills the path, Upload copies the file into the folder, and Submit zips the folder, logs in
 * through getToken and sends the upload, so Upload should run before Submit for the same file.
 * Credentials come from ApiUserBSE.ini and the service base address from the BseBefs app setting.
 * getToken encrypts the password with AES256Encrypt and maps failed logins through the ErrorCode
 * table, which is filled at construction.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using System.Net;
using RestSharp;
using Newtonsoft.Json;
using Ionic.Zlib;

namespace Utility
{
    public partial class BSEApi : Form
    {
        /// <summary>
        /// Maps service error codes to display text for failed logins in getToken; it is filled
        /// once by SetErrorCode and only read afterwards.
        /// </summary>
        IDictionary<string, string> ErrorCode = new Dictionary<string, string>();

      

        public BSEApi()
        {
            InitializeComponent();
            // Runs before any login can happen, since getToken looks codes up in the table this
            // fills.
            SetErrorCode();
        }

        private void btnBrowes_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            // The dialog result is ignored, so cancelling leaves FileName empty and clears the
            // path box.
            fd.ShowDialog();
            string filename = fd.FileName;
            txtFilePath.Text = filename;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // The folder is relative to the working directory, and each of the three API choices
            // has its own folder; any other combo text leaves the name empty.
            string FolderName = "";

            if (cmbAPiTyp.Text == "Holding")
                FolderName = "BSEHOLDING";

            if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                FolderName = "BSECASH";

            if (cmbAPiTyp.Text == "Eod Balance")
                FolderName = "BSEBANK";

            // CreateDirectory would also succeed on an existing folder, so the check only skips a
            // needless call.
            bool exists = System.IO.Directory.Exists(FolderName);
            if (!exists)
                System.IO.Directory.CreateDirectory(FolderName);

            // Emptying the folder first leaves the copied file as its only content, and that is
            // what Submit later zips.
            clearFolder(FolderName);

            string filepath = txtFilePath.Text;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filepath);

            string filename = fileInfo.Name;

            // File.Copy is called without overwrite and throws if the target exists, so any file
            // of that name is removed first; File.Delete does nothing when the file is absent.
            File.Delete(FolderName + "\\" + filename);


            File.Copy(filepath, FolderName + "\\" + filename);

            MessageBox.Show(cmbAPiTyp.Text + " File Uploaded");

        }

        /// <summary>
        /// Recursively deletes every file and subfolder below FolderName but keeps the folder
        /// itself; each subfolder is emptied before its own Delete, because a non-recursive Delete
        /// fails on a folder that still has content.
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

        /// <summary>
        /// Zips the staged folder, obtains a login token, posts the zip to the endpoint for the
        /// selected API and reports the service's answer.
        /// </summary>
        private void btnAPIHolding_Click(object sender, EventArgs e)
        {
            var UserName = string.Empty;
            var Pwd = string.Empty;
            var MemberCode = string.Empty;
            var Passcode = string.Empty;
            string[] fields;

            string line = string.Empty;
            // Each line is split on '|', and lines with at least four fields set user name (0),
            // member code (1), password (2) and passcode (3), so the last such line wins.
            StreamReader f = new StreamReader("ApiUserBSE.ini");

            while (!f.EndOfStream)
            {
                line = f.ReadLine();
                fields = line.Split('|');
                if (fields.Length > 3)
                {
                    UserName = fields[0];
                    Pwd = fields[2];
                    MemberCode = fields[1];
                    Passcode = fields[3];
                }
            }
            f.Close();


            
            // Finds the latest Saturday strictly before today, which is sent as LASTWEEKDATE.
            // Saturday is 6, so on a Wednesday (3) daysToadd is 3 and the offset -4 lands on the
            // previous Saturday; on a Saturday it is 0, giving -7, and on a Sunday (0) it is 6,
            // giving -1.
            DayOfWeek day = DayOfWeek.Saturday;
            int daysToadd = day - DateTime.Now.DayOfWeek;
            DateTime lastSaterDay = DateTime.Now.AddDays(-7 + daysToadd);


            // Uses the same mapping as btnUpload_Click, so the zip is built from the folder that
            // Upload filled.
            string FolderName = "";

            if (cmbAPiTyp.Text == "Holding")
                FolderName = "BSEHOLDING";

            if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                FolderName = "BSECASH";

            if (cmbAPiTyp.Text == "Eod Balance")
                FolderName = "BSEBANK";

            var filepath = txtFilePath.Text;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filepath);

            // The zip takes the CSV's name without its extension, e.g. holding.CSV becomes
            // holding.zip; Replace strips ".csv" wherever it appears in the name.
            string filename = fileInfo.Name.Replace(".csv","").Replace(".CSV","");

            string ZipName = filename+".zip";

            // The old zip is removed before the folder is listed, and the listing is taken before
            // the new zip is written, so the archive holds only the staged files and never itself.
            File.Delete(FolderName + "\\" + ZipName);

            string zipfilePath = FolderName + "\\" + ZipName;

            string[] FilePaths = Directory.GetFiles(FolderName);

            using (ZipFile zip = new ZipFile())
            {
                // An empty directory path in the archive places each file at the zip root.
                zip.AddFiles(FilePaths, "");
                zip.Save(FolderName + "\\" + ZipName);
            }

            string Token;
            // getToken sets TLS 1.2 for the whole process, so it must run before the upload
            // request. It returns an empty string on failure, after showing why, and nothing is
            // sent.
            Token = getToken();
            if (Token == "") return;



            string BSEApiHost = "";

            // All three endpoints share the BseBefs base address; with no matching API choice the
            // host stays empty.
            if (cmbAPiTyp.Text == "Holding")
                BSEApiHost = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/HoldingFileUpload";

            if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                BSEApiHost = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/CashBalanceFileUpload";

            if (cmbAPiTyp.Text == "Eod Balance")
                BSEApiHost = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/BankBalanceFileUpload";

            var client = new RestClient(BSEApiHost);
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("TOKEN", Token);
            // The date is sent as two-digit day, two-digit month and four-digit year, separated by
            // hyphens.
            request.AddHeader("LASTWEEKDATE", lastSaterDay.ToString("dd-MM-yyyy"));
            request.AddHeader("MEMBERCODE", MemberCode);
            request.AddHeader("LOGINID", UserName);
            // The zip is attached as a multipart file with an empty parameter name.
            request.AddFile("", zipfilePath);
            byte[] responseBytes = client.DownloadData(request);

            // Removing square brackets turns a one-element JSON array into a single object so it
            // parses as a flat string dictionary; any brackets inside values are removed too.
            string str = System.Text.Encoding.UTF8.GetString(responseBytes).Replace("[", "").Replace("]", "");
            var values = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);


            // Each key is read with the indexer, which throws KeyNotFoundException if the response
            // lacks it.
            var errorCode = values["errorCode"];
            var message = values["message"];
            var acknowledgeId = values["acknowledgeId"];

            // Only 905 and 906 get fixed wording here, without use of the ErrorCode table; any
            // other code shows the service's own message.
            if (errorCode == "905")//"File already exists. Kindly upload new file or contact Administrator"
            {
                MessageBox.Show("File already exists. Kindly upload new file or contact Administrator");
            }
            else if(errorCode == "906")//Success
            {
                MessageBox.Show("File uploaded successfully. Your Acknowledge Id is " + acknowledgeId);
            }
            else
            {
                MessageBox.Show(message);
            }

        }

        /// <summary>
        /// Logs in to the BEFS login endpoint and returns the session token, or an empty string
        /// after showing a message when the service returns no token or any step throws.
        /// </summary>
        private string getToken()
        {
            string token = "";
            try
            {

                var UserName = string.Empty;
                var Pwd = string.Empty;
                var MemberCode = string.Empty;
                var Passcode = string.Empty;
                string[] fields;
                string line = string.Empty;

                line = string.Empty;
                // Same credential parsing as in btnAPIHolding_Click; this method reads the file
                // itself and shares no values with the caller.
                StreamReader f = new StreamReader("ApiUserBSE.ini");

                while (!f.EndOfStream)
                {
                    line = f.ReadLine();
                    fields = line.Split('|');
                    if (fields.Length > 3)
                    {
                        UserName = fields[0];
                        Pwd = fields[2];
                        MemberCode = fields[1];
                        Passcode = fields[3];
                    }
                }
                f.Close();

                //Token GENERATION

                string encpassword = "";
                string rawstrTokenJson = "";



                // The password is encrypted with the passcode as key, and the Base64 result goes
                // into the login JSON with memberCode and loginId.
                encpassword = AES256Encrypt(Pwd, Passcode);
                rawstrTokenJson = "{\"memberCode\":\"" + MemberCode + "\",\"loginId\":\"" + UserName + "\",\"password\":\"" + encpassword + "\"}";

                string BSEApiHost = "";

                // Assigns the protocol set rather than adding to it, so only TLS 1.2 is enabled
                // for connections made afterwards.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                BSEApiHost = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/login";

                byte[] byte1 = System.Text.Encoding.UTF8.GetBytes(rawstrTokenJson);
                byte[] byte2 = gzCompress.Compress(byte1);

                string post_data = System.Text.Encoding.UTF8.GetString(byte2);

                var client = new RestClient(BSEApiHost);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);

                request.AddHeader("Content-Type", "application/json");
                // The plain JSON text is sent as the request body with content type
                // application/json.
                request.AddParameter("application/json", rawstrTokenJson, ParameterType.RequestBody);

                IRestResponse res = client.Execute(request);
                var Rescontent = res.Content;

                byte[] responseBytes = client.DownloadData(request);

                // As with the upload response, stripping brackets unwraps a one-element array
                // before parsing into a string dictionary.
                string tokenstr = System.Text.Encoding.UTF8.GetString(responseBytes).Replace("[", "").Replace("]", "");
                var values = JsonConvert.DeserializeObject<Dictionary<string, string>>(tokenstr);

                token = values["token"];

                // An empty token means the login failed; the response's errorCode is trimmed and
                // looked up in ErrorCode, and a code missing from the table throws
                // KeyNotFoundException, which the catch below reports instead.
                if (token == "")
                {
                    var errorCode = values["errorCode"];

                    var errormsg = ErrorCode[errorCode.Trim()];

                    MessageBox.Show(errormsg);
                }

                return token;
            }
            catch (Exception e)
            {
                // Any exception, from reading the file to parsing the response, is shown in full,
                // and the method then returns the token, which is still empty in these paths.
                MessageBox.Show(e.ToString());
            }

            return token;
        }

        private static string getString(byte[] b)
        {
            return System.Text.Encoding.UTF8.GetString(b);
        }

       

        //Encription of Bse

        public static string AES256Encrypt(string password, string key)
        {
            // Encrypts the password as UTF-16LE bytes with AES in its default CBC mode, deriving
            // key and IV from the key string, and returns the ciphertext as Base64.
            byte[] encrypted;
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(password);

            using (System.Security.Cryptography.Aes aesAlg = System.Security.Cryptography.Aes.Create())
            {
                // Rfc2898DeriveBytes with a fixed ASCII salt and its default iteration count
                // yields one deterministic byte stream, so the same key string always produces the
                // same key and IV.
                System.Security.Cryptography.Rfc2898DeriveBytes keydrive = new System.Security.Cryptography.Rfc2898DeriveBytes(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

                // With the Aes.Create defaults of a 256-bit key and a 128-bit block, this takes
                // the first 32 bytes and the IV takes the next 16; swapping the two calls would
                // change both values.
                aesAlg.Key = keydrive.GetBytes(aesAlg.KeySize / 8);

                aesAlg.IV = keydrive.GetBytes(aesAlg.BlockSize / 8);
                // Zero padding fills the last block with zero bytes: a 3-character password is 6
                // bytes, padded to 16, giving 16 ciphertext bytes and 24 Base64 characters; an
                // 8-character password fills one block exactly and gets no padding.
                aesAlg.Padding = System.Security.Cryptography.PaddingMode.Zeros;
                System.Security.Cryptography.ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (System.IO.MemoryStream msEncrypt = new System.IO.MemoryStream())
                {
                    using (System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(bytes, 0, bytes.Length);
                        // Closing the crypto stream writes the final padded block, so reading the
                        // memory stream before this would miss it.
                        csEncrypt.Close();
                    }

                    // Encrypt the data.
                    encrypted = msEncrypt.ToArray();


                }
            }


            return Convert.ToBase64String(encrypted);

        }



        /// <summary>
        /// Fills ErrorCode with code-to-text pairs, including HTTP-style statuses; Add throws on a
        /// repeated key, so this must run only once per form, as the constructor does.
        /// </summary>
        public void SetErrorCode()
        {
            ErrorCode.Add("601", "SUCCESS");
            ErrorCode.Add("602", "GENERAL ERROR");
            ErrorCode.Add("603", "PARTIAL_SUBMISSION");
            ErrorCode.Add("604", "ENTIRE_HOLDINGDATA_IS_INCORRECT");
            ErrorCode.Add("605", "SOMETHING_WENT_WRONG");
            ErrorCode.Add("606", "METHOD_UNKOWN_CD");
            ErrorCode.Add("608", "PREVIOUS_REQUEST_IS_IN_PROGRESS");
            ErrorCode.Add("701", "INVALID_MEMBER_CODE_OR_LOGIN_ID_OR_PASSWORD");
            ErrorCode.Add("702", "USER_IS_DISABLED");
            ErrorCode.Add("703", "INVALID_MEMBER_CODE_OR_LOGIN_ID");
            ErrorCode.Add("704", "INVALID_DECLARATION");
            ErrorCode.Add("705", "JSON_KEY_NOT_PROPER");
            ErrorCode.Add("706", "ERROR");
            ErrorCode.Add("803", "Kindly check Auth token. Token is wrong or Token has expired");
            ErrorCode.Add("804", "Request exceeds max number of records");
            ErrorCode.Add("805", "KINDLY_FIRST_SUBMIT_DATA_FOR_WEEK_ENDED");
            ErrorCode.Add("806", "MEMBER_PAN_NO_NOT_PROPER");
            ErrorCode.Add("807", "WEEKDAY_DATE_DOES_NOT_BELONG_TO_SELECTED_HOLDING_PERIOD");
            ErrorCode.Add("808", "HOLDING_WEEKDAY_DATE_FORMAT_NOT_PROPER");
            ErrorCode.Add("809", "LASTWEEK_DAY_IS_NOT_SATURDAY_OR_HOLDING_PERIOD_NOT_PROPER");
            ErrorCode.Add("810", "HOLDING_LASTWEEKDAY_DATE_FORMAT_NOT_PROPER");
            ErrorCode.Add("901", "DEMAT_ACCOUNT_NO_NOT_PROPER");
            ErrorCode.Add("902", "INVALID_MEMBER_ACCOUNT_TYPE");
            ErrorCode.Add("903", "UCC_NOT_PROPER");
            ErrorCode.Add("904", "CLIENT_NAME_NOT_PROPER");
            ErrorCode.Add("905", "CLIENT_PAN_NOT_PROPER");
            ErrorCode.Add("906", "ISIN_CODE_NOT_PROPER");
            ErrorCode.Add("907", "INVALID_SECURITY_TYPE");
            ErrorCode.Add("908", "PLEDGE_BALANCE_NOT_PROPER");
            ErrorCode.Add("909", "PLEDGE_BALANCE_NOT_PROPER_CHECK_IF_THIS_SPLIT_CHARACTER_IS_REQUIRED_HERE_SHOULD_CONTAIN_MAX_3_DIGIT_AFTER_DECIMAL");
            ErrorCode.Add("910", "FREE_BALANCE_NOT_PROPER");
            ErrorCode.Add("911", "FREE_BALANCE_NOT_PROPER_CHECK_IF_THIS_SPLIT_CHARACTER_IS_REQUIRED_HERE_SHOULD_CONTAIN_MAX_3_DIGIT_AFTER_DECIMAL");
            ErrorCode.Add("912", "TOTAL_NOT_PROPER");
            ErrorCode.Add("913", "TOTAL_NOT_PROPER_CHECK_IF_THIS_SPLIT_CHARACTER_IS_REQUIRED_HERE_SHOULD_CONTAIN_MAX_3_DIGIT_AFTER_DECIMAL");
            ErrorCode.Add("914", "TOTAL_SHOULD_BE_SUM_OF_PLEDGED_AND_FREE_BALANCE");
            ErrorCode.Add("916", "ACTION_NOT_PROPER");
            ErrorCode.Add("917", "NOT_VALID_RECORD_BLANKNULL_VALUES_NOT_ALLOWED");
            ErrorCode.Add("918", "DUPLICATE_ROW");
            ErrorCode.Add("919", "INVALID_REQUEST_ID");
            ErrorCode.Add("920", "INVALID_VERSION_NO");
            ErrorCode.Add("921", "INVALID_SYNTAX");
            ErrorCode.Add("922", "Invalid File Format");
            ErrorCode.Add("923", "INVALID_URL");
            ErrorCode.Add("924", "Invalid Content Type");
            ErrorCode.Add("925", "AUTH_SERVER_DOWN");
            ErrorCode.Add("926", "HS_SERVER_DOWN");
            ErrorCode.Add("927", "EODBB_SERVER_DOWN");
            ErrorCode.Add("928", "ACCOUNT_INACTIVE");
            ErrorCode.Add("929", "API_REGISTRATION_IS_NOT_DONE");
            ErrorCode.Add("930", "NOT_ALLOWED_BECAUSE_HOLDING_PERIOD_IS_NOT_YET_STARTED");
            ErrorCode.Add("931", "NOT_ALLOWED_TO_UPLOAD_DATA_BECAUSE_VALID_ACCESSIBLE_DAYS_ARE_EXPIRED");
            ErrorCode.Add("932", "INVALID_NAME_OF_SEC");
            ErrorCode.Add("933", "INVALID_UNIT_TYPE");
            ErrorCode.Add("510", "INVALID_FILE_NAME");
            ErrorCode.Add("511", "INVALID_FILESEQUENCE");
            ErrorCode.Add("512", "WRONG_WEEK");
            ErrorCode.Add("513", "INVALID_FILE_TYPE");
            ErrorCode.Add("514", "INVALID_MEMBER_PAN");
            ErrorCode.Add("515", "WRONG_FILE_FOMAT");
            ErrorCode.Add("516", "DUPLICATE_FILE");
            ErrorCode.Add("517", "WRONG_FILE_HEADER");
            ErrorCode.Add("518", "INTERNAL_SERVER_EXCEPTION");
            ErrorCode.Add("519", "FILE_MISSING");
            ErrorCode.Add("200", "Success");
            ErrorCode.Add("400", "Bad Request");
            ErrorCode.Add("401", "Unauthorized");
            ErrorCode.Add("404", "Not Found");
            ErrorCode.Add("409", "Conflict");
            ErrorCode.Add("412", "Precondition Failed");
            ErrorCode.Add("413", "File size greater than 200 MB");
            ErrorCode.Add("500", "Internal Server Error");
            ErrorCode.Add("501", "Not Implemented");
            ErrorCode.Add("503", "Service Unavailable");
        }


        /// <summary>
        /// Gzip-compresses the file at sourceFile into a newly created or overwritten
        /// destinationFile, copying in 1024-byte chunks until Read returns 0.
        /// </summary>
        public void CompressStringToFile(string sourceFile, string destinationFile)

        {

            using (FileStream inFile = File.OpenRead(sourceFile))

            {

                using (FileStream outFile = File.Create(destinationFile))

                {

                    using (GZipStream gzip = new GZipStream(outFile, CompressionMode.Compress))

                    {

                        // Read data from the input stream (which holds our source file) and 

                        // write data to the output stream (which is passed to the constructor

                        // of the GZipStream class: it puts compressed data into the output file, 

                        // which is just a normal FileStream).



                        var buffer = new byte[1024];



                        int nRead;

                        while ((nRead = inFile.Read(buffer, 0, buffer.Length)) > 0)

                        {

                            gzip.Write(buffer, 0, nRead);

                        }



                        // Closing the gzip stream writes the remaining compressed data and the
                        // gzip trailer before the output file is disposed.
                        gzip.Close();

                    }

                }

            }


        }

        /// <summary>
        /// Requests a token and discards it, so the only visible effect is any message that
        /// getToken shows.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string token=  getToken();
        }
    }
}
