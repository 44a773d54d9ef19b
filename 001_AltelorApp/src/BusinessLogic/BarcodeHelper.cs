/*
 * String extensions that detect and strip a prefix at the start of a scanned barcode. The prefix
 * only counts when one of a fixed set of separator strings follows it straight away, and matching
 * ignores case.
 */
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using System;

namespace Altelor.App.BusinessLogic
{
    public static class BarcodeHelper
    {
        /// <summary>
        /// Tried in this order, and the first separator that matches is used.
        /// </summary>
        private static readonly string[] Separators = { "|", @"\", "%Q", "5Q" };

        public static bool StartsWithPrefix(this string barcode, string prefix)
        {
            if (barcode == null) return false;
            foreach (var separator in Separators)
            {
                if (barcode.StartsWith(prefix + separator, StringComparison.CurrentCultureIgnoreCase)) return true;
            }
            return false;
        }

        public static string RemovePrefix(this string barcode, string prefix)
        {
            string returnValue = barcode;
            if (!string.IsNullOrEmpty(barcode))
            {

                foreach (var separator in Separators)
                {
                    string key = prefix + separator;
                    if (barcode.StartsWith(key, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // For prefix "P", barcode "p|123" gives "123". With no matching separator
                        // the barcode is returned unchanged, and that includes null and empty.
                        return barcode.Substring(key.Length);
                    }
                }
            }

            return returnValue;
        }		
    }
}
