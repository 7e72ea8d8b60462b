/*
 * Sends a weekly data file to NSE or BSE. The user picks an exchange and an API type, Browse fills
 * in the path, Upload copies the file into a working folder for that choice, and Submit API zips
 * that folder, logs in for a token and posts the zip. The two combo texts choose the working
 * folder (NSE plus Holding gives NSEHOLDING), the credentials file, the login and upload URLs, and
 * how request and reply bodies are encoded. Upload must run before Submit API, because Submit API
 * zips whatever the folder holds and names the zip after the path still in the text box.
 * Credentials come from a pipe-separated ini file that is read again on each submit. Login error
 * codes are turned into text through a table filled at construction.
 */
using Ionic.Zip;
using RestSharp;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using ZipFile = Ionic.Zip.ZipFile;
namespace Utility
{
    public partial class MseiApi : Form
    {
        /// <summary>
        /// Maps each server error code, kept as a string, to the text shown when login returns an
        /// empty token. SetErrorCode fills it once, from the constructor.
        /// </summary>
        IDictionary<string, string> ErrorCode
            = new Dictionary<string, string>();

        public MseiApi()
        {
            InitializeComponent();
            // Must run once per instance only, because Dictionary.Add throws on a key that is
            // already present.
            SetErrorCode();
        }

        private void btnBrowes_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            

            fileDialog.ShowDialog();
            // If the dialog is cancelled, FileName stays empty, so the path box is cleared.
            string fileName = fileDialog.FileName;
            txtFilePath.Text = fileName;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            string folderName = "";
            // Any exchange text other than NSE falls into the BSE branch. An API type matching
            // none of the three names leaves folderName empty.
            if (cmbExch.Text == "NSE")
            {
                if (cmbAPiTyp.Text == "Holding")
                    folderName = "NSEHOLDING";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    folderName = "NSECASH";

                if (cmbAPiTyp.Text == "Eod Balance")
                    folderName = "NSEBANK";
            }
            else
            {
                if (cmbAPiTyp.Text == "Holding")
                    folderName = "BSEHOLDING";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    folderName = "BSECASH";

                if (cmbAPiTyp.Text == "Eod Balance")
                    folderName = "BSEBANK";
            }

            // Folder names are relative, so they resolve against the process's current directory.
            bool exists = System.IO.Directory.Exists(folderName);

            if (!exists)
                Directory.CreateDirectory(folderName);

            // The folder is emptied first because Submit API zips every file the folder holds, so
            // only this upload should be in it.
            clearFolder(folderName);

            string path = txtFilePath.Text;
            FileInfo fi = new FileInfo(path);
            string filename = fi.Name;
            // File.Delete does not throw when the file is absent. File.Copy without overwrite
            // would throw if a file with the same name were still there.
            File.Delete(folderName + "\\" + filename);
            File.Copy(path, folderName + "\\" + filename);

            MessageBox.Show(cmbAPiTyp.Text + " File Uploaded");


        }

