// Small replacement for the two web services LeaderBoardManager calls: a geo-IP lookup
// (GET /json/ answers the caller's country code from countries.txt) and the e-mail API
// (GET /EmailApi/api/UserInfo/Post?AcName=..&Email=..&CCode=.. keeps the record in a file and
// answers with it). It listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace WebServices
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string records;
        readonly (BigInteger from, BigInteger to, string code)[] countries;

        public Server(int port, string recordsFile)
        {
            records = recordsFile;
            countries = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "countries.txt"))
                .Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Select(p => (Number(IPAddress.Parse(p[0])), Number(IPAddress.Parse(p[1])), p[2])).ToArray();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
        }

        static BigInteger Number(IPAddress a) => new BigInteger(a.MapToIPv6().GetAddressBytes(), isUnsigned: true, isBigEndian: true);

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string body;
                int status = 200;
                string path = c.Request.Url.AbsolutePath;
                if (path == "/json/") body = Country(c.Request.RemoteEndPoint.Address);
                else if (path == "/EmailApi/api/UserInfo/Post") body = Post(c.Request.QueryString);
                else { status = 404; body = "{\"message\":\"not found\"}"; }
                byte[] data = Encoding.UTF8.GetBytes(body);
                c.Response.StatusCode = status;
                c.Response.ContentType = "application/json";
                c.Response.OutputStream.Write(data, 0, data.Length);
                c.Response.Close();
            }
        }

        string Country(IPAddress caller)
        {
            BigInteger n = Number(caller);
            var hit = countries.FirstOrDefault(r => n >= r.from && n <= r.to);
            return hit.code == null
                ? JsonSerializer.Serialize(new { status = "fail", message = "unknown range", query = caller.ToString() })
                : JsonSerializer.Serialize(new { status = "success", countryCode = hit.code, query = caller.ToString() });
        }

        string Post(System.Collections.Specialized.NameValueCollection q)
        {
            string record = JsonSerializer.Serialize(new { AcName = q["AcName"], Email = q["Email"], CCode = q["CCode"], Saved = DateTime.UtcNow.ToString("o") });
            lock (listener) File.AppendAllLines(records, new[] { record });
            return record;
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string file = args.Length > 1 ? args[1] : "emails.txt";
            using var server = new Server(port, file);
            Console.WriteLine($"Web services on http://127.0.0.1:{port}/ (records in {file}); Ctrl+C ends them.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
