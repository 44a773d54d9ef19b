/*
 * E-mail address helpers built on System.Net.Mail and a DnsClient lookup. IsEmailAddressWellFormed
 * is the base check: ParseAddress applies it to each extracted address, and
 * IsEmailAddressReachable adds a host check through ValidateMailHost, which queries NameServers
 * and keeps answers in a static per-host cache for the life of the process. ParseAddresses splits
 * a list and hands each piece to ParseAddress.
 */
using DnsClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Altelor.Core.Functions
{
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T data)
        {
            this.Data = data;
        }

        public T Data { get; set; }
    }

    public static class EmailFunctions
    {
        /// <summary>
        /// Maps a host name to the result of its DNS check; only lookups that finish without
        /// DnsResponseException are stored, and entries are never removed.
        /// </summary>
        private static Dictionary<string, bool> dnsCacheResults = new Dictionary<string, bool>();

        /// <summary>
        /// The DNS resolvers ValidateMailHost asks, in order.
        /// </summary>
        public static IPEndPoint[] NameServers { get; set; } = { new IPEndPoint(IPAddress.Parse("1.1.1.1"), 53), new IPEndPoint(IPAddress.Parse("8.8.8.8"), 53), new IPEndPoint(IPAddress.Parse("208.67.222.222"), 53) };

        public static void AddUniqueIgnoreNull(this ICollection<MailAddress> collection, MailAddress item)
        {
            if (item != null)
            {
                // Duplicates are found by plain string equality on Address, so addresses differing
                // only in case both get added; display names are ignored and null entries in the
                // collection never match.
                var addresses = collection.Select(m => m?.Address);

                if (!addresses.Contains(item.Address))
                    collection.Add(item);
            }
        }

        public static bool IsEmailAddressBlocked(string emailAddress)
        {
            if (!string.IsNullOrEmpty(emailAddress))
            {
                var blockedStartsWith = new[]
                {
                    "abuse", "admin", "billing", "compliance", "devnull", "dns", "ftp", "hostmaster", "inoc", "ispfeedback", "ispsupport",
                    "list-request", "list", "maildaemon", "noc", "no-reply", "noreply", "null", "phish", "phishing", "postmaster", "privacy",
                    "registrar", "root", "security", "spam", "support", "sysadmin", "tech", "undisclosed-recipients", "unsubscribe",
                    "usenet", "uucp", "webmaster", "www"
                };

                var splitEmailAddress = emailAddress.Split('@');

                if (splitEmailAddress.Length > 1 && blockedStartsWith.Contains(splitEmailAddress[0].ToLowerInvariant()))
                    return true;
            }

            return false;
        }

        public static bool IsEmailAddressWellFormed(string emailAddress)
        {
            if (string.IsNullOrEmpty(emailAddress))
                return false;

            // UTF-8 uses one byte per character only for ASCII, so any non-ASCII character makes
            // the counts differ and the address is rejected.
            if (Encoding.UTF8.GetByteCount(emailAddress) != emailAddress.Length)
                return false;

            try
            {
                var address = new MailAddress(emailAddress);
                return address.Address == emailAddress;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsEmailAddressReachable(string emailAddress)
        {
            if (!IsEmailAddressWellFormed(emailAddress))
                return false;

            var address = new MailAddress(emailAddress);

            return Uri.CheckHostName(address.Host) == UriHostNameType.Dns && ValidateMailHost(address.Host);
        }

        public static MailAddress ParseAddress(string addressString)
        {
            MailAddress result = null;

            if (!string.IsNullOrEmpty(addressString))

            {
                var email = string.Empty;
                var name = string.Empty;

                // Remove "SMTP:" Prefix
                if (addressString.StartsWith("SMTP:"))
                    addressString = addressString.Substring(5);

                // Remove Trailing "," & ";"
                addressString = addressString.TrimEnd(',', ';');

                // We have both Display Name and Email Address
                if (addressString.Contains(" <"))
                {
                    // Loop through each block, pull out email address
                    foreach (var block in addressString.Split(' '))
                        if (block.IndexOf('<') == 0)
                        {
                            email = block;
                            break;
                        }
                        else
                        {
                            name = name + block + " ";
                        }
                }
                else
                {
                    // Without " <", the first block holding '@' after its first character is the
                    // address; words before it form the name and anything after it is dropped.
                    foreach (var block in addressString.Split(' '))
                        if (block.IndexOf('@') > 0)
                        {
                            email = block;
                            break;
                        }
                        else
                        {
                            name = name + block + " ";
                        }
                }

                //// Some addresses will be in the format: <name@domain.com>
                if (!string.IsNullOrEmpty(email))
                {
                    email = email.Trim('<', '>', '(', ')', '[', ']', '"');

                    if (!IsEmailAddressWellFormed(email))
                        email = null;
                }

                name = name.Trim(' ', '"', '\'');

                // Finally make our address
                if (!string.IsNullOrEmpty(email))
                    try
                    {
                        result = new MailAddress(email, name.Length == 0 ? null : name);
                    }
                    catch
                    {
                        throw new Exception($"Invalid e-mail address: '{addressString}'.");
                    }
            }
            return result;
        }

        public static MailAddressCollection ParseAddresses(string addressString)
        {
            var result = new MailAddressCollection();

            if (!string.IsNullOrEmpty(addressString))
                foreach (var block in addressString.Split(',', ';'))
                {
                    var mailAddress = ParseAddress(block);
                    if (mailAddress != null)
                        result.Add(mailAddress);
                }

            return result;
        }

        public static bool TryGetMailAddress(string displayName, string address, out MailAddress mailAddress)
        {
            mailAddress = null;

            if (string.IsNullOrEmpty(address) == false)
                try
                {
                    // Commas and semicolons, the characters ParseAddresses splits on, are removed
                    // from the display name; any constructor failure becomes a false result with
                    // mailAddress null.
                    displayName = displayName?.Replace(",", string.Empty).Replace(";", string.Empty);
                    mailAddress = new MailAddress(address, displayName);
                }
                catch
                {
                    mailAddress = null;
                }

            return mailAddress != null;
        }

        private static bool ValidateMailHost(string host)
        {
            // A cached result is returned without querying. MX answers count as reachable; with no
            // MX answers the host passes only if an A query returns at least one answer.
            if (dnsCacheResults.ContainsKey(host)) return dnsCacheResults[host];

            var lookup = new LookupClient(NameServers)
            {
                Timeout = TimeSpan.FromSeconds(3)
            };

            try
            {
                var result = true;

                var dnsResponse = lookup.Query(host, QueryType.MX, QueryClass.IN);

                if (dnsResponse?.Answers.Count == 0)
                    result = lookup.Query(host, QueryType.A, QueryClass.IN)?.Answers.Count > 0;
                else
                    result = true;

                dnsCacheResults.Add(host, result);

                return result;
            }
            catch (DnsResponseException)
            {
                // A DNS error counts as reachable and is not cached, so the next call for the same
                // host queries again.
                return true;
            }
        }
    }
}
