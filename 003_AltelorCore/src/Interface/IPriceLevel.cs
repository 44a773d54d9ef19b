// ReSharper disable InconsistentNaming

namespace Altelor.Core.Interface
{
    public interface IPriceLevel
    {
        bool CompetitorPrice { get; }

        bool Default { get; }

        IPriceLevel DiscountForPriceLevel { get; }

        double DiscountPercent { get; }

        IPriceLevel NextPriceLevel { get; }

        int Oid { get; }

        /// <summary>
        /// Declares Equals on the interface itself, so calls made through an IPriceLevel reference
        /// bind to this member.
        /// </summary>
        new bool Equals(object obj);
    }
}
