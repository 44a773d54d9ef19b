/*
 * Replacement for the Altelor ERP server, which can't be had here: serves the App's
 * "json/reply/{Request}" calls over HTTPS on 127.0.0.1 from an in-memory data set read from
 * seed.json (changes live for the life of the service). It makes a self-signed certificate for
 * localhost, demo-9.erp-host.example and 127.0.0.1 and writes it as PEM to {data}/certs, so
 * clients trust it through SSL_CERT_FILE or SSL_CERT_DIR.
 * Usage: dotnet run --project stubs/AltelorServer -- [--port 8206] [--data DIR]
 * (or ALTELOR_SERVER_PORT / ALTELOR_SERVER_DATA). Tests: using var s = Server.Start(0, dir);
 */
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace AltelorServer;

public static class Program
{
	public static void Main(string[] args)
	{
		string Arg(string name, string env) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? Environment.GetEnvironmentVariable(env);
		using var server = Server.Start(int.Parse(Arg("--port", "ALTELOR_SERVER_PORT") ?? "8206"), Arg("--data", "ALTELOR_SERVER_DATA"));
		Console.WriteLine($"Altelor server replacement listening on {server.Url}");
		Console.WriteLine($"Certificate (PEM): {server.CertificatePath}");
		server.App.WaitForShutdown();
	}
}

public sealed class Server : IDisposable
{
	public WebApplication App { get; private init; }
	public Store Store { get; private init; }
	public int Port { get; private init; }
	public string Url => $"https://localhost:{this.Port}/";
	public string DataDirectory { get; private init; }
	public string CertificatePath => Path.Combine(this.DataDirectory, "certs", "altelor-server.pem");

	/// <summary>Starts the server on 127.0.0.1:port (0 = any free port); dataDir defaults to {temp}/AltelorServer.</summary>
	public static Server Start(int port = 8206, string dataDir = null)
	{
		dataDir = Path.GetFullPath(dataDir ?? Path.Combine(Path.GetTempPath(), "AltelorServer"));
		X509Certificate2 certificate;
		lock (typeof(Server)) certificate = LoadOrCreateCertificate(dataDir);
		var store = new Store(dataDir);
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		builder.WebHost.ConfigureKestrel(k =>
		{
			k.Limits.MaxRequestBodySize = null;
			k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certificate));
		});
		var app = builder.Build();
		app.MapPost("/json/reply/{name}", store.ReplyAsync);
		app.MapPost("/api/json/reply/{name}", store.ReplyAsync);
		app.Start();
		var address = app.Urls.First();
		return new Server { App = app, Store = store, DataDirectory = dataDir, Port = new Uri(address).Port };
	}

	public void Dispose()
	{
		this.App.StopAsync().GetAwaiter().GetResult();
		((IDisposable)this.App).Dispose();
	}

	/// <summary>Reuses {data}/altelor-server.pfx when present, else makes and saves it; always rewrites the PEM.</summary>
	private static X509Certificate2 LoadOrCreateCertificate(string dataDir)
	{
		Directory.CreateDirectory(Path.Combine(dataDir, "certs"));
		var pfx = Path.Combine(dataDir, "altelor-server.pfx");
		if (!File.Exists(pfx))
		{
			using var rsa = RSA.Create(2048);
			var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
			var san = new SubjectAlternativeNameBuilder();
			san.AddDnsName("localhost");
			san.AddDnsName("demo-9.erp-host.example");
			san.AddIpAddress(IPAddress.Loopback);
			request.CertificateExtensions.Add(san.Build());
			request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, false));
			request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
			using var created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(10));
			File.WriteAllBytes(pfx, created.Export(X509ContentType.Pfx));
		}
		var certificate = X509CertificateLoader.LoadPkcs12FromFile(pfx, null);
		File.WriteAllText(Path.Combine(dataDir, "certs", "altelor-server.pem"), certificate.ExportCertificatePem() + "\n");
		return certificate;
	}
}
