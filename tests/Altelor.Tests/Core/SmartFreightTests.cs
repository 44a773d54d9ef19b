/*
 * Tests SmartFreightCore against a stub SmartFreight service started on loopback with organisation
 * ORG1 and secret "secret". Connote builds a consignment XML from fixed sample data and lets each
 * test vary quote mode, least-cost choice, receiver name and email. Message building, reply
 * parsing and booking are checked separately. Booking calls return true for an error reply and
 * false for success, and pass the consignment or tracking number back through an out parameter.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Altelor.Core.BusinessLogic;
using Altelor.Core.DataTransferObjects.General;
using Microsoft.AspNetCore.Builder;
using Stubs.SmartFreight;
using Xunit;

namespace Altelor.Tests.Core
{
    public sealed class SmartFreightTests : IDisposable
    {
        /// <summary>
        /// Holds two entries: a full CARTON line with 2 items and dimensions, and one that has only
        /// an item count. Only the first becomes a freight line, as the Single check below shows.
        /// </summary>
        const string Cartons = "[{\"IfsDescriptionDescription\":\"CARTON\",\"ConsignmentItems\":\"2\",\"ConsignmentWeight\":\"5\",\"ConsignmentLength\":\"40\",\"ConsignmentWidth\":\"30\",\"ConsignmentHeight\":\"20\"},{\"ConsignmentItems\":\"1\"}]";
        readonly WebApplication app;
        readonly string url;

        /// <summary>
        /// Loopback.Start returns the stub's base url and hands back the running app so that
        /// Dispose can stop it.
        /// </summary>
        public SmartFreightTests() => url = Loopback.Start(u => SmartFreightService.Build(u, "ORG1", "secret"), out app);

        public void Dispose() => app.StopAsync().GetAwaiter().GetResult();

        /// <summary>
        /// The first argument, 70 characters of 's', is the text that the spins check below splits
        /// into pieces.
        /// </summary>
        static string Connote(bool quoteOnly = false, bool leastCost = false, string name = "Oakdale Hardware", string email = "orders@oakdale.test") =>
            SmartFreightCore.BuildSmartFreightConsignmentCoreXml(new string('s', 70), Cartons, 1042, new DateTime(2024, 3, 5), "C100", name, "1 High Street", null,
                new Suburb { Name = "Oakdale", State = "VIC", PostCode = "3000" }, "Ann", "0399990000", new Person { Mobile = "0400000000" }, email, null,
                new Card(), new Site { IfsName = "Main Store", IfsLine1 = "9 Depot Rd", IfsPrinter = "LBL1" }, false, leastCost, new Carrier { IfsCarrierName = "Road Co", IfsService = "GEN", IfsAccountNumber = "A1" }, true, "No", quoteOnly);

        [Fact]
        public void Messages_BuildAndReadReplies()
        {
            var connote = XElement.Parse(Connote(email: new string('e', 95) + "@x.test")).Element("connote");
            // Dates are written day/month/year, so 5 March 2024 becomes 05/03/2024.
            Assert.Equal("05/03/2024", (string)connote.Element("condate"));
            // The email is 95 + 7 = 102 characters long and comes back cut to 100.
            Assert.Equal(100, ((string)connote.Element("recemail")).Length);
            Assert.Equal("Road Co", (string)connote.Element("carriername"));
            Assert.Single(connote.Elements("freightlinedetails"));
            // The 70 characters are split into 30-character pieces: 30 + 30 + 10.
            Assert.Equal(new[] { 30, 30, 10 }, Array.ConvertAll(new[] { "sp1", "sp2", "sp3" }, n => ((string)connote.Element("spins").Element(n)).Length));
            var quote = XElement.Parse(Connote(quoteOnly: true, leastCost: true));
            // In quote-only mode, connote is the root element instead of a child, no carrier name
            // is written, and the least-cost field reads "Yes".
            Assert.Equal(("connote", null, "Yes"), (quote.Name.LocalName, quote.Element("carriername"), (string)quote.Element("applyleastcost")));

            var json = SmartFreightCore.BuildSmartFreightDeliveryOptionCoreJson(new Site { IfsName = "Main Store" }, "1 High Street", null, new Suburb { Name = "Oakdale" }, Cartons, true);
            Assert.Contains("\"freightlinedetails\":[{\"amt\":\"2\",\"desc\":\"CARTON\"", json);
            Assert.Contains("\"add6\":\"AUSTRALIA\"", json);
            Assert.Contains("\"applyleastcost\":\"Y\"", json);
            // With the flag false the key is left out entirely, and a null site and a null suburb
            // are both accepted.
            Assert.DoesNotContain("applyleastcost", SmartFreightCore.BuildSmartFreightDeliveryOptionCoreJson(null, "1 High Street", null, null, Cartons, false));

            // A success reply returns false. The note uses the label tracking number (T1) and
            // falls back to conno (X1) when there is no label.
            Assert.False(SmartFreightCore.CheckErrorResponse("<Connote><conno>X1</conno><labels><labelno_tracking>T1</labelno_tracking></labels></Connote>", out _, out var note));
            Assert.Equal("T1", note);
            Assert.False(SmartFreightCore.CheckErrorResponse("<Connote><conno>X1</conno></Connote>", out _, out note));
            Assert.Equal("X1", note);
            // A HasErrors attribute marks a failure: the note is empty and the pretty text keeps
            // the raw reply.
            Assert.True(SmartFreightCore.CheckErrorResponse("<Connote HasErrors=\"true\"><conno>X1</conno></Connote>", out var pretty, out note));
            Assert.Equal(("", true), (note, pretty.Contains("HasErrors")));
            // A null reply also counts as an error.
            Assert.True(SmartFreightCore.CheckErrorResponse(null, out _, out _));
        }

        [Fact]
        public void Book_GivesEachConsignmentItsOwnNumber()
        {
            Assert.False(SmartFreightCore.POS_NewSmartFreightRequest(url, "ORG1", "secret", "S1042", Connote(), "NewRequest", out var error, out var first));
            Assert.False(SmartFreightCore.POS_NewSmartFreightRequest(url, "ORG1", "secret", "S1043", Connote(), "NewRequest", out _, out var second));
            Assert.Null(error);
            // The stub issues numbers made of SFT plus ten digits, and the next check shows that
            // two bookings get different numbers.
            Assert.Matches("^SFT\\d{10}$", first);
            Assert.NotEqual(first, second);

            var options = SmartFreightCore.NewSmartFreightRequest(url, "ORG1", "secret", "Q1", Connote(quoteOnly: true, leastCost: true), "NewDeliveryOptionsRequest", out error);
            // NewSmartFreightRequest returns the raw reply text, and the stub's options reply
            // holds two option elements.
            Assert.Equal(2, XElement.Parse(options).Element("deliveryoptions").Elements("option").Count());
        }

        [Fact]
        public void Book_ErrorRepliesAreReported()
        {
            // A wrong secret still gets a reply, so error stays null while the call reports
            // failure with an empty note.
            Assert.True(SmartFreightCore.POS_NewSmartFreightRequest(url, "ORG1", "wrong", "S1", Connote(), "NewRequest", out var error, out var note));
            Assert.Equal((null, ""), (error, note));
            var reply = SmartFreightCore.NewSmartFreightRequest(url, "ORG1", "secret", "S1", Connote(name: ""), "NewRequest", out _);
            // The stub rejects an empty receiver name with a reply that names the recname field.
            Assert.Contains("recname is required", reply);

            // A reference containing & and < still books without breaking the request.
            Assert.False(SmartFreightCore.POS_NewSmartFreightRequest(url, "ORG1", "secret", "R&D <1>", Connote(), "NewRequest", out error, out _));
            Assert.Null(error);
            // With nothing listening, NewSmartFreightRequest returns null and puts a non-empty
            // message in error.
            Assert.Null(SmartFreightCore.NewSmartFreightRequest("http://127.0.0.1:" + Loopback.FreePort() + "/", "ORG1", "secret", "S1", Connote(), "NewRequest", out error));
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
