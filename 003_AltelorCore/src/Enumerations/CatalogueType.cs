/*
 * Distinguishes a Catalogue (0, the default) from a Flyer.
 */
namespace Altelor.Core.Enumerations
{
    public enum CatalogueType
    {
        Catalogue,
        Flyer
    }
}
