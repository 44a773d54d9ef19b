/*
 * Whether a catalogue entry is a Product (0, the default) or an Item.
 */
namespace Altelor.Core.Enumerations
{
    public enum CatalogueEntryType
    {
        Product,
        Item
    }
}
