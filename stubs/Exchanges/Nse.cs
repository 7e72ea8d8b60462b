// Part of the exchanges' stand-in: the NSE inspection service (login, holding, bank and cash
// uploads). Answers are gzip-compressed JSON without a Content-Encoding header, as the program
// gunzips them itself.
using System.Globalization;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Exchanges
{
    public static class Nse
    {
        private static readonly Dictionary<string, JsonNode> Tokens = new Dictionary<string, JsonNode>();

        public static void Register(Dictionary<string, Func<Request, Response>> routes)
        {
            routes["/inspectionapi/login"] = Login;
            routes["/inspectionapi/tradingHoldingUpload/1.0"] = HoldingUpload;
            routes["/inspectionapi/tradingEodBalanceUpload"] = BankUpload;
            routes["/inspectionapi/tradingEodBalanceUpload/1.0"] = BankUpload;
            routes["/inspectionapi/tradingCashAndCashEquivalentUpload/1.0"] = CashUpload;
        }

        /// <summary>
        /// {"memberCode","loginId","password"}, plain or gzip; the password is base64 of
        /// AES-256/ECB/PKCS7 under the member's key. A token, or an empty one with the code 701
        /// (705 for a body without those keys).
        /// </summary>
        private static Response Login(Request request)
        {
            JsonNode body;
            try { body = JsonNode.Parse(request.PlainBody); }
            catch (Exception) { body = null; }
            string memberCode = body?["memberCode"]?.GetValue<string>();
            string loginId = body?["loginId"]?.GetValue<string>();
            string password = body?["password"]?.GetValue<string>();
            if (memberCode == null || loginId == null || password == null) return Refuse("705");

            var member = Program.Settings["nse"].AsArray().FirstOrDefault(m => (string)m["memberCode"] == memberCode && (string)m["loginId"] == loginId);
            if (member == null || Decrypt(password, (string)member["key"]) != (string)member["password"]) return Refuse("701");

            string token = Program.NewToken();
            Tokens[token] = member;
            return Response.Json(new JsonObject { ["token"] = token, ["code"] = "601", ["errorCode"] = "601" }, gzip: true);
        }

        private static Response Refuse(string code) =>
            Response.Json(new JsonObject { ["token"] = "", ["code"] = code, ["errorCode"] = code }, gzip: true);

        private static string Decrypt(string base64, string key)
        {
            try
            {
                using var aes = Aes.Create();
                aes.Key = Convert.FromBase64String(key);
                byte[] cipher = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(aes.DecryptEcb(cipher, PaddingMode.PKCS7));
            }
            catch (Exception) { return null; }
        }

        /// <summary>The member of a "Bearer token" it issued, or null.</summary>
        public static JsonNode Member(Request request)
        {
            string authorization = request.Headers["Authorization"] ?? "";
            string token = authorization.StartsWith("Bearer ") ? authorization.Substring(7).Trim() : "";
            return Tokens.TryGetValue(token, out var member) ? member : null;
        }

        /// <summary>The first file of a multipart upload, gunzipped, or null.</summary>
        public static (string Name, byte[] Content) Upload(Request request)
        {
            var file = request.Files().FirstOrDefault(f => f.FileName != null);
            return file.Content == null ? (null, null) : (file.FileName, Program.Gunzip(file.Content));
        }

        private static readonly Regex Pan = new Regex("^[A-Z]{5}[0-9]{4}[A-Z]$");
        private static readonly Regex Isin = new Regex("^IN[A-Z0-9]{10}$");
        private static readonly Regex Quantity = new Regex(@"^\d+(\.\d{1,3})?$");

        private static bool IsDate(string text, out DateTime date) =>
            DateTime.TryParseExact(text ?? "", "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

        /// <summary>
        /// A .gz of {memberPan, lastWeekDay, weekDay, holdingData:[…]}: the header checked (803 for a
        /// token it did not issue, 806, 808 to 810), then each record (917 blanks, 905 PAN, 906 ISIN,
        /// 908/910/912 quantities, 914 total, 918 duplicate); hdrCode 601, 603 partial or 604.
        /// </summary>
        private static Response HoldingUpload(Request request)
        {
            if (Member(request) == null) return Header("803");
            var (name, content) = Upload(request);
            JsonNode data;
            try { data = JsonNode.Parse(content); }
            catch (Exception) { return Response.Json(new JsonObject { ["Status"] = "error", ["Code"] = "Invalid Json format" }, gzip: true); }

            if (!Pan.IsMatch((string)data["memberPan"] ?? "")) return Header("806");
            if (!IsDate((string)data["lastWeekDay"], out DateTime lastWeekDay)) return Header("810");
            if (lastWeekDay.DayOfWeek != DayOfWeek.Saturday) return Header("809");
            if (!IsDate((string)data["weekDay"], out _)) return Header("808");

            var statuses = new JsonArray();
            var seen = new HashSet<string>();
            int good = 0, total = 0;
            foreach (JsonNode record in data["holdingData"]?.AsArray() ?? new JsonArray())
            {
                total++;
                string Field(string key) => (string)record[key] ?? "";
                string status = "601";
                if (new[] { "dmat", "accountType", "ucc", "clientName", "pan", "isin", "totalPldgQty", "freeBalQty", "totalQty" }.Any(k => Field(k).Trim() == "")) status = "917";
                else if (!Pan.IsMatch(Field("pan"))) status = "905";
                else if (!Isin.IsMatch(Field("isin"))) status = "906";
                else if (!Quantity.IsMatch(Field("totalPldgQty"))) status = "908";
                else if (!Quantity.IsMatch(Field("freeBalQty"))) status = "910";
                else if (!Quantity.IsMatch(Field("totalQty"))) status = "912";
                else if (decimal.Parse(Field("totalQty"), CultureInfo.InvariantCulture) != decimal.Parse(Field("totalPldgQty"), CultureInfo.InvariantCulture) + decimal.Parse(Field("freeBalQty"), CultureInfo.InvariantCulture)) status = "914";
                else if (!seen.Add(Field("dmat") + "|" + Field("isin"))) status = "918";
                if (status == "601") good++;
                statuses.Add(new JsonObject { ["recId"] = Field("recId"), ["status"] = status });
            }
            string hdrCode = total > 0 && good == total ? "601" : good > 0 ? "603" : "604";
            if (good > 0) Program.Keep("nse-holding", name, content);
            return Response.Json(new JsonObject { ["hdrCode"] = hdrCode, ["holdingData"] = statuses }, gzip: true);
        }

        private static readonly Regex Ifsc = new Regex("^[A-Z]{4}0[A-Z0-9]{6}$");
        private static readonly Regex Amount = new Regex(@"^-?\d+(\.\d{1,2})?$");

        private static Response Code(string code) => Response.Json(new JsonObject { ["Code"] = code }, gzip: true);

        /// <summary>
        /// A .gz of {"BankBalanceData":[…]}, each account with its number, IFSC, type and its
        /// balances (keyed Day1 or by their days), or a zip of the CSV of those columns, header
        /// line first: an array of each account's status, or {"Code"} for a token it did not issue
        /// (803) or a file that is neither (922). It keeps the JSON, or the CSV's accepted lines.
        /// </summary>
        private static Response BankUpload(Request request)
        {
            if (Member(request) == null) return Code("803");
            var (name, content) = Unzip(Upload(request));
            JsonArray accounts;
            List<string> lines = null;
            try { accounts = JsonNode.Parse(content)["BankBalanceData"].AsArray(); }
            catch (Exception)
            {
                lines = Lines(content);
                string[] header = lines.FirstOrDefault()?.Split(',');
                if (lines.Count < 2 || header.Length < 4) return Code("922");
                accounts = new JsonArray(lines.Skip(1).Select(l => (JsonNode)new JsonObject(
                    l.Split(',').Take(header.Length).Select((v, i) => KeyValuePair.Create(header[i], (JsonNode)v)))).ToArray());
            }

            var answer = new JsonArray();
            var kept = lines?.Take(1).ToList();
            foreach (JsonObject account in accounts.OfType<JsonObject>())
            {
                string Field(params string[] keys) => keys.Select(k => (string)account[k]).FirstOrDefault(v => v != null) ?? "";
                string number = Field("Bank Account No", "Bank_Account_No");
                string ifsc = Field("IFSC");
                string type = Field("Bank Account Type", "Bank_Account_Type");
                var balances = account.Where(p => !new[] { "Bank Account No", "Bank_Account_No", "IFSC", "Bank Account Type", "Bank_Account_Type" }.Contains(p.Key))
                    .Select(p => (string)p.Value ?? "").ToList();
                string status = number.Trim() == "" ? "Invalid Bank Account No"
                    : !Ifsc.IsMatch(ifsc) ? "Invalid IFSC"
                    : balances.Count == 0 || !balances.All(Amount.IsMatch) ? "Invalid Balance"
                    : "Success";
                if (status == "Success") kept?.Add(lines[answer.Count + 1]);
                answer.Add(new JsonObject { ["Bank Account No"] = number, ["IFSC"] = ifsc, ["Bank Account Type"] = type, ["Status"] = status });
            }
            if (kept == null) Program.Keep("nse-bank", name, content);
            else if (kept.Count > 1) Program.Keep("nse-bank", name, Encoding.UTF8.GetBytes(string.Join("\n", kept) + "\n"));
            return Response.Json(answer, gzip: true);
        }

        /// <summary>A zip's first entry by its name, or the upload as it is.</summary>
        private static (string Name, byte[] Content) Unzip((string Name, byte[] Content) upload)
        {
            var (name, content) = upload;
            if (content == null || content.Length < 2 || content[0] != 'P' || content[1] != 'K') return upload;
            using var zip = new ZipArchive(new MemoryStream(content));
            var entry = zip.Entries.FirstOrDefault();
            var data = new MemoryStream();
            entry?.Open().CopyTo(data);
            return (entry?.Name ?? name, data.ToArray());
        }

        /// <summary>A CSV's non-blank lines.</summary>
        private static List<string> Lines(byte[] content) =>
            Encoding.UTF8.GetString(content ?? Array.Empty<byte>()).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToList();

        /// <summary>
        /// A .gz (or a zip) of the cash and cash equivalent CSV, header line first: each record's
        /// member PAN, date, client PAN and balances checked; {"Code"} 601, 603 partial or 604 with
        /// the rows in error, or 803 / 922 for the token or the file.
        /// </summary>
        private static Response CashUpload(Request request)
        {
            if (Member(request) == null) return Code("803");
            var (name, content) = Unzip(Upload(request));
            var lines = Lines(content);
            if (lines.Count < 2) return Code("922");

            var errors = new JsonArray();
            int good = 0;
            for (int i = 1; i < lines.Count; i++)
            {
                string[] f = lines[i].Split(',');
                string error = f.Length < 6 ? "NOT_VALID_RECORD_BLANKNULL_VALUES_NOT_ALLOWED"
                    : !Pan.IsMatch(f[0]) ? "MEMBER_PAN_NO_NOT_PROPER"
                    : !IsDate(f[1], out _) ? "DATE_FORMAT_NOT_PROPER"
                    : !Pan.IsMatch(f[3]) ? "CLIENT_PAN_NOT_PROPER"
                    : f.Skip(5).Take(6).Any(v => v != "" && !Amount.IsMatch(v)) ? "BALANCE_NOT_PROPER"
                    : null;
                if (error == null) good++;
                else errors.Add(new JsonObject { ["row"] = i, ["error"] = error });
            }
            if (good > 0) Program.Keep("nse-cash", name, content);
            string code = errors.Count == 0 ? "601" : good > 0 ? "603" : "604";
            return Response.Json(new JsonObject { ["Code"] = code, ["records"] = lines.Count - 1, ["errors"] = errors }, gzip: true);
        }

        private static Response Header(string code) =>
            Response.Json(new JsonObject { ["hdrCode"] = code, ["holdingData"] = new JsonArray() }, gzip: true);
    }
}
