/*
 * Builds display text from an Address once, in the constructor. It makes a comma-separated line of
 * its non-empty parts, followed by the postcode, and a comma-separated list of its usage flags. If
 * the address is null, both text properties stay null.
 */
using System.Text;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.Cards
{
    public class AddressDisplay
    {
        /// <summary>
        /// Example: Name empty, Street1 "A", Suburb "B", State "C", PostCode "D" produces "A, B, C
        /// D".
        /// </summary>
        public AddressDisplay(Address address)
        {
            Address = address;

            if (address != null)
            {
                var builder = new StringBuilder();
                if (!string.IsNullOrEmpty(address.Name))
                {
                    builder.Append(address.Name);
                }
                if (!string.IsNullOrEmpty(address.Street1))
                {
                    // Each part after Name gets a leading comma only when text precedes it.
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.Street1);
                }
                if (!string.IsNullOrEmpty(address.Street2))
                {
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.Street2);
                }
                if (!string.IsNullOrEmpty(address.Street3))
                {
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.Street3);
                }
                if (!string.IsNullOrEmpty(address.Street4))
                {
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.Street4);
                }
                if (!string.IsNullOrEmpty(address.Suburb))
                {
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.Suburb);
                }
                if (!string.IsNullOrEmpty(address.State))
                {
                    builder.Append(builder.Length > 0 ? ", " : string.Empty).Append(address.State);
                }
                // The postcode is joined with a space instead of a comma, even when nothing comes
                // before it. So an address with only a postcode "D" yields " D".
                if (!string.IsNullOrEmpty(address.PostCode))
                {
                    builder.Append(" ").Append(address.PostCode);
                }

                AddressDisplayName = builder.ToString();
                // A separator follows a flag only when that flag and at least one later flag are
                // set. IsAccounts and IsPostal alone yield "Account, Postal", and no flags yield
                // an empty string.
                AddressFlags = (address.IsAccounts ? "Account" : string.Empty) + (address.IsAccounts && (address.IsDelivery || address.IsPhysical || address.IsPostal) ? ", " : string.Empty) +
                               (address.IsDelivery ? "Delivery" : string.Empty) + (address.IsDelivery && (address.IsPhysical || address.IsPostal) ? ", " : string.Empty) +
                               (address.IsPhysical ? "Physical" : string.Empty) + (address.IsPhysical && address.IsPostal ? ", " : string.Empty) +
                               (address.IsPostal ? "Postal" : string.Empty);
            }
        }

        /// <summary>
        /// All three values are set only in the constructor and do not change afterwards.
        /// </summary>
        public Address Address { get; private set; }
        public string AddressDisplayName { get; private set; }
        public string AddressFlags { get; private set; }
    }
}
