/*
 * Checks helper functions one area per test: money and time arithmetic, gift voucher barcodes,
 * email parsing, encryption, text conversion, XML and JSON serialization, dotted-path reflection,
 * directory retention, collection extensions and derived DTO values. Each test calls the helpers
 * directly with fixed inputs and compares exact results, so the expected values record the
 * rounding, separators and edge handling the code keeps. The retention test works in its own
 * temporary directory. The DTO test reuses the Tax class defined beside the pricing tests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.External.MitaRen;
using Altelor.Core.DataTransferObjects.WebApp;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using Altelor.Core.Interface;
using Altelor.Core.List;
using Altelor.Core.Models;
using Altelor.Core.Reports;
using Xunit;

namespace Altelor.Tests.Core
{
    public class FunctionsTests
    {
        [Fact]
        public void Math_DiscountsMarginsRounding()
        {
            // The expected values follow plain percentage arithmetic: 5 × 3 at 10 percent is 1.5
            // off; 10 × 3 less 15 percent is 30 − 4.5 = 25.5; 25 over 100 is 25 percent; and 25
            // over 75 is rounded to one decimal as 33.3.
            Assert.Equal(1.5m, MathFunctions.CalculateDiscount(5, 3m, 10));
            Assert.Equal(25.5m, MathFunctions.SubtractDiscount(10, 3m, 15));
            Assert.Equal(25.0m, MathFunctions.CalculateGrossProfitPercent(25, 100));
            Assert.Equal(33.3m, MathFunctions.CalculateMarginPercent(25, 75));
            // Original price reverses a discount: 90 / (1 − 0.10) = 100, and 45 × 2 = 90 gives the
            // same 100.
            Assert.Equal(100m, MathFunctions.CalculateOriginalPrice(90, 10));
            Assert.Equal(100m, MathFunctions.CalculateOriginalPrice(45, 2m, 10));
            Assert.Equal(100m, MathFunctions.GetPriceBeforeDiscount(90, 1, 10));
            // Cash rounds to the nearest 0.05 with the midpoint going up, so 1.025 becomes 1.05.
            Assert.Equal(new[] { 1.00m, 1.05m, 1.05m }, new[] { 1.02m, 1.03m, 1.025m }.Select(MathFunctions.RoundCash));
            // CashEqual accepts a gap of 0.025 but not 0.03, so 1 and 1.025 compare equal even
            // though 1.025 rounds to 1.05 on its own.
            Assert.True(MathFunctions.CashEqual(1m, 1.025m));
            Assert.False(MathFunctions.CashEqual(1m, 1.03m));
            // Up takes 1.2 to 2, down takes 1.8 to 1, and nearest takes 1.5 up to 2. NoRounding
            // still returns two decimals, so 1.234 gives 1.23.
            Assert.Equal(new[] { 2m, 1m, 2m, 1.23m }, new[] { (1.2m, TimeRoundingMethod.NextWholeUnit), (1.8m, TimeRoundingMethod.PreviousWholeUnit), (1.5m, TimeRoundingMethod.NearestWholeUnit), (1.234m, TimeRoundingMethod.NoRounding) }.Select(t => MathFunctions.RoundTime(t.Item1, t.Item2)));
        }

        [Fact]
        public void Math_ZeroBasesAndClamps()
        {
            // A zero or near-zero base yields 0 instead of dividing or producing a huge
            // percentage.
            Assert.Equal(0m, MathFunctions.CalculateGrossProfitPercent(5, 0));
            Assert.Equal(0m, MathFunctions.CalculateMarginPercent(5, 0.00001m));
            // Results beyond the range are clamped to ±999999.9; here the input is 10000000 over
            // 1.
            Assert.Equal(999999.9m, MathFunctions.CalculateGrossProfitPercent(10000000, 1));
            Assert.Equal(-999999.9m, MathFunctions.BoundVariancePercentage(-10000000));
            // A 100 percent discount cannot be reversed, so the price comes back unchanged.
            Assert.Equal(90m, MathFunctions.CalculateOriginalPrice(90, 100));
        }

        [Fact]
        public void GiftVoucher_BarcodesRoundTrip()
        {
            // Every prefix mode from 1 to 4 must survive a concatenate-then-extract round trip.
            foreach (var mode in Enumerable.Range(1, 4))
                Assert.Equal("1234567", GiftVoucherPrefix.ExtractVoucherNumber(GiftVoucherPrefix.ConcatVoucherNumber("1234567", mode)));
            // The expected number is the 16 characters after the three-character prefix; the two
            // trailing characters are dropped.
            Assert.Equal("ABCDEFGHIJKLMNOP", GiftVoucherPrefix.ExtractVoucherNumber("t%qABCDEFGHIJKLMNOPXX"));
            // An unrecognised prefix gives null, as does mode 5 on the next line. A recognised
            // prefix with too short a number throws instead.
            Assert.Null(GiftVoucherPrefix.ExtractVoucherNumber("X|0000001234567"));
            Assert.Null(GiftVoucherPrefix.ConcatVoucherNumber("1", 5));
            // The all-prefixes list must equal the live list followed by the temp list, in that
            // order.
            Assert.Equal(GiftVoucherPrefix.PrefixAllWBKL(), GiftVoucherPrefix.PrefixLiveWBKL().Concat(GiftVoucherPrefix.PrefixTempWBKL()));
            Assert.Throws<ArgumentOutOfRangeException>(() => GiftVoucherPrefix.ExtractVoucherNumber("T|123"));
        }

        [Fact]
        public void Email_ParseAndValidate()
        {
            // A leading SMTP: tag and a trailing semicolon are stripped before parsing, and the
            // display name is kept.
            var a = EmailFunctions.ParseAddress("SMTP:John Smith <john@shop.test>;");
            Assert.Equal(("john@shop.test", "John Smith"), (a.Address, a.DisplayName));
            Assert.Null(EmailFunctions.ParseAddress("John <john@@shop>"));
            // Commas and semicolons both separate entries, and malformed entries are dropped. A
            // comma inside a display name that comes before an angle-bracketed address does not
            // split the entry, and a trailing separator adds nothing.
            Assert.Equal(new[] { "a@b.test", "c@d.test" }, EmailFunctions.ParseAddresses("a@b.test, Carl <c@d.test>; bad@@x").Select(m => m.Address));
            Assert.Equal(new[] { "a@b.test", "j@x.test" }, EmailFunctions.ParseAddresses("a@b.test; Smith, John <j@x.test>; ").Select(m => m.Address));
            Assert.True(EmailFunctions.IsEmailAddressWellFormed("a.b@c.test"));
            // Well-formed means a bare address; the display-name form and a non-ASCII local part
            // are both rejected.
            Assert.False(EmailFunctions.IsEmailAddressWellFormed("Ann <a@c.test>"));
            Assert.False(EmailFunctions.IsEmailAddressWellFormed("\u00e9@c.test"));
            // Blocking matches the whole local part case-insensitively, so a longer local part
            // that merely starts with the blocked word passes.
            Assert.True(EmailFunctions.IsEmailAddressBlocked("NoReply@shop.test"));
            Assert.False(EmailFunctions.IsEmailAddressBlocked("noreplyjohn@shop.test"));
            // The comma in the display name is removed, leaving the two words separated by one
            // space.
            Assert.True(EmailFunctions.TryGetMailAddress("Smith, John", "j@shop.test", out var m));
            Assert.Equal("Smith John", m.DisplayName);
            Assert.False(EmailFunctions.TryGetMailAddress("x", "not an address", out _));
            var list = new System.Collections.Generic.List<MailAddress>();
            // Uniqueness is by address, so a second entry that differs only in display name is
            // skipped, and null is skipped too.
            list.AddUniqueIgnoreNull(new MailAddress("a@b.test"));
            list.AddUniqueIgnoreNull(new MailAddress("X <a@b.test>"));
            list.AddUniqueIgnoreNull(null);
            Assert.Single(list);
        }

        [Fact]
        public void Security_EncryptDecryptRoundTrip()
        {
            var secret = SecurityFunctions.Encrypt("p@ssw0rd – ü");
            Assert.NotEqual("p@ssw0rd – ü", secret);
            // Encryption is deterministic: the same text encrypts to the same result each time.
            Assert.Equal(secret, SecurityFunctions.Encrypt("p@ssw0rd – ü"));
            Assert.Equal("p@ssw0rd – ü", SecurityFunctions.Decrypt(secret));
            // Bytes that Encrypt did not produce must make Decrypt throw rather than return text.
            Assert.ThrowsAny<Exception>(() => SecurityFunctions.Decrypt(Convert.ToBase64String(new byte[16])));
        }

        [Fact]
        public void Text_ConvertAndFormat()
        {
            // Head, title and script content disappear; &nbsp; becomes a space, br a line break
            // and a paragraph a blank line. Platform newlines are folded to \n before comparing.
            Assert.Equal("Hello World\nNext\n\nPara", "<html><head><title>t</title></head>Hello&nbsp;<b>World</b><br>Next<p>Para</p><script>x()</script>".ConvertHtmlToPlainText().Replace(Environment.NewLine, "\n"));
            // Escaped angle brackets come back as text and are not mistaken for a tag.
            Assert.Equal("a < b and c > d", "a &lt; b and c &gt; d".ConvertHtmlToPlainText());
            // Each list item becomes a pipe-prefixed entry separated by spaces. The reverse
            // conversion turns a leading pipe into an li inside a DIV with fixed font styling.
            Assert.Equal("| Red | Blue", "<ul><li>Red</li><li>Blue</li></ul>".ConvertHtmlToMitaRenDescription());
            Assert.Equal("<DIV style=\"FONT-SIZE: 10pt; FONT-FAMILY: Arial\"><li>Red</DIV>", "|Red".ConvertMitaRenDescriptionToHtml());
            // The font table group and the control words are removed, leaving only the text.
            Assert.Equal("Bold", @"{\fonttbl Arial;}\b Bold\b0}".ConvertRtfToPlainText());
            // Right pads short text on the left; Left keeps the leftmost characters when cutting.
            Assert.Equal("00042", "42".FixLength(5, '0', FixLengthDirection.Right));
            Assert.Equal("1234", "123456".FixLength(4, ' ', FixLengthDirection.Left));
            // Format C centres the value in the placeholder's width: 10 − 3 = 7 spaces, 3 before
            // and 4 after.
            Assert.Equal("[   abc    ]", "[##########]".ReplaceVariable("##########", "abc", "C"));
            // A run of capitals stays together as one word, and the short word For is lower-cased.
            Assert.Equal("Customer ID for Sale", "CustomerIDForSale".SplitUpperCase());
            Assert.Equal("ID Number", "IDNumber".SplitUpperCase());
            // The apostrophe is doubled, as OData string literals require, and each copy is then
            // percent-encoded as %27.
            Assert.Equal("O%27%27Neil", "O'Neil".EncodeODataParameter());
            // The comma is dropped and the ampersand escaped; double spaces are collapsed first,
            // so only those two changes are compared.
            Assert.Equal("a &amp; b", "a, & b".EscapeWebEdi().Replace("  ", " "));
            // A lone LF and a lone CR both become CRLF.
            Assert.Equal("a\r\nb\r\nc", "a\nb\rc".NormalizeNewLines());
            // The string overload trims repeated occurrences from both ends. Truncate takes a
            // start index and a length. Substring with a separator keeps the text before it.
            Assert.Equal("a", "--a--".Trim("-"));
            Assert.Equal("BCD", "ABCDEF".Truncate(1, 3));
            Assert.Equal("ABC", "ABC-123".Substring("-"));
            // The lower-case name parses, but a numeric string is refused, unlike Enum.TryParse,
            // which accepts numbers.
            Assert.True("manualprice".TryParseEnum<PriceType>(out var t, false));
            Assert.Equal(PriceType.ManualPrice, t);
            Assert.False("2".TryParseEnum<PriceType>(out _, false));
        }

        [Fact]
        public void Serialize_XmlAndJson()
        {
            var header = new MessageHeader { TransactionId = "T1", StoreCode = "S9", TransactionDate = new DateTime(2024, 5, 1) };
            var back = XmlSerializerHelper.Deserialize<MessageHeader>(XmlSerializerHelper.Serialize(header));
            Assert.Equal(("T1", "S9", header.TransactionDate), (back.TransactionId, back.StoreCode, back.TransactionDate));
            // Malformed XML returns false and leaves the out value null instead of throwing.
            Assert.False(XmlSerializerHelper.TryDeserialize<MessageHeader>("<nope", out var none));
            Assert.Null(none);
            // JSON is indented with a space after each colon. XML writes each property as an
            // element.
            Assert.Contains("\"TransactionId\": \"T1\"", header.ToJson());
            Assert.Contains("<TransactionId>T1</TransactionId>", header.ToXml());
            // Pretty printing puts each attribute on its own line, indented two spaces, and writes
            // an empty element as <b />. Input that is not XML comes back unchanged.
            Assert.Equal("<a\n  x=\"1\">\n  <b />\n</a>", "<a x=\"1\"><b/></a>".AsPrettyXml().Replace("\r\n", "\n"));
            Assert.Equal("not xml", "not xml".AsPrettyXml());
        }

        [Fact]
        public void Reflection_DottedPaths()
        {
            var ticket = new SupportTicket { Subject = "Printer" };
            // Dotted paths walk through properties; here the path reaches the length of the
            // subject text, 7 characters.
            Assert.Equal(typeof(int), ReflectionHelper.GetPropertyType(typeof(SupportTicket), "Subject.Length"));
            Assert.Equal(7, ReflectionHelper.GetPropertyValue(ticket, "Subject.Length"));
            // A null property part way along the path yields null rather than throwing, and an
            // unknown name yields a null type.
            Assert.Null(ReflectionHelper.GetPropertyValue(new SupportTicket(), "Subject.Length"));
            Assert.Null(ReflectionHelper.GetPropertyType(typeof(SupportTicket), "Nope.Length"));
            Assert.Contains(typeof(SupportTicket), ReflectionHelper.GetTypes());
        }

        [Fact]
        public void Directories_KeepNewestN()
        {
            // The trailing slash lets the test build subdirectory names by concatenation.
            var root = Directory.CreateTempSubdirectory("retention").FullName + "/";
            // Creates four run directories whose last-write times are one day apart, with run4 the
            // newest.
            for (var i = 1; i <= 4; i++)
                Directory.SetLastWriteTime(Directory.CreateDirectory(root + "run" + i).FullName, new DateTime(2024, 1, i));
            // With 2 kept, found lists the kept directories newest first and deleted lists the
            // rest newest first, each name followed by the separator.
            var (log, found, deleted) = FileDirectoryFunctions.DirectoryRetention(root, 2, "  ", "|");
            Assert.Equal("run4|run3|", found);
            Assert.Equal("run2|run1|", deleted);
            Assert.Equal(new[] { "run3", "run4" }, Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Contains("Directories to delete 2", log);
            // Keeping 5 when only 2 remain deletes nothing.
            Assert.Contains("Nothing to delete", FileDirectoryFunctions.DirectoryRetention(root, 5, "", "|").infoLog);
            Directory.Delete(root, true);
            // A missing root is reported in the log instead of throwing.
            Assert.Contains("Could not find", FileDirectoryFunctions.DirectoryRetention(root, 1, "", "|").infoLog);
        }

        [Fact]
        public void Collections_AndBindingHelpers()
        {
            Assert.True(3.IsAnyOf(1, 3));
            Assert.True(PriceType.Fifo.IsNoneOf(PriceType.ManualPrice, PriceType.ManualValue));
            Assert.Equal("b", new[] { "a", "b" }.SecondOrDefault());
            // OrdinalIgnoreCase finds a key that differs only in case; Ordinal does not.
            Assert.Equal("v", new Hashtable { { "Key", "v" } }.Get("KEY", StringComparison.OrdinalIgnoreCase));
            Assert.Null(new Hashtable { { "Key", "v" } }.Get("KEY", StringComparison.Ordinal));
            var bound = new BindingList<string>();
            var events = 0;
            bound.ListChanged += (s, e) => events++;
            // AddRange skips null and raises a single ListChanged for the whole batch, giving 2
            // items and 1 event.
            bound.AddRange(new[] { "x", null, "y" });
            Assert.Equal((2, 1), (bound.Count, events));
            // The item type comes from the list's element type, string here.
            Assert.Equal(typeof(string), ((IList)bound).GetItemType());
            Assert.Equal("x, y", bound.Join(", "));
            // Semicolon, comma and backslash each get a backslash escape, and both CRLF and LF
            // become a literal \n.
            Assert.Equal(@"a\;b\,c\\", @"a;b,c\".EscapeICalText());
            Assert.Equal(@"Line 1\nLine 2\nLine 3", "Line 1\r\nLine 2\nLine 3".EscapeICalText());
        }

        [Fact]
        public void Dto_DerivedValues()
        {
            Assert.Equal(new[] { 0.5m, 0.4m, 0.3m, 0.3m, 0.2m }, new[] { Operation.ContractUpdate, Operation.CatalogueUpdate, Operation.PriceUpdate, Operation.DealerOrder, Operation.CustomerOrder }.Select(MessageHeader.GetVersionNumber));
            // At 10 percent tax, a unit price of 55 gives 50 ex tax. The each quantity equals the
            // unit quantity, and PriceType defaults to System.
            ISellPriceLine sale = new SaleLine { UnitPrice = 55, UnitQuantity = 2, TaxCode = new Tax { Value = 10 } };
            Assert.Equal((50m, 55m, 2m, PriceType.System), (sale.UnitPriceExTax, sale.UnitPriceIncTax, sale.EachQuantity, sale.PriceType));
            // The purchase line reads its unit price the same way, 11 inc to 10 ex, and keeps a
            // negative quantity as it is.
            IBuyPriceLine purchase = new PurchaseLine { UnitPrice = 11, UnitQuantity = -3, TaxCode = new Tax { Value = 10 } };
            Assert.Equal((10m, -3m), (purchase.UnitPriceExTax, purchase.EachQuantity));
            var stop = new DeliveryLine { CustomerAddressStreet1 = "1 High St", CustomerAddressSuburb = "Oakdale", CustomerAddressState = "VIC", CustomerAddressPostCode = "3000" };
            // The street goes on the first line, then suburb, state and postcode on the next.
            Assert.Equal("1 High St" + Environment.NewLine + "Oakdale, VIC 3000", stop.CustomerAddressDisplayName);
            // Both setters drop the kind, so UTC and local times are both stored as Unspecified.
            var p = new SiteDateRangeReportParameter { StartDate = DateTime.UtcNow, EndDate = DateTime.Now };
            Assert.Equal((DateTimeKind.Unspecified, DateTimeKind.Unspecified), (p.StartDate.Kind, p.EndDate.Kind));
        }
    }
}
