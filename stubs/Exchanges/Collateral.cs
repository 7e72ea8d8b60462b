// Part of the exchanges' stand-in: the clearing corporation's collateral service (a
// client-credentials token, then the allocation of collateral with that token). Plain JSON
// answers. Its clients are the "collateral" entries of Exchanges.json.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace Exchanges
{
    public static class Collateral
    {
        private const int Lifetime = 3600;
        private static readonly Dictionary<string, (JsonNode Client, DateTime Expiry)> Tokens = new Dictionary<string, (JsonNode, DateTime)>();
        private static readonly HashSet<string> Nonces = new HashSet<string>();

        public static void Register(Dictionary<string, Func<Request, Response>> routes)
        {
            routes["/coll-token"] = Token;
            routes["/coll-allocation"] = Allocation;
        }

        /// <summary>
        /// Form body grant_type=client_credentials with "Basic base64(clientId:clientSecret)":
        /// {access_token, token_type, expires_in, scope}; 401 invalid_client, 400 unsupported_grant_type,
        /// 401 invalid_nonce for a nonce header it has seen before (a replayed request).
        /// </summary>
        private static Response Token(Request request)
        {
            string authorization = request.Headers["Authorization"] ?? "";
            string credentials = null;
            try { credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.StartsWith("Basic ") ? authorization.Substring(6).Trim() : "")); }
            catch (FormatException) { }
            // The client is matched on the raw decoded "id:secret" text, and neither part is
            // form-decoded first. OAuth 2.0's Basic scheme for client credentials form-encodes
            // both parts. So this stub refuses an id or secret that contains characters a client
            // percent-encodes, where a standard server would accept it.
            var client = Program.Settings["collateral"].AsArray().FirstOrDefault(c => (string)c["clientId"] + ":" + (string)c["clientSecret"] == credentials);
            if (client == null) return Error("invalid_client", 401);
            string nonce = request.Headers["nonce"];
            if (nonce != null && !Nonces.Add(nonce)) return Error("invalid_nonce", 401);

            var form = Encoding.UTF8.GetString(request.Body).Split('&').Select(p => p.Split('=', 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            if (request.Method != "POST" || !form.TryGetValue("grant_type", out string grant) || grant != "client_credentials")
                return Error("unsupported_grant_type", 400);

            string token = Program.NewToken();
            Tokens[token] = (client, DateTime.Now.AddSeconds(Lifetime));
            return Response.Json(new JsonObject
            {
                ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = Lifetime, ["scope"] = (string)client["scope"],
            });
        }

        private static Response Error(string error, int status) => Response.Json(new JsonObject { ["error"] = error }, status: status);

        /// <summary>
        /// {version, data:{msgId, requestType, allocationRequest:[…]}} with a Bearer token it issued
        /// (401 invalid_token); 400 for a body not in that form. Each allocation is answered
        /// ACCEPTED or REJECTED with the field at fault; the accepted ones are kept.
        /// </summary>
        private static Response Allocation(Request request)
        {
            string authorization = request.Headers["Authorization"] ?? "";
            string token = authorization.StartsWith("Bearer ") ? authorization.Substring(7).Trim() : "";
            if (!Tokens.TryGetValue(token, out var issued) || issued.Expiry < DateTime.Now) return Error("invalid_token", 401);

            JsonNode body;
            try { body = JsonNode.Parse(request.Body); }
            catch (Exception) { return Error("invalid_request: not JSON", 400); }
            var data = body?["data"] as JsonObject;
            string msgId = (string)data?["msgId"];
            if ((string)body["version"] == null || string.IsNullOrWhiteSpace(msgId) || string.IsNullOrWhiteSpace((string)data["requestType"])
                || data["allocationRequest"] is not JsonArray allocations || allocations.Count == 0)
                return Error("invalid_request: version, data.msgId, data.requestType and data.allocationRequest wanted", 400);

            var answers = new JsonArray();
            var accepted = new JsonArray();
            for (int i = 0; i < allocations.Count; i++)
            {
                string Field(string key) => (string)allocations[i]?[key] ?? "";
                string fault = new[] { "Segment", "CMCode", "TMCode", "CliCode", "AccountType", "Action" }.FirstOrDefault(k => Field(k).Trim() == "");
                if (fault == null && !DateTime.TryParseExact(Field("CurrentDate"), "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) fault = "CurrentDate";
                if (fault == null && !decimal.TryParse(Field("Amount"), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out _)) fault = "Amount";
                if (fault == null) accepted.Add(allocations[i].DeepClone());
                answers.Add(new JsonObject
                {
                    ["index"] = i + 1, ["CliCode"] = Field("CliCode"), ["Segment"] = Field("Segment"),
                    ["status"] = fault == null ? "ACCEPTED" : "REJECTED", ["reason"] = fault == null ? "" : "invalid " + fault,
                });
            }
            if (accepted.Count > 0) Program.Keep("collateral", msgId + "-" + DateTime.Now.ToString("HHmmssfff") + ".json", Encoding.UTF8.GetBytes(accepted.ToJsonString()));
            return Response.Json(new JsonObject
            {
                ["version"] = (string)body["version"],
                ["data"] = new JsonObject { ["msgId"] = msgId, ["accepted"] = accepted.Count, ["rejected"] = allocations.Count - accepted.Count, ["allocationResponse"] = answers },
            });
        }
    }
}
