/*
 * Decimal arithmetic for prices, discounts, margins, cash amounts and time. Discount helpers take
 * a percentage such as 15 for 15%, and their price-and-quantity overloads multiply first, then
 * delegate to the single-value overload. Percentage results are rounded with banker's rounding, by
 * default to one place, and clamped to plus or minus MaximumPercentage. Round and RoundCash round
 * half away from zero. In most nullable overloads a null counts as zero, but Round(decimal?)
 * returns null.
 */
using System;

namespace Altelor.Core.Functions
{
    public static class MathFunctions
    {
        /// <summary>
        /// Caps percentage results at 999999.9 in either direction, so a tiny divisor cannot
        /// produce an unbounded figure.
        /// </summary>
        private const decimal MaximumPercentage = 999999.9m;

        public static decimal CalculateDiscount(decimal? originalValue, decimal discountPercent)
        {
            // Example: 200 at 15 gives 200 * 15 / 100 = 30; a null value gives 0.
            return originalValue.GetValueOrDefault() * discountPercent / 100;
        }

        public static decimal CalculateDiscount(decimal unitPrice, decimal quantity, decimal discountPercent)
        {
            return CalculateDiscount(unitPrice * quantity, discountPercent);
        }

        public static decimal CalculateDiscount(decimal unitPrice, decimal? quantity, decimal discountPercent)
        {
            // Convert.ToDecimal turns a null quantity into 0, so the discount is 0.
            return CalculateDiscount(unitPrice * Convert.ToDecimal(quantity), discountPercent);
        }

        public static decimal CalculateGrossProfitPercent(decimal margin, decimal valueExTax)
        {
            if (valueExTax == 0)
                return 0;

            // Example: a margin of 25 on 200 gives 12.5; ToEven sends a midpoint such as 12.25 to
            // 12.2.
            var percentage = Math.Round(margin / valueExTax * 100, 1, MidpointRounding.ToEven);
            return percentage >= 0 ? Math.Min(percentage, MaximumPercentage) : Math.Max(percentage, -MaximumPercentage);
        }

        public static decimal CalculateGrossProfitPercent(decimal? margin, decimal? valueExTax)
        {
            if (Convert.ToDecimal(valueExTax) == 0)
                return 0;

            var percentage = Math.Round(Convert.ToDecimal(margin / valueExTax) * 100, 1, MidpointRounding.ToEven);
            return percentage >= 0 ? Math.Min(percentage, MaximumPercentage) : Math.Max(percentage, -MaximumPercentage);
        }

        public static decimal CalculateMarginPercent(decimal margin, decimal cost)
        {
            return CalculateMarginPercent(margin, cost, 1);
        }

        public static decimal CalculateMarginPercent(decimal margin, decimal cost, int decimals)
        {
            // Cost is rounded to four places first, so a cost of 0.00005 or less in size counts as
            // zero and returns 0 rather than a huge percentage. With the default one place, margin
            // 30 on cost 120 gives 25.0.
            if (Math.Round(cost, 4) == 0)
                return 0;

            var percentage = Math.Round(margin / cost * 100, decimals, MidpointRounding.ToEven);
            return percentage >= 0 ? Math.Min(percentage, MaximumPercentage) : Math.Max(percentage, -MaximumPercentage);
        }

        public static decimal CalculateMarginPercent(decimal? margin, decimal? cost)
        {
            if (Math.Round(Convert.ToDecimal(cost), 4) == 0)
                return 0;

            var percentage = Math.Round(Convert.ToDecimal(margin / cost) * 100, 1, MidpointRounding.ToEven);
            return percentage >= 0 ? Math.Min(percentage, MaximumPercentage) : Math.Max(percentage, -MaximumPercentage);
        }

        public static decimal BoundVariancePercentage(decimal originalValue)
        {
            if (originalValue > 0)
                return Math.Min(Math.Round(originalValue, 1, MidpointRounding.ToEven), MaximumPercentage);
            if (originalValue < 0)
                return Math.Max(Math.Round(originalValue, 1, MidpointRounding.ToEven), -MaximumPercentage);
            return originalValue;
        }

        public static decimal CalculateOriginalPrice(decimal discountedValue, decimal discountPercent)
        {
            // The divisor is 1 - discountPercent / 100, which is 0.85 for 15%, and it passes
            // through ToDenominator before the division.
            return discountedValue / (1 - discountPercent / 100).ToDenominator();
        }

