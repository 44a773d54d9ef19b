/*
 * Runs the email reachability checks against dnsmasq on loopback port 5353. The class fixture
 * starts it once for the test class, or relies on one already listening there, and points
 * EmailFunctions.NameServers at it before any test runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Altelor.Core.Functions;
using Xunit;

namespace Altelor.Tests.Core
{
    /// <summary>Starts Debian's dnsmasq with stubs/dns/dnsmasq.conf on 127.0.0.1:5353, unless one already runs there.</summary>
    public sealed class DnsmasqFixture : IDisposable
    {
        /// <summary>
        /// Null when another dnsmasq already held the port, so Dispose stops only a process this
        /// fixture started.
        /// </summary>
        readonly Process dnsmasq;

        public DnsmasqFixture()
        {
            dnsmasq = Process.Start(new ProcessStartInfo("dnsmasq", "--keep-in-foreground --conf-file=" + Path.Combine(Loopback.RepoRoot, "stubs", "dns", "dnsmasq.conf")) { RedirectStandardError = true });
            // A dnsmasq that exits at once found the port taken, by the one .ci/run started.
            if (dnsmasq.WaitForExit(500))
                dnsmasq = null;
            EmailFunctions.NameServers = new[] { new IPEndPoint(IPAddress.Loopback, 5353) };
        }

        public void Dispose()
        {
            dnsmasq?.Kill();
            dnsmasq?.WaitForExit();
        }
    }

    public class EmailDnsTests : IClassFixture<DnsmasqFixture>
    {
        [Fact]
        public void Reachable_ByMxThenA()
        {
            // Which domains resolve comes from dnsmasq.conf; only the last domain is expected to
            // be unreachable.
            Assert.True(EmailFunctions.IsEmailAddressReachable("orders@withmx.test"));
            Assert.True(EmailFunctions.IsEmailAddressReachable("orders@aonly.test"));
            Assert.False(EmailFunctions.IsEmailAddressReachable("orders@none.test"));
        }

        [Fact]
        public void Unreachable_MalformedOrNotADnsName()
        {
            // A doubled @, an IP-literal host and null input are all expected to be unreachable.
            Assert.False(EmailFunctions.IsEmailAddressReachable("orders@@withmx.test"));
            Assert.False(EmailFunctions.IsEmailAddressReachable("orders@[127.0.0.1]"));
            Assert.False(EmailFunctions.IsEmailAddressReachable(null));
        }
    }
}