        private void btnAPIHolding_Click(object sender, EventArgs e)
        {
            string LoginId = string.Empty;
            string API_PassKey = string.Empty;
            string MemberCode = string.Empty;
            string SecretKey = string.Empty;

            string[] arrayLine;
            string vLine = string.Empty;
            StreamReader sr;
            if (cmbExch.Text == "NSE")
            {
                sr = new StreamReader(@"ApiUser.ini");
            }
            else
            {
                sr = new StreamReader(@"ApiUserBSE.ini");
            }
            // Each line with at least four pipe-separated fields overwrites the values, so the
            // last such line wins. A line "a|b|c|d" gives LoginId a, MemberCode b, API_PassKey c
            // and SecretKey d, and shorter lines are skipped. Here only MemberCode and LoginId are
            // used, in the BSE headers.
            while (!sr.EndOfStream)
            {
                vLine = sr.ReadLine();
                arrayLine = vLine.Split('|');

                if (arrayLine.Length > 3)
                {
                    LoginId = arrayLine[0];
                    API_PassKey = arrayLine[2];
                    MemberCode = arrayLine[1];
                    SecretKey = arrayLine[3];
                }
            }
            sr.Close();



            // toAdd = 6 - today, so from = now + (toAdd - 7), which is always the latest Saturday
            // before today. On a Wednesday (3) that is 4 days back; on a Saturday, 7 days back; on
            // a Sunday, 1 day back.
            DayOfWeek saturday = DayOfWeek.Saturday;
            int toAdd = saturday - DateTime.Now.DayOfWeek;
            DateTime from = DateTime.Now.AddDays(-7 + toAdd);

            // Uses the same mapping as btnUpload_Click, so the zip is built from the folder Upload
            // filled.
            string folderName = "";
            if (cmbExch.Text == "NSE")
            {
                if (cmbAPiTyp.Text == "Holding")
                    folderName = "NSEHOLDING";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    folderName = "NSECASH";

                if (cmbAPiTyp.Text == "Eod Balance")
                    folderName = "NSEBANK";
            }
            else
            {
                if (cmbAPiTyp.Text == "Holding")
                    folderName = "BSEHOLDING";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    folderName = "BSECASH";

                if (cmbAPiTyp.Text == "Eod Balance")
                    folderName = "BSEBANK";
            }

            string path = txtFilePath.Text;
            FileInfo fi = new FileInfo(path);
            // Both cases of the extension are removed wherever they occur in the name, so
            // "hold.csv" gives "hold" and the zip "hold.zip".
            string filename = fi.Name.Replace(".csv", "").Replace(".CSV", "");
            string zipfilename = filename + ".zip";

            // The old zip is deleted before the folder is listed, so it is not packed into the new
            // one.
            File.Delete(folderName + "\\" + zipfilename);
            string fileToUpload = folderName + "\\" + zipfilename;
            string fileNameToUpload = folderName + "\\" + filename;



            string token = "";
            string uploadUrl = "";
            var filePaths = Directory.GetFiles(folderName);
            using (var zip = new ZipFile())
            {
                // Passing an empty directory-in-archive puts each file at the zip root under its
                // own name.
                zip.AddFiles(filePaths, "");
                zip.Save(folderName + "\\" + zipfilename);

            }

            // The token must be fetched before any upload. An empty token means the login failed
            // (getToken has shown why), and nothing is sent.
            token = getToken();
            if (token == "") return;
            uploadUrl = "";


            if (cmbExch.Text == "NSE")
            {
                if (cmbAPiTyp.Text == "Holding")
                    uploadUrl = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/HoldingFileUpload";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    uploadUrl = ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingCashAndCashEquivalentUpload/1.0";

                if (cmbAPiTyp.Text == "Eod Balance")
                    uploadUrl = ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingEodBalanceUpload/1.0";

                // For NSE only the two non-Holding types are posted. With Holding, the method ends
                // once the token has been fetched.
                if (cmbAPiTyp.Text != "Holding")
                {
                    var clientUpload = new RestClient(uploadUrl);
                    clientUpload.Timeout = -1;
                    var requestUpload = new RestRequest(Method.POST);
                    requestUpload.AddHeader("Content-Type", "multipart/form-data");
                    requestUpload.AddHeader("Authorization", "Bearer " + token ?? "");
                    // The zip goes in as a multipart file part with an empty parameter name.
                    requestUpload.AddFile("", fileToUpload);
                    IRestResponse responseUpload = clientUpload.Execute(requestUpload);
                    // NSE's reply is gzip-compressed JSON: each account's status, or the code of a refusal.
                    MessageBox.Show(responseUpload.ResponseStatus != ResponseStatus.Completed ? responseUpload.ErrorMessage
                        : Encoding.UTF8.GetString(gzCompress.Decompress(responseUpload.RawBytes)));
                }


            }
            else
            {
                if (cmbAPiTyp.Text == "Holding")
                    uploadUrl = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/HoldingFileUpload";

                if (cmbAPiTyp.Text == "Cash & Cash Equivalent")
                    uploadUrl = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/CashBalanceFileUpload";

                if (cmbAPiTyp.Text == "Eod Balance")
                    uploadUrl = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/BankBalanceFileUpload";



                var clientResponse = new RestClient(uploadUrl);
                clientResponse.Timeout = -1;
                var requestResponse = new RestRequest(Method.POST);
                // BSE gets the token in its own headers rather than as a bearer token, along with
                // the Saturday computed above, the member code and the login id.
                requestResponse.AddHeader("TOKEN", token);
                // The date is sent as a two-digit day, a two-digit month and a four-digit year,
                // joined by dashes.
                requestResponse.AddHeader("LASTWEEKDATE", from.ToString("dd-MM-yyyy"));
                requestResponse.AddHeader("MEMBERCODE", MemberCode);
                requestResponse.AddHeader("LOGINID", LoginId);
                requestResponse.AddFile("", fileToUpload);
                byte[] responseResult = clientResponse.DownloadData(requestResponse);
                // Removing square brackets lets a reply that is a one-element JSON array
                // deserialize as a single object. Every value must be a string, and a reply
                // missing errorCode, message or acknowledgeId throws KeyNotFoundException on the
                // lookups below.
                var retvalue = System.Text.Encoding.UTF8.GetString(responseResult).Replace("[", "").Replace("]", "");
                var dicResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(retvalue);
                string errorCode = dicResponse["errorCode"];
                string message = dicResponse["message"];
                string acknowledgeId = dicResponse["acknowledgeId"];

                // Codes 905 and 906 get fixed texts here and are not looked up in ErrorCode, whose
                // entries for those codes read differently. Any other code shows the server's own
                // message.
                if (errorCode == "905")
                {
                    MessageBox.Show("File already exists. Kindly upload new file or contact Administrator");
                }
                else
                {
                    if (errorCode == "906")
                    {
                        MessageBox.Show("File uploaded successfully. Your Acknowledge Id is " + acknowledgeId);
                    }
                    else
                    {
                        MessageBox.Show(message);
                    }

                }
            }

        }

