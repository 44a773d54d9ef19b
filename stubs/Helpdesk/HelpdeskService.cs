// Stand-in for a Freshdesk-style helpdesk API, written from SupportTicketHelper's upload: POST
// /api/v2/tickets with Basic auth (the API key as user name, with or without ":password") and a
// multipart/form-data body of ticket fields and "attachments[]" files. Each ticket is stored under
// storeDir/<id>/ (ticket.json plus its files) and answered with 201 and {"id": ...}; a wrong key
// gets 401, missing fields 400, both with a JSON body.
using System.Text;
using System.Text.Json;

namespace Stubs.Helpdesk
{
    public static class HelpdeskService
    {
        public static WebApplication Build(string url, string apiKey, string storeDir)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var lastId = Directory.Exists(storeDir) ? Directory.GetDirectories(storeDir).Select(d => long.TryParse(Path.GetFileName(d), out var n) ? n : 0).DefaultIfEmpty().Max() : 0;
            app.MapPost("/api/v2/tickets", async (HttpRequest request) =>
            {
                var auth = request.Headers.Authorization.ToString();
                var user = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : null;
                if (user != apiKey)
                    return Results.Json(new { code = "invalid_credentials", message = "You have to be logged in to perform this action." }, statusCode: 401);
                if (!request.HasFormContentType)
                    return Results.Json(new { description = "Validation failed", errors = new[] { new { field = "", message = "multipart/form-data expected", code = "invalid_value" } } }, statusCode: 400);
                var form = await request.ReadFormAsync();
                var missing = new[] { "email", "subject", "description" }.Where(f => string.IsNullOrWhiteSpace(form[f])).ToList();
                if (missing.Count > 0)
                    return Results.Json(new { description = "Validation failed", errors = missing.Select(f => new { field = f, message = "It should not be blank", code = "missing_field" }) }, statusCode: 400);
                var id = Interlocked.Increment(ref lastId);
                var dir = Directory.CreateDirectory(Path.Combine(storeDir, id.ToString())).FullName;
                var attachments = new List<object>();
                foreach (var file in form.Files.Where(f => f.Name == "attachments[]"))
                {
                    var name = Path.GetFileName(file.FileName);
                    using (var target = File.Create(Path.Combine(dir, name)))
                        await file.CopyToAsync(target);
                    attachments.Add(new { name, content_type = file.ContentType, size = file.Length });
                }
                var ticket = form.Keys.ToDictionary(k => k, k => (object)form[k].ToString());
                ticket["id"] = id;
                ticket["attachments"] = attachments;
                ticket["created_at"] = DateTime.UtcNow;
                await File.WriteAllTextAsync(Path.Combine(dir, "ticket.json"), JsonSerializer.Serialize(ticket));
                return Results.Json(ticket, statusCode: 201);
            });
            return app;
        }
    }
}
