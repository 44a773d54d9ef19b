/*
 * Recognises gift voucher barcodes by prefix and converts between barcode and voucher number. Live
 * prefixes start with G or JG and temporary ones with T or JT. Each list method builds a new list
 * on every call, and the all-prefix list is the live list followed by the temporary one.
 */
using System;
using System.Collections.Generic;

namespace Altelor.Core.List
{
    public static class GiftVoucherPrefix
    {
        public static List<string> PrefixAllWBKL()
        {
            return new List<string>() { "G|", "GI", "G%Q", "JG%Q", "T|", "T%Q", "JT%Q" };
        }

        public static List<string> PrefixLiveWBKL()
        {
            return new List<string>() { "G|", "GI", "G%Q", "JG%Q" };
        }

        public static List<string> PrefixTempWBKL()
        {
            return new List<string>() { "T|", "T%Q", "JT%Q" };
        }

        /// <summary>
        /// Compares the upper-cased barcode with each prefix and cuts out the number after it. Live
        /// codes skip the prefix plus six more characters and take 7; temporary codes take the 16
        /// characters right after the prefix. For example, G|0000001234567 gives 1234567. Null,
        /// empty or unmatched input returns null, and a barcode shorter than start plus length
        /// makes Substring throw.
        /// </summary>
        public static string ExtractVoucherNumber(String barCode)
        {
            String tenderId = null;

            if (!String.IsNullOrEmpty(barCode))
            {
                if (barCode.ToUpper().StartsWith("G|"))
                {
                    tenderId = barCode.Substring(8, 7);
                }

                if (barCode.ToUpper().StartsWith("GI"))
                {
                    tenderId = barCode.Substring(8, 7);
                }
                else if (barCode.ToUpper().StartsWith("G%Q"))
                {
                    tenderId = barCode.Substring(9, 7);
                }
                else if (barCode.ToUpper().StartsWith("JG%Q"))
                {
                    tenderId = barCode.Substring(10, 7);
                }
                else if (barCode.ToUpper().StartsWith("T|"))
                {
                    tenderId = barCode.Substring(2, 16);
                }
                else if (barCode.ToUpper().StartsWith("T%Q"))
                {
                    tenderId = barCode.Substring(3, 16);
                }
                else if (barCode.ToUpper().StartsWith("JT%Q"))
                {
                    tenderId = barCode.Substring(4, 16);
                }
            }

            return tenderId;
        }

        /// <summary>
        /// For mode 1 to 4, builds a live barcode from that mode's prefix, six zeros and the
        /// number, which extraction turns back into a 7-character number. Any other mode, or a null
        /// or empty number, returns null.
        /// </summary>
        public static String ConcatVoucherNumber(String voucherNumber, Int32 mode)
        {
            String barCode = null;

            if (!String.IsNullOrEmpty(voucherNumber))
            {
                switch (mode)
                {
                    case 1:
                        barCode = "G|000000" + voucherNumber;
                        break;
                    case 2:
                        barCode = "GI000000" + voucherNumber;
                        break;
                    case 3:
                        barCode = "G%Q000000" + voucherNumber;
                        break;
                    case 4:
                        barCode = "JG%Q000000" + voucherNumber;
                        break;
                    default:
                        break;
                }
            }

            return barCode;
        }
    }
}
