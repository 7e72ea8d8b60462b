// Part of the exchanges' stand-in: the BSE BEFS service (login, holding, cash and bank balance file
// uploads). Answers are plain JSON objects of strings.
using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Exchanges
{
    public static class Bse
    {
        private const string Prefix = "/BEFS_Service/BEFS.svc/";
        private static readonly Dictionary<string, JsonNode> Tokens = new Dictionary<string, JsonNode>();
        /// <summary>Names already accepted, per service and member.</summary>
        private static readonly HashSet<string> Accepted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static int acknowledgements;

        /// <summary>
        /// The PBKDF2 salts of the program's two AES256Encrypt: BSEApi's ASCII text and MseiApi's
        /// 13 zero bytes (both screens log in to this one service with the same passcode).
        /// </summary>
        private static readonly byte[][] Salts = { Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"), new byte[13] };

        public static void Register(Dictionary<string, Func<Request, Response>> routes)
        {
            routes[Prefix + "login"] = Login;
            routes[Prefix + "HoldingFileUpload"] = r => Upload(r, "bse-holding");
            routes[Prefix + "CashBalanceFileUpload"] = r => Upload(r, "bse-cash");
            routes[Prefix + "BankBalanceFileUpload"] = r => Upload(r, "bse-bank");
        }

        /// <summary>
        /// {"memberCode","loginId","password"}; the password is base64 of AES (CBC, zero padding)
        /// over the UTF-16 text, key and IV taken in turn from PBKDF2 of the member's passcode. A
        /// token with 601, or an empty one with 701 (705 for a body without those keys).
        /// </summary>
        private static Response Login(Request request)
        {
            JsonNode body;
            try { body = JsonNode.Parse(request.Body); }
            catch (Exception) { body = null; }
            string memberCode = body?["memberCode"]?.GetValue<string>();
            string loginId = body?["loginId"]?.GetValue<string>();
            string password = body?["password"]?.GetValue<string>();
            if (memberCode == null || loginId == null || password == null) return Refuse("705");

            var member = Program.Settings["bse"].AsArray().FirstOrDefault(m => (string)m["memberCode"] == memberCode && (string)m["loginId"] == loginId);
            if (member == null || !Salts.Any(salt => Decrypt(password, (string)member["passcode"], salt) == (string)member["password"])) return Refuse("701");

            string token = Program.NewToken();
            Tokens[token] = member;
            return Response.Json(new JsonObject { ["token"] = token, ["errorCode"] = "601" });
        }

        private static Response Refuse(string code) => Response.Json(new JsonObject { ["token"] = "", ["errorCode"] = code });

        private static string Decrypt(string base64, string passcode, byte[] salt)
        {
            try
            {
                byte[] derived = Rfc2898DeriveBytes.Pbkdf2(passcode, salt, 1000, HashAlgorithmName.SHA1, 48);
                using var aes = Aes.Create();
                aes.Key = derived[..32];
                byte[] plain = aes.DecryptCbc(Convert.FromBase64String(base64), derived[32..], PaddingMode.Zeros);
                return Encoding.Unicode.GetString(plain).TrimEnd('\0');
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Headers TOKEN (one it issued, else 803), MEMBERCODE and LOGINID of that token's member
        /// (703), LASTWEEKDATE dd-MM-yyyy (810) and a Saturday (809); a multipart zip (519 when
        /// missing) holding a CSV with lines (922). 905 for a name it already accepted, else 906
        /// with a new acknowledgement id.
        /// </summary>
        private static Response Upload(Request request, string service)
        {
            if (!Tokens.TryGetValue(request.Headers["TOKEN"] ?? "", out var member)) return Answer("803", "Kindly check Auth token. Token is wrong or Token has expired");
            if (request.Headers["MEMBERCODE"] != (string)member["memberCode"] || request.Headers["LOGINID"] != (string)member["loginId"])
                return Answer("703", "INVALID_MEMBER_CODE_OR_LOGIN_ID");
            if (!DateTime.TryParseExact(request.Headers["LASTWEEKDATE"] ?? "", "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lastWeekDate))
                return Answer("810", "HOLDING_LASTWEEKDAY_DATE_FORMAT_NOT_PROPER");
            if (lastWeekDate.DayOfWeek != DayOfWeek.Saturday) return Answer("809", "LASTWEEK_DAY_IS_NOT_SATURDAY_OR_HOLDING_PERIOD_NOT_PROPER");

            var file = request.Files().FirstOrDefault(f => !string.IsNullOrEmpty(f.FileName));
            if (file.Content == null) return Answer("519", "FILE_MISSING");
            if (!HoldsCsv(file.Content)) return Answer("922", "Invalid File Format");
            if (!Accepted.Add(service + "|" + member["memberCode"] + "|" + file.FileName)) return Answer("905", "File already exists");

            Program.Keep(service, file.FileName, file.Content);
            string acknowledgeId = DateTime.Now.ToString("yyyyMMdd") + (++acknowledgements).ToString("D6");
            return Response.Json(new JsonObject { ["errorCode"] = "906", ["message"] = "Success", ["acknowledgeId"] = acknowledgeId });
        }

        private static Response Answer(string code, string message) =>
            Response.Json(new JsonObject { ["errorCode"] = code, ["message"] = message, ["acknowledgeId"] = "" });

        /// <summary>Whether the data is a zip with a .csv entry that has a non-blank line.</summary>
        private static bool HoldsCsv(byte[] data)
        {
            try
            {
                using var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
                return zip.Entries.Any(e => e.Name.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)
                    && new StreamReader(e.Open()).ReadToEnd().Split('\n').Any(l => l.Trim() != ""));
            }
            catch (InvalidDataException) { return false; }
        }
    }
}
