/*
 * Tests SupportTicketHelper.Post against a stub helpdesk service that writes each accepted ticket
 * into a temporary store folder. The constructor points the helper's static ApiUrl and ApiKey at
 * the stub, so every test starts with a valid url and key even after Post_FailuresGiveNull changes
 * both. Dispose stops the stub and deletes the store. Ticket writes a text log and a binary file
 * into the store and attaches both, so a text file and a binary file each make the round trip and
 * can be compared.
 */
using System;
using System.IO;
using Altelor.Core.BusinessLogic;
using Altelor.Core.Models;
using Microsoft.AspNetCore.Builder;
using Stubs.Helpdesk;
using Xunit;

namespace Altelor.Tests.Core
{
    public sealed class SupportTicketTests : IDisposable
    {
        readonly WebApplication app;
        readonly string store = Directory.CreateTempSubdirectory("helpdesk").FullName;

        public SupportTicketTests()
        {
            // The key set here must match the one given to the stub.
            SupportTicketHelper.ApiUrl = Loopback.Start(u => HelpdeskService.Build(u, "key-123", store), out app) + "/api/v2/tickets";
            SupportTicketHelper.ApiKey = "key-123";
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            Directory.Delete(store, true);
        }

        SupportTicket Ticket(string subject = "Scanner stopped")
        {
            var ticket = new SupportTicket { FullName = "Ann Lee", Email = "ann@shop.test", Subject = subject, Message = "It beeps twice.", Priority = TicketPriority.High };
            File.WriteAllText(Path.Combine(store, "error.log"), "line 1\nline 2");
            File.WriteAllBytes(Path.Combine(store, "README"), new byte[] { 0, 1, 2, 255 });
            ticket.LogFilePaths.Add(Path.Combine(store, "error.log"));
            ticket.Attachments.Add(Path.Combine(store, "README"));
            return ticket;
        }

        [Fact]
        public void Post_CreatesTicketWithAttachments()
        {
            var id = SupportTicketHelper.Post(Ticket());
            // The stub numbers tickets from 1 within each instance, so the second Post below gives
            // "2".
            Assert.Equal("1", id);
            var json = File.ReadAllText(Path.Combine(store, id, "ticket.json"));
            Assert.Contains("\"subject\":\"Scanner stopped\"", json);
            // High priority is sent as "3".
            Assert.Contains("\"priority\":\"3\"", json);
            Assert.Contains("\"type\":\"Software Support\"", json);
            // The bytes 0 and 255 check that binary content arrives unchanged.
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(store, id, "README")));
            Assert.Equal("line 1\nline 2", File.ReadAllText(Path.Combine(store, id, "error.log")));
            Assert.Equal("2", SupportTicketHelper.Post(Ticket()));
        }

        [Fact]
        public void Post_FailuresGiveNull()
        {
            // An empty subject, a missing attachment, a wrong key and a wrong path each make Post
            // return null.
            Assert.Null(SupportTicketHelper.Post(Ticket(subject: "")));
            var missingFile = Ticket();
            missingFile.Attachments.Add(Path.Combine(store, "gone.png"));
            Assert.Null(SupportTicketHelper.Post(missingFile));
            SupportTicketHelper.ApiKey = "wrong";
            Assert.Null(SupportTicketHelper.Post(Ticket()));
            SupportTicketHelper.ApiUrl += "/missing";
            Assert.Null(SupportTicketHelper.Post(Ticket()));
            // Only accepted tickets get a folder in the store, so an empty list means none of the
            // failed posts was saved.
            Assert.Empty(Directory.GetDirectories(store));
        }
    }
}
