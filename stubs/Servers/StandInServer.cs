// Stand-in for the search engine's suggest endpoint (GET /complete/search) and the keywords
// server (GET /kwapp/random-list.txt, POST /kwapp/getting-started and /kwapp/review): answers from
// the phrase lists shipped beside it, and prints the mails it would send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Servers
{
    /// <summary>
    /// Answers each request on its own task: suggest returns at most ten lines of the embedded
    /// phrases.txt that start with q, ignoring case, as a JSON array of q and the matches, and only
    /// prints hl and gl; the two mail routes print the form fields to the console instead of
    /// mailing them, or answer 400 if any field is missing or empty; every other method or path
    /// gets 404.
    /// </summary>
    public static class StandInServer
    {
        private static readonly string[] Phrases = ReadLines("phrases.txt");
        private static readonly string RandomList = string.Join("\r\n", ReadLines("random-list.txt")) + "\r\n";

        private static readonly Dictionary<string, string[]> MailFields = new Dictionary<string, string[]>
        {
            { "/kwapp/getting-started", new[] { "email" } },
            { "/kwapp/review", new[] { "name", "email", "message" } },
        };

        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Answer(context));
                }
            });
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            int status = 200;
            string body = string.Empty;

            if (request.HttpMethod == "GET" && path == "/complete/search")
            {
                var q = request.QueryString["q"] ?? string.Empty;
                Console.WriteLine($"suggest q={q} hl={request.QueryString["hl"]} gl={request.QueryString["gl"]}");
                var found = Phrases.Where(p => p.StartsWith(q, StringComparison.OrdinalIgnoreCase)).Take(10);
                body = JsonConvert.SerializeObject(new object[] { q, found });
            }
            else if (request.HttpMethod == "GET" && path == "/kwapp/random-list.txt")
            {
                body = RandomList;
            }
            else if (request.HttpMethod == "POST" && MailFields.TryGetValue(path, out var names))
            {
                string form;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    form = reader.ReadToEnd();
                var fields = ParseForm(form);
                if (names.All(n => fields.TryGetValue(n, out var value) && value.Length > 0))
                    Console.WriteLine($"mail {path}: " + string.Join(", ", names.Select(n => $"{n}={fields[n]}")));
                else
                    status = 400;
            }
            else
            {
                status = 404;
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static Dictionary<string, string> ParseForm(string form)
        {
            return form.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(parts => WebUtility.UrlDecode(parts[0]), parts => parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty);
        }

        private static string[] ReadLines(string resource)
        {
            using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)))
                return reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }
    }
}