        public static decimal CalculateOriginalPrice(decimal discountedUnitPrice, decimal quantity, decimal discountPercent)
        {
            return CalculateOriginalPrice(discountedUnitPrice * quantity, discountPercent);
        }

        public static decimal CalculateOriginalPrice(decimal discountedUnitPrice, decimal? quantity, decimal discountPercent)
        {
            return CalculateOriginalPrice(discountedUnitPrice * Convert.ToDecimal(quantity), discountPercent);
        }

        public static bool CashEqual(decimal value1, decimal value2)
        {
            // Differences up to and including 0.025 count as equal: 10.00 and 10.025 match, 10.00
            // and 10.03 do not.
            return Math.Abs(value1 - value2) <= 0.025m;
        }

        public static bool CashEqual(decimal? value1, decimal? value2)
        {
            return CashEqual(value1.GetValueOrDefault(), value2.GetValueOrDefault());
        }

        public static decimal Round(decimal value, int places)
        {
            // AwayFromZero sends 2.345 to 2.35, where Math.Round's default would give 2.34.
            return Math.Round(value, places, MidpointRounding.AwayFromZero);
        }

        public static decimal? Round(decimal? value, int places)
        {
            return value.HasValue ? Math.Round(value.GetValueOrDefault(), places, MidpointRounding.AwayFromZero) : (decimal?) null;
        }

        public static decimal RoundCash(decimal? value)
        {
            // Dividing by 5, rounding to two places and multiplying back gives the nearest 0.05:
            // 12.37 becomes 2.474, then 2.47, then 12.35, while 12.375 goes up to 12.40. A null
            // value gives 0.
            return Math.Round(Convert.ToDecimal(value) / 5, 2, MidpointRounding.AwayFromZero) * 5;
        }

        public static decimal RoundCash(decimal value)
        {
            return Math.Round(value / 5, 2, MidpointRounding.AwayFromZero) * 5;
        }

        public static decimal GetDiscountedValue(decimal originalValue, decimal discountPercent, int places)
        {
            return Round(originalValue - CalculateDiscount(originalValue, discountPercent), places);
        }

        public static decimal SubtractDiscount(decimal? originalValue, decimal discountPercent)
        {
            // The result is rounded to two places after the discount: 19.99 at 10% gives 17.991,
            // returned as 17.99.
            return Round(originalValue.GetValueOrDefault() - CalculateDiscount(originalValue, discountPercent), 2);
        }

        public static decimal SubtractDiscount(decimal unitPrice, decimal quantity, decimal discountPercent)
        {
            return SubtractDiscount(unitPrice * quantity, discountPercent);
        }

        public static decimal SubtractDiscount(decimal unitPrice, decimal? quantity, decimal discountPercent)
        {
            return SubtractDiscount(unitPrice * Convert.ToDecimal(quantity), discountPercent);
        }

        public static decimal GetPriceBeforeDiscount(decimal discountedValue, decimal quantity, decimal discountPercent)
        {
            // The divisor is quantity * (100 - discountPercent) / 100, which is 2.7 for 3 units at
            // 10%, and it passes through ToDenominator before the division.
            return discountedValue / ((quantity * (100 - discountPercent) / 100).ToDenominator());
        }

        public static decimal GetPriceBeforeDiscount(decimal discountedValue, decimal quantity, decimal discountPercent, int places)
        {
            return Round(GetPriceBeforeDiscount(discountedValue, quantity, discountPercent), places);
        }

        #region Rounding

        public static decimal RoundTime(decimal originalTime, Enumerations.TimeRoundingMethod timeRoundingMethod)
        {
            // Ceiling and Floor move to the next or previous whole number, so -1.2 becomes -1 or
            // -2; Nearest rounds 2.5 up to 3; NoRounding still rounds to two places, turning 1.236
            // into 1.24; any other value is returned unchanged.
            switch (timeRoundingMethod)
            {
                case Enumerations.TimeRoundingMethod.NextWholeUnit:
                    return Convert.ToDecimal(Math.Ceiling(originalTime));

                case Enumerations.TimeRoundingMethod.PreviousWholeUnit:
                    return Convert.ToDecimal(Math.Floor(originalTime));

                case Enumerations.TimeRoundingMethod.NearestWholeUnit:
                    return Round(Convert.ToDecimal(originalTime), 0);

                case Enumerations.TimeRoundingMethod.NoRounding:
                    return Round(Convert.ToDecimal(originalTime), 2);

                default:
                    return originalTime;
            }
        }

        #endregion Rounding
    }
}
