// Stand-in for the SmartFreight SOAP web service (http://www.smartfreight.com/online), written from
// SmartFreightCore's calls: it reads the SOAP envelope (id, passwd, reference and the connote XML in
// CDATA), books each <connote> under its own consignment number, or prices delivery options for a
// NewDeliveryOptionsRequest, and answers with the <Connote> reply escaped inside the SOAP result.
// Problems are reported as <Connote HasErrors="true"> with <errors>; an unreadable envelope gets a
// SOAP fault with HTTP 500.
using System.Globalization;
using System.Xml.Linq;

namespace Stubs.SmartFreight
{
    public static class SmartFreightService
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Onl = "http://www.smartfreight.com/online";
        static int lastNumber;

        public static WebApplication Build(string url, string orgId, string password)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            app.MapPost("/{**path}", async (HttpRequest request) =>
            {
                var body = await new StreamReader(request.Body).ReadToEndAsync();
                XElement call;
                try { call = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First(); }
                catch (Exception ex) { return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", ex.Message)), 500); }
                var requestType = call.Name.LocalName;
                var action = request.Headers["soapaction"].ToString();
                var errors = new List<string>();
                if (action != "http://www.smartfreight.com/online/SFOv1/" + requestType) errors.Add("SOAPAction does not match " + requestType);
                if ((string)call.Element(Onl + "id") != orgId || (string)call.Element(Onl + "passwd") != password) errors.Add("Invalid id or password");
                var connotes = new List<XElement>();
                try { connotes = XElement.Parse("<c>" + (string)call.Element(Onl + "consignmentxml") + "</c>").Elements("connote").ToList(); }
                catch (Exception ex) { errors.Add("Consignment XML: " + ex.Message); }
                if (connotes.Count == 0 && errors.Count == 0) errors.Add("No connote given");
                foreach (var c in connotes)
                {
                    if (string.IsNullOrEmpty((string)c.Element("recname"))) errors.Add("recname is required");
                    if (string.IsNullOrEmpty((string)c.Element("recaddr")?.Element("add1"))) errors.Add("recaddr/add1 is required");
                    if (!c.Elements("freightlinedetails").Any()) errors.Add("At least one freightlinedetails is required");
                }
                IEnumerable<XElement> reply;
                if (errors.Count > 0)
                    reply = new[] { new XElement("Connote", new XAttribute("HasErrors", "true"), new XElement("errors", errors.Select(e => new XElement("error", e)))) };
                else if (requestType == "NewDeliveryOptionsRequest")
                    reply = new[] { new XElement("Connote", new XElement("deliveryoptions", Options(connotes[0]))) };
                else
                    reply = connotes.Select(Book).ToList();
                // The result carries the reply as text, so it goes out escaped: one <Connote> per consignment.
                return Envelope(new XElement(Onl + requestType + "Response", new XElement(Onl + requestType + "Result", string.Concat(reply.Select(r => r.ToString(SaveOptions.DisableFormatting))))), 200);
            });
            return app;
        }

        static XElement Book(XElement connote)
        {
            var conno = "SFT" + Interlocked.Increment(ref lastNumber).ToString("D7");
            var i = 0;
            return new XElement("Connote", new XElement("conno", conno), new XElement("recname", (string)connote.Element("recname")),
                new XElement("labels", connote.Elements("freightlinedetails").Select(f => new XElement("labelno_tracking", conno + (++i).ToString("D3")))));
        }

        static IEnumerable<XElement> Options(XElement connote)
        {
            decimal Num(XElement e, string n) => decimal.TryParse((string)e.Element(n), NumberStyles.Number, CultureInfo.InvariantCulture, out var v) ? v : 0;
            var lines = connote.Elements("freightlinedetails").ToList();
            var weight = lines.Sum(l => Num(l, "wgt") * Math.Max(1, Num(l, "amt")));
            var cubic = lines.Sum(l => Num(l, "len") * Num(l, "wdt") * Num(l, "hgt") / 1000000m * Math.Max(1, Num(l, "amt")));
            var chargeable = Math.Max(weight, cubic * 250);
            var options = new[] { ("Road Express", "GENERAL", 12m, 0.85m), ("Air Freight", "OVERNIGHT", 25m, 2.40m) };
            return options.Select((o, n) => new XElement("option", new XElement("optionid", n + 1), new XElement("carriername", o.Item1), new XElement("service", o.Item2),
                new XElement("primarypricing", Math.Round(o.Item3 + o.Item4 * chargeable, 2)), new XElement("recommended", n == 0)));
        }

        static IResult Envelope(XElement content, int status) =>
            Results.Text(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content)).ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8", null, status);
    }
}
