// Stand-in for the helpdesk ticket API, which can't be reached from here.
// Usage: dotnet run --project stubs/Helpdesk -- [url=http://127.0.0.1:5082] [apiKey=YOUR_API_KEY] [storeDir=helpdesk-tickets]
var app = Stubs.Helpdesk.HelpdeskService.Build(args.Length > 0 ? args[0] : "http://127.0.0.1:5082", args.Length > 1 ? args[1] : "YOUR_API_KEY", args.Length > 2 ? args[2] : "helpdesk-tickets");
app.Run();