        /// <summary>
        /// Deletes every file and subfolder under FolderName but keeps FolderName itself, which
        /// must exist or GetFiles throws. Each subfolder is emptied recursively first, because
        /// DirectoryInfo.Delete() without the recursive flag fails on a folder that still has
        /// contents.
        /// </summary>
        void clearFolder(string FolderName)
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
        /// Logs in to the chosen exchange and returns its token, or an empty string on failure. Any
        /// exception inside, from a missing ini file to a missing JSON key, is caught and shown,
        /// and token is still empty at that point because nothing after its assignment can throw
        /// while it is non-empty.
        /// </summary>
        private string getToken()
        {
            string token = "";

            try
            {
                string LoginId = string.Empty;
                string API_PassKey = string.Empty;
                string MemberCode = string.Empty;
                string SecretKey = string.Empty;

                string[] arrayLine;
                string vLine = string.Empty;

                StreamReader sr;
                if (cmbExch.Text == "NSE")
                {
                    sr = new StreamReader(@"ApiUser.ini");
                }
                else
                {
                    sr = new StreamReader(@"ApiUserBSE.ini");
                }


                while (!sr.EndOfStream)
                {
                    vLine = sr.ReadLine();
                    arrayLine = vLine.Split('|');

                    // Same rule as in btnAPIHolding_Click: the last line with four or more fields
                    // supplies the credentials.
                    if (arrayLine.Length > 3)
                    {
                        LoginId = arrayLine[0];
                        API_PassKey = arrayLine[2];
                        MemberCode = arrayLine[1];
                        SecretKey = arrayLine[3];
                    }
                }
                sr.Close();


                string strEncrptAPI_Passkey = "";
                string APIPasskey = "";
                // For NSE, the UTF-8 bytes of the passkey are encrypted by PaswordGenrator.Encrypt
                // with the Base64-decoded secret as the key, then Base64-encoded. The secret must
                // be valid Base64, or Convert throws FormatException, which the catch below shows.
                // For BSE, AES256Encrypt derives its key from the secret text.
                if (cmbExch.Text == "NSE")
                {
                    var passKeyBytes = System.Text.Encoding.UTF8.GetBytes(API_PassKey);
                    var SecretKeyConvert = Convert.FromBase64String(SecretKey);

                    var enPassd = PaswordGenrator.Encrypt(passKeyBytes, SecretKeyConvert);


                    strEncrptAPI_Passkey = Convert.ToBase64String(enPassd);
                }
                else
                {
                    strEncrptAPI_Passkey = AES256Encrypt(API_PassKey, SecretKey);
                }


                // Both exchanges get the same JSON fields; only how the body is encoded differs
                // further down.
                string data = "{\"memberCode\":\"" + MemberCode + "\",\"loginId\":\"" + LoginId
                    + "\",\"password\":\"" + strEncrptAPI_Passkey + "\"}";

                string loginUrl = "";
                // TLS 1.2 is set process-wide before either login request is made.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                if (cmbExch.Text == "NSE")
                {
                    loginUrl = ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/login";
                }
                else
                {
                    loginUrl = ConfigurationManager.AppSettings["BseBefs"] + "/BEFS_Service/BEFS.svc/login";
                }

                var bytesToEncode = Encoding.UTF8.GetBytes(data);
                var encodedBytes = gzCompress.Compress(bytesToEncode);
                var encodedData = Encoding.UTF8.GetString(encodedBytes);
                var client = new RestClient(loginUrl);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                // NSE receives the bytes returned by gzCompress.Compress, while BSE receives the
                // plain JSON text.
                if (cmbExch.Text == "NSE")
                {
                    request.AddParameter("application/json", encodedBytes, ParameterType.RequestBody);
                }
                else
                {
                    request.AddParameter("application/json", data, ParameterType.RequestBody);
                }

                IRestResponse response = client.Execute(request);

                string resultcompresed = response.Content;

                // The request has already been sent once by Execute and is sent again here. Only
                // the body DownloadData returns is parsed.
                byte[] responseResult = client.DownloadData(request);
                // NSE's reply is gzip-compressed JSON.
                if (cmbExch.Text == "NSE") responseResult = gzCompress.Decompress(responseResult);
                // Removing brackets lets a reply that is a one-element array parse as one object.
                string retvalue = System.Text.Encoding.UTF8.GetString(responseResult).Replace("[", "").Replace("]", "");

                var dicResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(retvalue);
                token = dicResponse["token"];
                // An empty token means login was refused. Its errorCode, trimmed, is looked up in
                // ErrorCode, and a code missing from the table throws KeyNotFoundException, which
                // the catch shows instead. A reply with no token key at all has already thrown on
                // the line above.
                if (token == "")
                {
                    string errorCode = dicResponse["errorCode"];
                    string MsgCode = ErrorCode[errorCode.Trim()];
                    MessageBox.Show(MsgCode);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return token;
        }

        /// <summary>
        /// Decodes the bytes as UTF-8.
        /// </summary>
        static string getString(byte[] b)
        {
            string str = System.Text.Encoding.UTF8.GetString(b);
            return str;
        }

        /// <summary>
        /// Encrypts the password's UTF-16 bytes with AES and returns the result as Base64.
        /// Rfc2898DeriveBytes (PBKDF2, with the library's default 1000 iterations) turns the key
        /// text into a byte stream. The first 32 bytes become the AES-256 key and the next 16 the
        /// IV, because each GetBytes call continues the same output.
        /// </summary>
        public static string AES256Encrypt(string password, string key)
        {
            byte[] encbuff = System.Text.Encoding.Unicode.GetBytes(password);
            using (Aes aes = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(key, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                // Zero padding fills the last 16-byte block with zeros. For example, "abc" is 6
                // UTF-16 bytes, padded to 16, giving one block and 24 Base64 characters.
                // Aes.Create defaults to CBC mode.
                aes.Padding = PaddingMode.Zeros;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(encbuff, 0, encbuff.Length);
                        // Closing the CryptoStream writes the final padded block into ms before
                        // ToArray reads it.
                        cs.Close();
                    }
                    password = Convert.ToBase64String(ms.ToArray());

                }
            }

            return password;
        }
        /// <summary>
        /// Fills ErrorCode with the text shown for each server code. Dictionary.Add throws
        /// ArgumentException on a repeated key, so each code may appear only once and the method
        /// can run only once per instance.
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


            // HTTP status codes share the table with the service codes, and none of these keys
            // repeats one added above.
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
        /// Gzip-compresses sourceFile into destinationFile, creating or overwriting it. It reads 1
        /// KB at a time, and the loop ends when Read returns 0 at end of file.
        /// </summary>
        public void CompressStringToFile(string sourceFile, string destinationFile)
        {
            using (var sourceStream = File.OpenRead(sourceFile))
            using (var destinationStream = File.Create(destinationFile))
            using (var compressionStream = new GZipStream(destinationStream, CompressionMode.Compress))
            {
                byte[] buffer = new byte[1024];
                int numRead;
                while ((numRead = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    compressionStream.Write(buffer, 0, numRead);
                }
                // Closing the GZipStream writes the gzip trailer and also closes
                // destinationStream. The using blocks then dispose streams that are already
                // closed, and that second Dispose has no effect.
                compressionStream.Close();
            }
        }


    }
}
