/*
 * Loads holding, cash-equivalent and end-of-day bank balance files into database staging tables
 * and submits them to a remote inspection API. Each group on the form runs Browse, then Upload (a
 * Loader method fills a table and GetNoRecord refreshes the red counts), then Submit API. Submit
 * gzips a payload, posts it with a bearer token and decompresses the gzip reply. The holding
 * payload is JSON built from staged rows, the bank payload is JSON built the same way, and the
 * cash payload is the CSV copied into the CASH folder. The holding submit logs in through
 * getToken; the cash and bank submits read the token from text boxes that Get Token fills. Holding
 * and bank replies carry per-record statuses, which are written back to the report tables, and
 * ErrorCode turns reply codes into messages.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.IO;
using RestSharp;
using Newtonsoft.Json;
using System.Net;
using System.IO.Compression;
using Newtonsoft.Json.Linq;

namespace Utility
{
    public partial class ApiData : Form
    {
        public string access_token { get; set; }

        /// <summary>
        /// Maps a reply code, as text, to the message shown to the user. SetErrorCode fills it.
        /// Indexing it with a code it lacks throws KeyNotFoundException, and the holding and token
        /// paths index it directly.
        /// </summary>
        private IDictionary<string, string> ErrorCode = new Dictionary<string, string>();

        public ApiData()
        {
            InitializeComponent();
            // If the database check fails, Application.Exit is requested and the return skips the
            // count queries and the error-code setup.
            if (!GlobalFunctions.IsDatabaseActive())
            {
                MessageBox.Show("Database Not Running");
                Application.Exit();
                return;
            }
            GetNoRecord();
            // ErrorCode is filled here, once per form. Dictionary.Add would throw on a second call
            // for the same instance.
            SetErrorCode();
        }

        /// <summary>
        /// Sets the three red "Total Record" labels from COUNT(*) queries on the staging tables. It
        /// runs at construction and again after each Upload button, so the labels show what the
        /// next submit will read.
        /// </summary>
        public void GetNoRecord()
        {
            IDbCommand cmd = null;

            //Holding
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) TOTAL from HOLDING_APIRECORD ";
            DataTable dt1 = GlobalFunctions.GetDataTable(cmd);
            // The else branch covers a result with no rows and shows 0 instead of indexing
            // Rows[0].
            if (dt1.Rows.Count != 0)
            {
                lblTotalHolding.Text = dt1.Rows[0]["TOTAL"].ToString();
            }
            else
            {
                lblTotalHolding.Text = "0";
            }

            //Bank
            cmd = null;
            dt1 = null;
            cmd = GlobalFunctions.CreateCommand();
            // Rows whose IFSC column holds the literal text IFSC are the file's header line,
            // stored as a row. They are left out of the count here, and btnAPIBank_Click reads
            // that row for its day columns.
            cmd.CommandText = "SELECT COUNT(*)TOTAL from EODBALANCE_UPLOAD where IFSC !='IFSC' ";
            dt1 = GlobalFunctions.GetDataTable(cmd);
            if (dt1.Rows.Count != 0)
            {
                lblBank.Text = dt1.Rows[0]["TOTAL"].ToString();
            }
            else
            {
                lblBank.Text = "0";
            }

            //Cash
            cmd = GlobalFunctions.CreateCommand();
            // The cash count has no header filter, so every stored row counts.
            cmd.CommandText = "SELECT COUNT(*) TOTAL from CashAndCashEquivalent_Upload ";
            // COUNT(*) always gives one row.
            lblCash.Text = GlobalFunctions.GetDataTable(cmd).Rows[0]["TOTAL"].ToString();
        }

        /// <summary>
        /// Wired to the cash group's "Submit API" button.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            getCashdata();
        }

        /// <summary>
        /// Posts the cash file that btnCashUpload_Click copied into the CASH folder, matched by the
        /// file name now in txtCashEq. The token comes from txtToken, so Get Token or a typed token
        /// must come first. The reply is saved to disk still compressed.
        /// </summary>
        public void getCashdata()
        {
            string data = string.Empty;
            String s = "";
            String V = "";

            var holdingData = new HoldingData();
            var holdingRecord = new HoldingRecord();

            DayOfWeek fdow = DayOfWeek.Monday;
            int offsetN = fdow - DateTime.Now.DayOfWeek;
            DayOfWeek saturday = DayOfWeek.Saturday;
            int offsetS = saturday - DateTime.Now.DayOfWeek;

            var lastSaturday = DateTime.Now.AddDays(-7 + offsetS);
            var lastMonday = DateTime.Now.AddDays(-7 + offsetN);

            // ServicePointManager settings are process-wide, so this also applies to every later
            // request from any form.
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string path = "CASH";
            string CSVPath = txtCashEq.Text;

            // Only the name part is used, so a chosen path such as C:\in\cash.csv maps to
            // CASH\cash.csv, the copy made at upload.
            FileInfo fi = new System.IO.FileInfo(CSVPath);

            string CSVFile = fi.Name;

            string GZPath1 = CSVFile + ".gz";

            // File.Delete does not throw when the .gz is absent, but it does throw if the CASH
            // folder itself does not exist.
            File.Delete(path + "\\" + GZPath1);

            // Produces CASH\cash.csv.gz from CASH\cash.csv in the example above.
            CompressStringToFile(path + "\\" + CSVFile, path + "\\" + GZPath1);

            //Attech Token

            string Token = txtToken.Text;

            //API Upload
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string filepath1 = Path.Combine(path, GZPath1);  // file name which will upload

            // The address is the NseApi app setting with the cash upload path appended. Both
            // clients below use the same address.
            var client1 = new RestClient(ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingCashAndCashEquivalentUpload/1.0");
            client1.Timeout = -1;
            var request1 = new RestRequest(Method.POST);
            request1.AddHeader("Authorization", "Bearer "+ Token);
            request1.AddHeader("Accept-Encoding", "gzip, deflate, br");
            request1.AddHeader("Accept", "*");
            request1.AddFile("", filepath1);

            // This request carries the bearer token and the gzip file in the multipart field named
            // File.
            var client = new RestClient(ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingCashAndCashEquivalentUpload/1.0");
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "multipart/form-data");
            request.AddHeader("Authorization", "Bearer " + Token);
            request.AddFile("File", filepath1);

            IRestResponse response = client1.Execute(request);
            Console.WriteLine(response.Content);

            // The file goes out once; its reply is the one read and kept below.
            Console.WriteLine(response.Content);
            string file = response.Content;

            // The reply body is handled as gzip. It is decompressed and parsed only as JSON; the
            // bytes saved below are the raw compressed body.
            byte[] bytes = response.RawBytes; //save your https response in byte
            byte[] decompressedData = gzCompress.Decompress(bytes); // DeCOmpress the GZip File
            string decodedData = System.Text.Encoding.UTF8.GetString(decompressedData); //convert your byte to string
            dynamic dynObj = JsonConvert.DeserializeObject(decodedData);

            // The forward slash still works on Windows, so the file lands at CASH\success.csv.gz,
            // overwriting any earlier one.
            File.WriteAllBytes(path + "/success.csv.gz", bytes);
            string message = "Response File Downloaded";
            MessageBox.Show(message);
        }

        /// <summary>
        /// Streams sourceFile through a GZipStream into destinationFile in 1024-byte chunks.
        /// File.Create overwrites an existing destination, and either path missing makes the open
        /// calls throw.
        /// </summary>
        public void CompressStringToFile(string sourceFile, string destinationFile)
        {
            // Write compressed data using a FileStream and GZipStream
            using (FileStream FS_in = File.OpenRead(sourceFile))
            using (FileStream FS_out = File.Create(destinationFile))
            using (GZipStream GZS_Out = new GZipStream(FS_out, CompressionMode.Compress))
            {
                byte[] buffer = new byte[1024];
                // Read returns 0 at end of file, which ends the loop. An empty source still yields
                // a valid gzip file with no content.
                int count = FS_in.Read(buffer, 0, buffer.Length);
                while (count > 0)
                {
                    GZS_Out.Write(buffer, 0, count);

                    count = FS_in.Read(buffer, 0, buffer.Length);
                }
                // Closing the gzip stream writes its trailer before FS_out is disposed. The
                // enclosing using statements then dispose the streams again, which has no further
                // effect.
                GZS_Out.Close();
            }
        }

        /// <summary>
        /// Submits the staged holdings. It takes the period from the staged WDATE values and
        /// replaces today's report rows with one row per record. It builds the JSON text, saves a
        /// .txt and a .gz copy in the Holding folder, logs in with getToken and posts the .gz. The
        /// reply's per-record statuses are then written back by recId.
        /// </summary>
        public void getdata()
        {
            string data = string.Empty;
            String s = "";
            String V = "";

            var holdingresponsebody = new HoldingResponseBody();

            var holdingData = new HoldingData();
            var holdingRecord = new HoldingRecord();

            IDbCommand cmd = null;

            cmd = GlobalFunctions.CreateCommand();
            // WDATE is stored as dd/mm/yyyy text, so it is converted to a date for MAX and MIN and
            // back to text. The header value 'Date' is excluded because TO_DATE cannot read it.
            cmd.CommandText = "select to_char(max(to_date(wdate,'dd/mm/yyyy')),'dd/mm/yyyy') maxdate,to_char(min(to_date(wdate,'dd/mm/yyyy')),'dd/mm/yyyy') mindate from  HOLDING_APIRECORD where wdate!='Date'";
            DataTable dt1 = GlobalFunctions.GetDataTable(cmd);
            DateTime lastSaturday;
            DateTime lastMonday;
            if (dt1.Rows.Count != 0)
            {
                // Convert.ToDateTime reads the dd/mm/yyyy text in the current culture's date
                // order. If no dated rows exist, both values come back as DBNull, whose empty text
                // makes this throw FormatException.
                lastSaturday = Convert.ToDateTime(dt1.Rows[0]["maxdate"].ToString().Trim());
                lastMonday = Convert.ToDateTime(dt1.Rows[0]["mindate"].ToString());
            }
            else
            {
                // The fallback period is seven weeks back. On a Wednesday (3), offsetS = 6 - 3 = 3
                // and offsetN = 1 - 3 = -2. AddDays(-46) then gives the Saturday seven weeks
                // before this week's, and AddDays(-51) gives that week's Monday.
                DayOfWeek fdow = DayOfWeek.Monday;
                int offsetN = fdow - DateTime.Now.DayOfWeek;
                DayOfWeek saturday = DayOfWeek.Saturday;
                int offsetS = saturday - DateTime.Now.DayOfWeek;
                lastSaturday = DateTime.Now.AddDays(-49 + offsetS);
                lastMonday = DateTime.Now.AddDays(-49 + offsetN);
            }

            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from HOLDING_APIRECORD ";
            DataTable dtrec = GlobalFunctions.GetDataTable(cmd);
            
            // With no staged rows nothing is cleared or inserted, and the request below is still
            // built from the empty record.
            if (dtrec.Rows.Count != 0)
            {
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                // Clearing today's report rows first lets a rerun on the same day replace its
                // rows. This matters because recId restarts at 1 and getUpdateData matches recId
                // within today only.
                cmd.CommandText = "delete from HOLDING_APIRECORD_REPORT where trunc(ENTRYDATE)=trunc(sysdate)";
                GlobalFunctions.ExecuteNonQuery(cmd);

                V = "";
                // X is the separator, empty before the first object and a comma after it, so the
                // list has no leading comma.
                string X = "";
                int i = 1;
                int m = 1;

                // The loader has already removed the header row, so Rows[0] is the first record.
                holdingRecord.memberPan = dtrec.Rows[0]["MPAN"].ToString();
                holdingRecord.lastWeekDay = lastSaturday.ToString("dd-MM-yyyy");
                holdingRecord.weekDay = lastMonday.ToString("dd-MM-yyyy");

                // Every row is a record. m numbers them from 1 and becomes recId, which the
                // service sends back and getUpdateData matches on.
                foreach (DataRow dr in dtrec.Rows)
                {
                    if (i >= 1)
                    {
                        V = dr["WDATE"].ToString();
                        holdingData.recId = m.ToString();
                        holdingData.dmat = dr["MDEMATACC"].ToString();
                        holdingData.accountType = dr["MTYPE"].ToString();
                        holdingData.ucc = dr["UCC"].ToString();
                        holdingData.clientName = dr["CNAME"].ToString();
                        holdingData.pan = dr["CPAN"].ToString();
                        holdingData.isin = dr["ISIN"].ToString();
                        holdingData.securityType = dr["SECURITY_COMM_TYPE"].ToString();
                        holdingData.nameOfCommodity = dr["NCOMMODITIES"].ToString();
                        holdingData.unitType = dr["UTYPE"].ToString();
                        holdingData.totalPldgQty = dr["PLEDGE_BALQTY"].ToString();
                        holdingData.freeBalQty = dr["FREE_BALQTY"].ToString();
                        holdingData.totalQty = dr["TOTAL"].ToString();
                        // One HoldingData object is reused. Each SerializeObject call captures its
                        // values at that moment, so every record is appended separately.
                        s = s + X + JsonConvert.SerializeObject(holdingData);
                        X = ",";
                        // Today's report rows were cleared above; each record sent goes back in
                        // under its recId, so the service's statuses can be written to it.
                        getInsertData(holdingData.recId, dr["MPAN"].ToString(), V, holdingData.dmat, holdingData.accountType, holdingData.ucc, holdingData.clientName, holdingData.pan, holdingData.isin, holdingData.securityType, holdingData.nameOfCommodity, holdingData.unitType, holdingData.totalPldgQty, holdingData.freeBalQty, holdingData.totalQty, null);
                        m++;
                    }
                    i++;

                }

                // Adds spaces across the whole joined text, values included. For example,
                // {"recId":"1","ucc":"A"} becomes { "recId": "1", "ucc": "A" }, and the result is
                // wrapped in brackets as the array.
                holdingRecord.holdingData = "[" + s.Replace(@":", @": ").Replace(@",", @", ").Replace("{", "{ ").Replace("}", " }") + "]";
            }

            // The envelope is built by hand so that holdingData goes in as raw array text rather
            // than as a quoted string.
            data = "{ \"memberPan\": \"" + holdingRecord.memberPan + "\", \"lastWeekDay\": \"" + holdingRecord.lastWeekDay + "\", \"weekDay\": \"" + holdingRecord.weekDay + "\",\"holdingData\": " + holdingRecord.holdingData + "}";
            // Removes every backslash from the text, including any that JSON escaping placed
            // inside values.
            data = data.Replace("\\", "");

            string path = "Holding";
            bool dir = Directory.Exists(path);
            if (!dir)
                Directory.CreateDirectory(path);
            // The name is memberPan, then _HS_, then the period's last Saturday as MMddyyyy, then
            // _01.txt. For example, P_HS_ followed by eight digits and _01.txt.
            string fileName = holdingRecord.memberPan + "_HS_" + lastSaturday.ToString("MMddyyyy") + "_01.txt";
            // The plain text copy stays beside the .gz, and both are overwritten on the next run
            // for the same Saturday.
            File.WriteAllText(path + "\\" + fileName, data);

            //Compress File

            byte[] dataToCompress = Encoding.UTF8.GetBytes(data);
            byte[] compressedData = gzCompress.Compress(dataToCompress);
            string compressedString = Encoding.UTF8.GetString(compressedData);

            string fileName1 = fileName + ".gz";
            File.WriteAllBytes(path + "\\" + fileName1, compressedData);
            // getToken shows its own message on failure and returns an empty string, which leads
            // to "Try Again" instead of a post.
            string token = getToken();

            if (token != "")
            {
                var client1 = new RestClient(ConfigurationManager.AppSettings["NseDevConnect"] + "/inspectionapi/tradingHoldingUpload/1.0");
                client1.Timeout = -1;
                var request1 = new RestRequest(Method.POST);
                request1.AddHeader("Content-Type", "multipart/form-data");
                request1.AddHeader("Authorization", "Bearer " + token ?? "");
                request1.AddFile("File", Path.Combine(path, fileName1));

                IRestResponse response = client1.Execute(request1);

                byte[] bytes2 = response.RawBytes; //save your https response in byte

                string file = response.Content;

                // The file is posted once, by Execute above; its raw body is gzip, which is why it
                // is decompressed before JSON parsing.
                byte[] bytes = response.RawBytes; //save your https response in byte
                byte[] decompressedData = gzCompress.Decompress(bytes); // DeCOmpress the GZip File
                string decodedData = System.Text.Encoding.UTF8.GetString(decompressedData); //convert your byte to string
                // Only this exact reply text is treated as a format error. Any other text is
                // parsed as JSON below.
                if (decodedData == "{\"Status\":\"error\",\"Code\":\"Invalid Json format\"}")
                {
                    MessageBox.Show("Please Check Holding File Format");
                }
                else
                {
                    dynamic dynObj = JsonConvert.DeserializeObject(decodedData);

                    // Flattens the reply's holdingData by removing all brackets and the line
                    // breaks of indented JSON text, then wraps the result in one pair of brackets.
                    // Any nested arrays therefore become one flat list of status objects.
                    var holdingJson = "[" + dynObj["holdingData"].ToString().Replace("[", "").Replace("]", "").Trim().Replace(": \r\n ", ":").Replace("\r\n    ,", ",") + "]";
                    var holdData = JsonConvert.DeserializeObject<List<HoldingResponseBody>>(holdingJson);

                    // hdrCode may arrive as an array such as ["601"]. Removing brackets, quotes
                    // and spaces leaves 601 for the lookup, and a code missing from ErrorCode
                    // throws here.
                    string code = dynObj["hdrCode"].ToString();
                    string errorp = code.Trim().Replace("[", "").Replace("]", "");
                    string errorCode = errorp.Replace("\"", "").Trim();
                    string errormsg = ErrorCode[errorCode];

                    // On any code but 601, which ErrorCode calls SUCCESS, the reported statuses
                    // are written and then every report row still without a status is deleted.
                    // That leaves only the records the service answered for.
                    if (errorCode != "601")
                    {
                        int index = 0;
                        while (index < holdData.Count)
                        {
                            getUpdateData(holdData[index].recId, holdData[index].status);
                            index++;
                        }
                        cmd = null;
                        cmd = GlobalFunctions.CreateCommand();
                        cmd.CommandText = "delete from HOLDING_APIRECORD_REPORT where STATUS is null";
                        GlobalFunctions.ExecuteNonQuery(cmd);
                        MessageBox.Show(errormsg);
                    }
                    else
                    {
                        // On 601 the statuses are written the same way, but rows without a status
                        // are kept.
                        int index = 0;
                        while (index < holdData.Count)
                        {
                            getUpdateData(holdData[index].recId, holdData[index].status);
                            index++;
                        }
                        string returnMsgCode = errorCode;
                        string status = ErrorCode[returnMsgCode];

                        MessageBox.Show(status);
                    }
                }
            }
            else
            {
                MessageBox.Show("Try Again");
            }
        }

        /// <summary>
        /// Adds one HOLDING_APIRECORD_REPORT row per record sent, binding every value as a
        /// parameter. WDATE is converted with TO_DATE using DD-MM-YYYY. ENTRYDATE takes the
        /// database's sysdate, which is the day that getdata's cleanup and getUpdateData match on.
        /// </summary>
        public void getInsertData(string RECID, string MPAN, string WDATE, string MDEMATACC, string MTYPE, string UCC, string CNAME, string CPAN, string ISIN, string SECURITY_COMM_TYPE, string NCOMMODITIES, string UTYPE, string PLEDGE_BALQTY, string FREE_BALQTY, string TOTAL, string STATUS)
        {

            IDbCommand cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "insert into HOLDING_APIRECORD_REPORT (RECID,MPAN, WDATE,MDEMATACC,MTYPE,UCC,CNAME,CPAN,ISIN,SECURITY_COMM_TYPE,NCOMMODITIES ,UTYPE,PLEDGE_BALQTY,FREE_BALQTY ,TOTAL,STATUS,ENTRYDATE) values (:PRECID,:PMPAN, TO_DATE(:PWDATE,'DD-MM-YYYY'),:PMDEMATACC,:PMTYPE,:PUCC,:PCNAME,:PCPAN,:PISIN,:PSECURITY_COMM_TYPE,:PNCOMMODITIES ,:PUTYPE,:PPLEDGE_BALQTY,:PFREE_BALQTY ,:PTOTAL,:PSTATUS,sysdate)";
            GlobalFunctions.AddParameter(cmd, "PRECID", RECID);
            GlobalFunctions.AddParameter(cmd, "PMPAN", MPAN);
            GlobalFunctions.AddParameter(cmd, "PWDATE", WDATE);
            GlobalFunctions.AddParameter(cmd, "PMDEMATACC", MDEMATACC);
            GlobalFunctions.AddParameter(cmd, "PMTYPE", MTYPE);
            GlobalFunctions.AddParameter(cmd, "PUCC", UCC);
            GlobalFunctions.AddParameter(cmd, "PCNAME", CNAME);
            GlobalFunctions.AddParameter(cmd, "PCPAN", CPAN);
            GlobalFunctions.AddParameter(cmd, "PISIN", ISIN);
            GlobalFunctions.AddParameter(cmd, "PSECURITY_COMM_TYPE", SECURITY_COMM_TYPE);
            GlobalFunctions.AddParameter(cmd, "PNCOMMODITIES", NCOMMODITIES);
            GlobalFunctions.AddParameter(cmd, "PUTYPE", UTYPE);
            GlobalFunctions.AddParameter(cmd, "PPLEDGE_BALQTY", PLEDGE_BALQTY);
            GlobalFunctions.AddParameter(cmd, "PFREE_BALQTY", FREE_BALQTY);
            GlobalFunctions.AddParameter(cmd, "PTOTAL", TOTAL);
            GlobalFunctions.AddParameter(cmd, "PSTATUS", STATUS);
            GlobalFunctions.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// A null status leaves the row untouched, so the later delete of rows with no STATUS
        /// removes it. As recId restarts at 1 on each run, only today's rows, which getdata has just
        /// inserted, are matched; earlier days' statuses stay.
        /// </summary>
        public void getUpdateData(string RECID, string STATUS)
        {
            if (STATUS != null)
            {
                IDbCommand cmd2 = null;
                cmd2 = GlobalFunctions.CreateCommand();
                cmd2.CommandText = "update HOLDING_APIRECORD_REPORT set STATUS=:PSTATUS where RECID=:PRECID and trunc(ENTRYDATE)=trunc(sysdate)";
                GlobalFunctions.AddParameter(cmd2, "PRECID", RECID);
                GlobalFunctions.AddParameter(cmd2, "PSTATUS", STATUS);
                GlobalFunctions.ExecuteNonQuery(cmd2);
            }

        }

        /// <summary>
        /// Logs in and returns the bearer token, or an empty string after showing a message.
        /// ApiUser.ini is read line by line and split on '|' as userid|memberId|password|secretKey.
        /// The last line with at least four fields wins. The password is encrypted with the
        /// Base64-decoded key, sent as Base64 in a JSON body, and the token is read from the gzip
        /// reply.
        /// </summary>
        private string getToken()
        {
            string Token = "";
            try
            {
                var Userid = string.Empty;
                var Password = string.Empty;
                var MemberId = string.Empty;
                var SecretKey = string.Empty;
                string Line = string.Empty;
                // Any exception in this block, such as a missing ApiUser.ini, an invalid Base64
                // key or an unreadable reply, is caught below and leads to an empty token.
                StreamReader reader = new StreamReader("ApiUser.ini");

                while (!reader.EndOfStream)
                {
                    Line = reader.ReadLine();
                    string[] fields = Line.Split('|');

                    if (fields.Length > 3)
                    {
                        Userid = fields[0];
                        Password = fields[2];
                        MemberId = fields[1];
                        SecretKey = fields[3];
                    }
                }

                byte[] data = System.Text.Encoding.UTF8.GetBytes(Password);
                byte[] key = Convert.FromBase64String(SecretKey);

                var enc = PaswordGenrator.Encrypt(data, key);
                var result = System.Convert.ToBase64String(enc);

                string originalString = @"{""memberCode"":""" + MemberId + @""",""loginId"":""" + Userid + @""",""password"":""" + result + @"""}";

                byte[] dataToCompress = Encoding.UTF8.GetBytes(originalString);
                byte[] compressedData = gzCompress.Compress(dataToCompress);
                string compressedString = Encoding.UTF8.GetString(compressedData);

                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // The login address comes from the NseApi app setting. The Get Token button uses
                // the separate NseClientProfiling setting instead.
                var client = new RestClient(ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/login");

                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddParameter("application/json", originalString, ParameterType.RequestBody);

                IRestResponse response = client.Execute(request);

                byte[] bytes = response.RawBytes; //save your https response in byte
                string file = response.Content;

                byte[] bytes2 = response.RawBytes;
                byte[] decompressedData = gzCompress.Decompress(bytes2); // DeCOmpress the GZip File
                var text = System.Text.Encoding.UTF8.GetString(decompressedData); //convert your byte to string
                // Removing brackets lets a reply wrapped as a one-object array parse as a flat
                // dictionary. A field holding an object or number that cannot be read as a string
                // throws, and the catch handles it.
                var str = text.Replace("[", "").Replace("]", "");
                var tokenResponse = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);

                // A reply without a token field throws KeyNotFoundException into the catch. An
                // empty token instead shows the message for the reply's code.
                Token = tokenResponse["token"];
                if (Token == "")
                {
                    string code = tokenResponse["code"];
                    string message1 = ErrorCode[code];
                    MessageBox.Show(message1);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return Token;
        }

        static string getString(byte[] b)
        {
            return (Encoding.UTF8.GetString(b));
        }

        /// <summary>
        /// ShowDialog's result is not checked, so Cancel writes the dialog's default empty FileName
        /// into the box.
        /// </summary>
        private void btnBrowes_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.ShowDialog();
            string sFile = openFile.FileName;
            txtFilePath.Text = sFile;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            string path = txtFilePath.Text;
            // The path is handed to Loader as typed. The counts are refreshed after it returns so
            // the label reflects the load.
            Loader.FileLoading(path);
            GetNoRecord();
        }

        private void btnAPIHolding_Click(object sender, EventArgs e)
        {
            getdata();
        }

        private void btnbrws_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.ShowDialog();
            string sFile = openFile.FileName;
            txtBankData.Text = sFile;
        }

        private void btnBankUpload_Click(object sender, EventArgs e)
        {
            string path = txtBankData.Text;
            // The success message is shown whenever FileBankLoading returns without throwing.
            Loader.FileBankLoading(path);
            MessageBox.Show("Bank Data Uploaded");
            GetNoRecord();
        }

        /// <summary>
        /// Submits the staged bank balances. The header row (IFSC = 'IFSC') supplies DAY6 for the
        /// file name. Each data row becomes an object with account number, IFSC, account type and
        /// DAY1. The payload is gzipped into the Bank folder and posted with the token in
        /// txtToken1. The per-account statuses in the reply go to the report table.
        /// </summary>
        private void btnAPIBank_Click(object sender, EventArgs e)
        {
            string sday6 = "";

            string data = string.Empty;
            string s = "";
            string V = "";

            IDbCommand cmd = null;

            var bankeod = new BankEod();
            var bankeodeD = new BankEodD();
            var bankdata = new BankData();

            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * from EODBALANCE_UPLOAD where IFSC='IFSC' ";

            DataTable dt1 = GlobalFunctions.GetDataTable(cmd);

            if (dt1.Rows.Count != 0)
            {
                int i = 0;
                bankeodeD.DayN1 = dt1.Rows[0]["DAY1"].ToString();
                sday6 = dt1.Rows[0]["DAY6"].ToString();

                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = "SELECT * from EODBALANCE_UPLOAD where IFSC!='IFSC' ";

                DataTable dt2 = GlobalFunctions.GetDataTable(cmd);
                foreach (DataRow dr2 in dt2.Rows)
                {
                    bankeod.Bank_Account_No = dr2["BANCKACNO"].ToString();
                    bankeod.IFSC = dr2["IFSC"].ToString();
                    bankeod.Bank_Account_Type = dr2["AC_TYPE"].ToString();
                    bankeod.Day1 = dr2["DAY1"].ToString();

                    // The first object is taken without a leading comma, and each later one is
                    // prefixed with a comma.
                    if (i == 0)
                    {
                        s = JsonConvert.SerializeObject(bankeod);
                    }
                    else
                    {
                        s = s + "," + JsonConvert.SerializeObject(bankeod);
                    }

                    i++;
                }
                V = s;
            }

            // Without a header row V stays empty, so an empty array "[]" is sent.
            bankdata.BankBalanceData = "[" + V + "]";

            // BankBalanceData is a string, so the serializer quotes and escapes it. These
            // replacements turn it back into raw JSON: for example, {"...":"[{\"k\":\"v\"}]"}
            // becomes {"...":[{"k":"v"}]}. Backslashes inside values are removed as well.
            data = JsonConvert.SerializeObject(bankdata).Replace("\\", "").Replace("\"{", "{").Replace("}\"", "}").Replace("\"[", "[").Replace("]\"", "]");

            string path = "Bank";

            var Userid = string.Empty;
            var Password = string.Empty;
            var MemberId = string.Empty;
            var SecretKey = string.Empty;
            string Line = string.Empty;
            // Only the member id, field 1, is read here. As in getToken, the last line with at
            // least four fields wins.
            StreamReader reader = new StreamReader("ApiUser.ini");

            while (!reader.EndOfStream)
            {
                Line = reader.ReadLine();
                string[] fields = Line.Split('|');

                if (fields.Length > 3)
                {
                    MemberId = fields[1];
                }
            }

            string pan = "";

            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            // Looks up the party's tax number by code or short name equal to the member id. It
            // prefixes the file name, and an unmatched id leaves it empty, so the name starts with
            // _BA_.
            cmd.CommandText = "select itaxno from SYSADM.partymst where par_code=:Pcode or SHORTNM=:Pcode ";
            GlobalFunctions.AddParameter(cmd, "Pcode", MemberId);

            DataTable dt3 = GlobalFunctions.GetDataTable(cmd);

            if (dt3.Rows.Count != 0)
            {
                pan = dt3.Rows[0]["itaxno"].ToString();
            }
            else
            {
                pan = "";
            }

            bool dir = Directory.Exists(path);
            if (!dir)
                Directory.CreateDirectory(path);

            // Hyphens are removed from the DAY6 text, so a dd-mm-yyyy value gives eight digits,
            // for example pan_BA_ followed by ddmmyyyy.txt.
            string sdate1 = sday6.Replace("-", "");
            string fileName = pan + "_BA_" + sdate1 + ".txt";
            File.WriteAllText(path + "\\" + fileName, data);

            byte[] dataToCompress = Encoding.UTF8.GetBytes(data);
            byte[] compressedData = gzCompress.Compress(dataToCompress);
            string compressedString = Encoding.UTF8.GetString(compressedData);
            string fileName1 = fileName + ".gz";

            File.WriteAllBytes(path + "\\" + fileName1, compressedData);

            // The token is taken as typed or as filled by Get Token. Nothing here checks that it
            // is present.
            var Token = txtToken1.Text;
            var client = new RestClient(ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/tradingEodBalanceUpload");
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "multipart/form-data");
            request.AddHeader("Authorization", "Bearer " + Token ?? "");

            request.AddFile("File", Path.Combine(path, fileName1));

            IRestResponse response = client.Execute(request);
            Console.WriteLine(response.Content);

            string file = response.Content;

            byte[] bytes2 = response.RawBytes; //save your https response in byte
            byte[] decompressedData = gzCompress.Decompress(bytes2); // DeCOmpress the GZip File
            string decodedData = System.Text.Encoding.UTF8.GetString(decompressedData); //convert your byte to string

            // The reply is parsed loosely. The try below tells a status array from an error object
            // by whether the JArray cast succeeds.
            dynamic dynObj = JsonConvert.DeserializeObject(decodedData);
            try
            {
                // A success reply is a JSON array of per-account statuses. Any other reply, such
                // as an object carrying a Code, makes the cast to JArray throw, and the catch
                // below reads Code from it instead. A failure while updating a status also lands
                // in that catch, after the earlier accounts were already updated, and its message
                // is shown.
                foreach (JToken responseE in (JArray)dynObj)
                {
                    string Bank = responseE["Bank Account No"].ToString();
                    string ifsc = responseE["IFSC"].ToString();
                    string actype = responseE["Bank Account Type"].ToString();
                    string errormsg = responseE["Status"].ToString();
                    getBankUpdateData(Bank, errormsg);
                }

                MessageBox.Show("Successfully Submited");
            }
            catch (Exception ex)
            {
                string code = dynObj is JArray ? ex.Message : dynObj["Code"].ToString();

                // These are exactly the keys SetErrorCode adds, so the lookup cannot miss. A code
                // added there must be added here too, or it will be shown raw like any other text.
                if (code == "601" || code == "602" || code == "603" || code == "604" || code == "605" || code == "606" || code == "608" || code == "701" || code == "702" || code == "703" || code == "704" || code == "705" || code == "706" || code == "803" || code == "804" || code == "805" || code == "806" || code == "807" || code == "808" || code == "809" || code == "810" || code == "901" || code == "902" || code == "903" || code == "904" || code == "905" || code == "906" || code == "907" || code == "908" || code == "909" || code == "910" || code == "911" || code == "912" || code == "913" || code == "914" || code == "916" || code == "917" || code == "918" || code == "919" || code == "920" || code == "921" || code == "922" || code == "923" || code == "924" || code == "925" || code == "926" || code == "927" || code == "928" || code == "929" || code == "930" || code == "931" || code == "932" || code == "933" || code == "510" || code == "511" || code == "512" || code == "513" || code == "514" || code == "515" || code == "516" || code == "517" || code == "518" || code == "519" || code == "200" || code == "400" || code == "401" || code == "404" || code == "409" || code == "412" || code == "413" || code == "500" || code == "501" || code == "503")
                {
                    string message = ErrorCode[code];
                    MessageBox.Show(message);
                }
                else
                {
                    MessageBox.Show(code);
                }


            }
        }

        /// <summary>
        /// Sets the status on the report rows of this account number copied with the upload just
        /// sent (their UPLOAD_DATE is the staging rows'); earlier uploads' statuses stay.
        /// </summary>
        public void getBankUpdateData(string BANK, string STATUS)
        {

            IDbCommand cmd2 = null;
            cmd2 = GlobalFunctions.CreateCommand();
            // The upload is identified by the newest UPLOAD_DATE in the staging table. Report rows
            // copied at that time match, and older uploads keep their statuses.
            cmd2.CommandText = "update EODBALANCE_UPLOAD_REPORT set STATUS=:PSTATUS where BANCKACNO=:PBANCKACNO and UPLOAD_DATE=(select max(UPLOAD_DATE) from EODBALANCE_UPLOAD)";
            GlobalFunctions.AddParameter(cmd2, "PBANCKACNO", BANK);
            GlobalFunctions.AddParameter(cmd2, "PSTATUS", STATUS);
            GlobalFunctions.ExecuteNonQuery(cmd2);

        }

        private void btnBrwsCash_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.ShowDialog();
            string sFile = openFile.FileName;
            txtCashEq.Text = sFile;
        }

        /// <summary>
        /// Prepares the cash submit. The CASH folder is created if needed and the chosen CSV is
        /// copied into it under its own name, because getCashdata gzips that copy. The original
        /// path is also loaded into the database.
        /// </summary>
        private void btnCashUpload_Click(object sender, EventArgs e)
        {
            string path = "CASH";
            bool dir = Directory.Exists(path);
            if (!dir)
                Directory.CreateDirectory(path);

            string CsvPath = txtCashEq.Text;

            System.IO.FileInfo fi = new System.IO.FileInfo(CsvPath);
            string CSVFile = fi.Name;
            // File.Copy without overwrite throws if the target exists, so any earlier copy of the
            // same name is deleted first. A missing file is ignored by File.Delete.
            File.Delete(Path.Combine(path, CSVFile));
            File.Copy(CsvPath, path + "\\" + CSVFile);
            // The load reads the chosen path, not the copy, so both hold the same content at this
            // point.
            Loader.FileCashLoading(CsvPath);

      
            MessageBox.Show("Cash and Cash Equivalent Data Uploaded");
            GetNoRecord();
        }

        /// <summary>
        /// Fills ErrorCode with the codes the replies can carry. Add throws ArgumentException on a
        /// repeated key, so it must run only once per form, as the constructor does. Any key added
        /// here must also go into the list in btnAPIBank_Click.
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


            // These codes match standard HTTP status codes and are mapped so that replies carrying
            // them can still be shown as text.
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

        private void btnReport_Click(object sender, EventArgs e)
        {
            // Both report windows open modally and block this form until they are closed.
            HoldingReport holdingReport = new HoldingReport();
            holdingReport.ShowDialog();

        }

        private void btnBankReport_Click(object sender, EventArgs e)
        {
            BankReport bankReport = new BankReport();
            bankReport.ShowDialog();
        }

        /// <summary>
        /// Creates any missing tables when the form loads.
        /// </summary>
        private void ApiData_Load(object sender, EventArgs e)
        {
            CreateTable();
        }

        /// <summary>
        /// Checks dba_tables for each of four tables by name and creates the missing ones in the
        /// SYSADM schema. Only table_name is matched, so a table of that name under any owner
        /// counts as present. Most columns are VARCHAR2, so dates and quantities are stored as text
        /// and converted in the queries that read them.
        /// </summary>
        public void CreateTable()
        {
            IDbCommand cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * FROM dba_tables where table_name='HOLDING_APIRECORD' ";
            DataTable dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count == 0)
            {
                string query = "CREATE TABLE SYSADM.HOLDING_APIRECORD  (MPAN  VARCHAR2(100 BYTE), WDATE  VARCHAR2(100 BYTE), MDEMATACC   VARCHAR2(100 BYTE), MTYPE               VARCHAR2(100 BYTE), UCC                 VARCHAR2(100 BYTE), CNAME               VARCHAR2(100 BYTE), CPAN                VARCHAR2(100 BYTE), ISIN                VARCHAR2(100 BYTE), SECURITY_COMM_TYPE  VARCHAR2(100 BYTE), NCOMMODITIES        VARCHAR2(100 BYTE), UTYPE               VARCHAR2(100 BYTE), PLEDGE_BALQTY       VARCHAR2(100 BYTE), FREE_BALQTY         VARCHAR2(100 BYTE), TOTAL               VARCHAR2(100 BYTE))";
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = query;
                GlobalFunctions.ExecuteNonQuery(cmd);
            }


            dt = null;
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * FROM dba_tables where table_name='EODBALANCE_UPLOAD' ";
            dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count == 0)
            {
                // DAY1 to DAY6 hold the file's day columns as text. UPLOAD_DATE is the only DATE
                // column, and getBankUpdateData uses it to pick the latest upload.
                string query = " CREATE TABLE SYSADM.EODBALANCE_UPLOAD  (BANCKACNO    VARCHAR2(50 BYTE), IFSC         VARCHAR2(20 BYTE), AC_TYPE      VARCHAR2(50 BYTE), DAY1         VARCHAR2(10 BYTE), DAY2         VARCHAR2(10 BYTE), DAY3         VARCHAR2(10 BYTE), DAY4         VARCHAR2(10 BYTE), DAY5         VARCHAR2(10 BYTE), DAY6         VARCHAR2(10 BYTE), UPLOAD_DATE  DATE)";
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = query;
                GlobalFunctions.ExecuteNonQuery(cmd);
            }


            dt = null;
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * FROM dba_tables where table_name='HOLDING_APIRECORD_REPORT' ";
            dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count == 0)
            {
                // The report copy adds RECID, the number sent to the service, along with STATUS
                // from its reply and ENTRYDATE for the per-day matching in getdata.
                string query1 = " CREATE TABLE SYSADM.HOLDING_APIRECORD_REPORT  (RECID               VARCHAR2(10 BYTE), MPAN                VARCHAR2(100 BYTE), WDATE               VARCHAR2(100 BYTE), MDEMATACC           VARCHAR2(100 BYTE), MTYPE               VARCHAR2(100 BYTE), UCC                 VARCHAR2(100 BYTE), CNAME               VARCHAR2(100 BYTE), CPAN                VARCHAR2(100 BYTE), ISIN                VARCHAR2(100 BYTE), SECURITY_COMM_TYPE  VARCHAR2(100 BYTE), NCOMMODITIES        VARCHAR2(100 BYTE), UTYPE               VARCHAR2(100 BYTE), PLEDGE_BALQTY       VARCHAR2(100 BYTE), FREE_BALQTY         VARCHAR2(100 BYTE), TOTAL               VARCHAR2(100 BYTE), STATUS              VARCHAR2(100 BYTE), ENTRYDATE           DATE)";
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = query1;
                GlobalFunctions.ExecuteNonQuery(cmd);
            }


            dt = null;
            cmd = null;
            cmd = GlobalFunctions.CreateCommand();
            cmd.CommandText = "SELECT * FROM dba_tables where table_name='EODBALANCE_UPLOAD_REPORT' ";
            dt = GlobalFunctions.GetDataTable(cmd);
            if (dt.Rows.Count == 0)
            {
                string query2 = " CREATE TABLE SYSADM.EODBALANCE_UPLOAD_REPORT  (BANCKACNO    VARCHAR2(50 BYTE), IFSC         VARCHAR2(20 BYTE), AC_TYPE      VARCHAR2(50 BYTE), DAY1         VARCHAR2(10 BYTE), DAY2         VARCHAR2(10 BYTE), DAY3         VARCHAR2(10 BYTE), DAY4         VARCHAR2(10 BYTE), DAY5         VARCHAR2(10 BYTE), DAY6         VARCHAR2(10 BYTE), STATUS       VARCHAR2(100 BYTE), UPLOAD_DATE  DATE)";
                cmd = null;
                cmd = GlobalFunctions.CreateCommand();
                cmd.CommandText = query2;
                GlobalFunctions.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Logs in the same way as getToken, but reads its address from the NseClientProfiling app
        /// setting and sends the login JSON gzip-compressed. The token is written into both token
        /// boxes. Failures inside the try are ignored and leave the boxes unchanged. Errors earlier
        /// on, such as a missing ApiUser.ini or an invalid Base64 key, are not caught here.
        /// </summary>
        private async void btnToken_Click(object sender, EventArgs e)
        {
            var Userid = string.Empty;
            var Password = string.Empty;
            var MemberId = string.Empty;
            var SecretKey = string.Empty;
            string Line = string.Empty;
            StreamReader reader = new StreamReader("ApiUser.ini");

            while (!reader.EndOfStream)
            {
                Line = reader.ReadLine();
                string[] fields = Line.Split('|');

                if (fields.Length > 3)
                {
                    Userid = fields[0];
                    Password = fields[2];
                    MemberId = fields[1];
                    SecretKey = fields[3];
                }
            }

            byte[] data = System.Text.Encoding.UTF8.GetBytes(Password);
            byte[] key = Convert.FromBase64String(SecretKey);

                var enc = PaswordGenrator.Encrypt(data, key);
                var result = System.Convert.ToBase64String(enc);

                string originalString = @"{""memberCode"":""" + MemberId + @""",""loginId"":""" + Userid + @""",""password"":""" + result + @"""}";
                
                byte[] dataToCompress = Encoding.UTF8.GetBytes(originalString);
                byte[] compressedData = gzCompress.Compress(dataToCompress);
                string compressedString = Encoding.UTF8.GetString(compressedData);

            try
            {

                // This allows TLS 1.0, 1.1 and 1.2 for the whole process, replacing the TLS
                // 1.2-only setting the other methods make.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var client = new RestClient(ConfigurationManager.AppSettings["NseClientProfiling"] + "/inspectionapi/login");
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Cookie", "YOUR_COOKIE");
                // The body is the compressed login JSON, while getToken posts the same JSON
                // uncompressed.
                request.AddParameter("application/gzip", compressedData, ParameterType.RequestBody);

                IRestResponse response = client.Execute(request);
                Console.WriteLine(response.Content);
                // The reply is gzip-compressed JSON, read as getToken reads it; its token goes to the
                // boxes the Cash and Bank submits send it from.
                var reply = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(gzCompress.Decompress(response.RawBytes)).Replace("[", "").Replace("]", ""));
                // The same token fills both boxes so that the cash and bank submits can each send
                // it. A reply without a token field throws and is ignored.
                txtToken.Text = reply["token"];
                txtToken1.Text = reply["token"];
            }
            catch(Exception)
            {

            }
        }
    }
}
