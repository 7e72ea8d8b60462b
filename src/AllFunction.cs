/*
 * Gets a login token: it reads credentials from the pipe-delimited ApiUser.ini, encrypts the
 * password with a base64 key, gzips a JSON login body and posts it to the configured NseApi login
 * endpoint. The gzip reply is decompressed and its "token" value is returned. Any failure returns
 * an empty string after showing a message box.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Ionic.Zlib;
using Newtonsoft.Json;

namespace Utility
{
    class AllFunction
    {
        public static string getToken()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            string access_token = "";

            string memberCode = string.Empty;
            string password = string.Empty;
            string loginId = string.Empty;
            string secretKey = string.Empty;
            string[] fields;
            string line = string.Empty;
            StreamReader iniReader = new StreamReader(@"ApiUser.ini");

            // Every line is read, but each line with at least four fields overwrites the values,
            // so the last such line wins; "A|B|C|D" gives loginId A, memberCode B, password C and
            // secretKey D.
            while (!iniReader.EndOfStream)
            {
                line = iniReader.ReadLine();
                fields = line.Split('|');
                if (fields.Length > 3)
                {
                    memberCode = fields[1];
                    password = fields[2];
                    loginId = fields[0];
                    secretKey = fields[3];
                }
            }
            iniReader.Close();

            try
            {
                byte[] passwordbytes = Encoding.UTF8.GetBytes(password);
                // A secretKey that is not valid base64 throws here and lands in the catch, so the
                // method returns "".
                byte[] buffers = Convert.FromBase64String(secretKey);
                // Only the key's length is printed, as asterisks.
                Console.WriteLine("Key : {0}", new string('*', buffers.Length));
                //Encrypt password
                byte[] cipher_text = PaswordGenrator.Encrypt(passwordbytes, buffers);
                //covert to base64
                string base64encryt = Convert.ToBase64String(cipher_text);
                string loginJson ="{\"memberCode\":\"" + memberCode + "\",\"loginId\":\"" + loginId + "\",\"password\":\"" + base64encryt + "\"}";
                byte[] ba = Encoding.UTF8.GetBytes(loginJson);
                byte[] compressData = gzCompress.Compress(ba);
                string strPassword = Encoding.UTF8.GetString(compressData);
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["NseApi"] + "/inspectionapi/login");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Accept = "*/*";
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate, br");
                httpWebRequest.Headers.Add("Content-Encoding", "Gzip");
                // ContentLength is the compressed byte count, which must match what is written
                // below.
                httpWebRequest.ContentLength = compressData.Length;
                using (var streamWriter = httpWebRequest.GetRequestStream())
                {
                    streamWriter.Write(compressData, 0, compressData.Length);
                    streamWriter.Close();
                }
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                Stream gzipStream = httpResponse.GetResponseStream();
                Stream stream = gzipStream;
                // The reply is always decompressed as gzip, whatever headers it carries.
                gzipStream = new GZipStream(gzipStream, CompressionMode.Decompress);
                StreamReader reader = new StreamReader(gzipStream, Encoding.Default);
                // Brackets are stripped so that a reply wrapped in an array, such as
                // [{"token":"x"}], parses as one flat string dictionary.
                string responseJson = reader.ReadToEnd().Replace("[", "").Replace("]", "");
                Dictionary<string, string> dicAll = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseJson);
                // A reply without a "token" key throws KeyNotFoundException into the catch; an
                // empty token shows the errorCode value instead.
                access_token = dicAll["token"];
                if (access_token == "")
                {
                    string errorCode = dicAll["errorCode"];
                    MessageBox.Show(errorCode);
                }
                httpResponse.Close();
                gzipStream.Close();
            }
            catch (Exception e)
            {
                // Network, parse and lookup failures all end here, leaving access_token as "".
                MessageBox.Show(e.ToString());
            }
            return access_token;
        }
        private static string getString(byte[] b)
        {
            return Encoding.UTF8.GetString(b);
        }
    }
}
