// Stand-in for the app's content server (Myconstants.parseurl) and for the verse API that
// QuoteWebservice calls, which can't be had here. It answers, from the JSON and archive files in
// data/, the paths the app asks for, whatever host the request names: the app keeps its URLs and
// reaches this server as an HTTP proxy (http_proxy, or HttpClient.DefaultProxy in-process).
// Start: dotnet ContentServer.dll PORT (binds to 127.0.0.1).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ContentServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Create("http://127.0.0.1:" + args[0]).Run();
        }

        public static WebApplication Create(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);
            var data = Path.Combine(AppContext.BaseDirectory, "data");

            // Rows of a data file with stamp above the one asked for.
            JsonNode[] Rows(string file, HttpRequest request)
            {
                int.TryParse(request.Query["stamp"], out var stamp);
                return JsonNode.Parse(File.ReadAllText(Path.Combine(data, file))).AsArray()
                    .Where(row => (int)row["stamp"] > stamp).ToArray();
            }

            app.MapGet("/parse/tryoutpolri/brandq1.php", (HttpRequest request) => Results.Json(Rows("brands.json", request)));
            app.MapGet("/parse/tryoutpolri/gadgetq1.php", (HttpRequest request) => Results.Json(Rows("gadgets.json", request)));
            app.MapGet("/parse/tryoutpolri/storeq1.php", (HttpRequest request) =>
            {
                string brand = request.Query["brand"], gadget = request.Query["gadget"];
                var rows = Rows("stores.json", request);
                // order=1: the search of ListSearch, questions whose exam name contains the text.
                if (request.Query.ContainsKey("order"))
                    return Results.Json(rows.Where(row => ((string)row["gadget"]).Contains(gadget ?? "", StringComparison.OrdinalIgnoreCase))
                        .OrderBy(row => (int)row["pricenew"]).ToArray());
                return Results.Json(rows.Where(row => (string)row["brand"] == brand && (string)row["gadget"] == gadget).ToArray());
            });
            app.MapGet("/parse/tryoutpolri/{archive}", (string archive) =>
            {
                var file = Path.Combine(data, Path.GetFileName(archive));
                return archive.EndsWith(".tar.gz") && File.Exists(file) ? Results.File(file, "application/gzip") : Results.NotFound();
            });
            app.MapGet("/api/verse/", () =>
            {
                var verses = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "verses.json"))).AsArray();
                return Results.Json(verses[Random.Shared.Next(verses.Count)]);
            });
            return app;
        }
    }
}
