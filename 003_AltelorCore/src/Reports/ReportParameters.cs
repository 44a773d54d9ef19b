/*
 * Report parameter types in a hierarchy: ReportParameter at the root, SiteReportParameter adding
 * SiteID, and subclasses adding a date, a date range, three shift numbers or top-seller options.
 */
using System;

namespace Altelor.Core.Reports
{
    public class ReportParameter
    {
        public ReportParameter()
        {
        }
    }

    public class SiteDateRangeReportParameter : SiteReportParameter
    {
        private DateTime _endDate;
        private DateTime _startDate;

        public DateTime EndDate
        {
            get => this._endDate;
            // SpecifyKind keeps the clock value and only marks the Kind as Unspecified, so a UTC
            // 09:00 is stored as 09:00 with no time-zone conversion; TopSellersReportParameter's
            // dates are plain properties and keep whatever Kind they are given.
            set => this._endDate = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
        }

        public DateTime StartDate
        {
            get => this._startDate;
            set => this._startDate = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
        }
    }

    public class SiteDateReportParameter : SiteReportParameter
    {
        private DateTime _date;

        public DateTime Date
        {
            get => this._date;
            set => this._date = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
        }
    }

    public class SiteReportParameter : ReportParameter
    {
        public string SiteID { get; set; }
    }

    public class SiteShiftReportParameter : SiteReportParameter
    {
        public uint Shift1 { get; set; }

        public uint Shift2 { get; set; }

        public uint Shift3 { get; set; }
    }

    public class TopSellersReportParameter : SiteReportParameter
    {
        public DateTime EndDate { get; set; }

        public string SortBy { get; set; }

        public DateTime StartDate { get; set; }

        public string SupplierCardID { get; set; }

        public int TopProducts { get; set; }
    }
}
