/*
 * Where a price book run gets its data: None (0), SpreadSheet or WebService.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum PriceBookRunSource
    {
        [Description("None")] None,
        [Description("SpreadSheet")] SpreadSheet,
        [Description("WebService")] WebService
    }
}
