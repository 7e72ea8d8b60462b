// Stand-in for the exchanges' services the program calls (NSE inspection, BSE BEFS, the clearing
// corporation's collateral API), which can't be reached here: one HttpListener on 127.0.0.1 that
// checks what it receives and answers in the form the program reads.
// Usage: Exchanges <port> <settings.json> <folder for what it accepted>
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Exchanges
{
    /// <summary>A received request: its path, headers and body.</summary>
    public sealed class Request
    {
        public string Path;
        public string Method;
        public WebHeaderCollection Headers = new WebHeaderCollection();
        public string ContentType;
        public byte[] Body;

        /// <summary>The body, gunzipped where it is gzip.</summary>
        public byte[] PlainBody => Program.Gunzip(Body);

        /// <summary>The file parts of a multipart/form-data body: (name, file name, content).</summary>
        public List<(string Name, string FileName, byte[] Content)> Files()
        {
            var files = new List<(string, string, byte[])>();
            string boundary = ContentType?.Split(';').Select(p => p.Trim())
                .FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?.Substring(9).Trim('"');
            if (boundary == null) return files;
            byte[] mark = Encoding.ASCII.GetBytes("--" + boundary);
            int at = IndexOf(Body, mark, 0);
            while (at >= 0)
            {
                int start = at + mark.Length + 2;
                int next = IndexOf(Body, mark, start);
                if (next < 0 || start >= Body.Length) break;
                int headerEnd = IndexOf(Body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                string headers = Encoding.UTF8.GetString(Body, start, headerEnd - start);
                string disposition = headers.Split("\r\n").FirstOrDefault(h => h.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase)) ?? "";
                string name = Attribute(disposition, "name");
                string fileName = Attribute(disposition, "filename");
                int contentStart = headerEnd + 4;
                files.Add((name, fileName, Body[contentStart..(next - 2)]));
                at = next;
            }
            return files;
        }

        private static string Attribute(string disposition, string key)
        {
            foreach (string part in disposition.Split(';').Select(p => p.Trim()))
                if (part.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(key.Length + 1).Trim('"');
            return null;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = Math.Max(from, 0); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }
    }

    /// <summary>An answer: status, content type and body.</summary>
    public sealed class Response
    {
        public int Status = 200;
        public string ContentType = "application/json";
        public byte[] Body = Array.Empty<byte>();

        public static Response Json(JsonNode json, bool gzip = false, int status = 200)
        {
            byte[] text = Encoding.UTF8.GetBytes(json.ToJsonString());
            return new Response { Status = status, Body = gzip ? Program.Gzip(text) : text };
        }
    }

    public static class Program
    {
        public static JsonNode Settings;
        public static string Store;
        private static readonly Dictionary<string, Func<Request, Response>> Routes = new Dictionary<string, Func<Request, Response>>(StringComparer.OrdinalIgnoreCase);
        private static readonly object Lock = new object();

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            Settings = JsonNode.Parse(File.ReadAllText(args[1]));
            Store = args[2];
            Directory.CreateDirectory(Store);
            Nse.Register(Routes);
            Bse.Register(Routes);
            Collateral.Register(Routes);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("exchanges stand-in on 127.0.0.1:" + port);
            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() => Serve(context));
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            Response response;
            try
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                var request = new Request
                {
                    Path = context.Request.Url.AbsolutePath,
                    Method = context.Request.HttpMethod,
                    ContentType = context.Request.ContentType,
                    Body = body.ToArray(),
                };
                foreach (string key in context.Request.Headers.AllKeys) request.Headers[key] = context.Request.Headers[key];
                lock (Lock)
                {
                    response = Routes.TryGetValue(request.Path, out var handler)
                        ? handler(request)
                        : new Response { Status = 404, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes("Not Found") };
                }
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + request.Method + " " + request.Path + " -> " + response.Status);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                response = new Response { Status = 500, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes(ex.Message) };
            }
            context.Response.StatusCode = response.Status;
            context.Response.ContentType = response.ContentType;
            context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
            context.Response.Close();
        }

        /// <summary>Keeps what a service accepted: the file under Store/service/, a line in Store/accepted.log.</summary>
        public static void Keep(string service, string name, byte[] content)
        {
            string folder = Path.Combine(Store, service);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), content);
            File.AppendAllText(Path.Combine(Store, "accepted.log"), DateTime.Now.ToString("s") + " " + service + " " + name + Environment.NewLine);
        }

        public static byte[] Gzip(byte[] data)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionMode.Compress)) gzip.Write(data, 0, data.Length);
            return output.ToArray();
        }

        /// <summary>Gunzips gzip data; anything else is returned as it is.</summary>
        public static byte[] Gunzip(byte[] data)
        {
            if (data.Length < 2 || data[0] != 0x1f || data[1] != 0x8b) return data;
            var output = new MemoryStream();
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress)) gzip.CopyTo(output);
            return output.ToArray();
        }

        public static string NewToken() => Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
