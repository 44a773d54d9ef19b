// Stand-in for the SmartFreight SOAP web service, which can't be reached from here.
// Usage: dotnet run --project stubs/SmartFreight -- [url=http://127.0.0.1:5081] [orgId=DEMO] [password=demo]
var app = Stubs.SmartFreight.SmartFreightService.Build(args.Length > 0 ? args[0] : "http://127.0.0.1:5081", args.Length > 1 ? args[1] : "DEMO", args.Length > 2 ? args[2] : "demo");
app.Run();
