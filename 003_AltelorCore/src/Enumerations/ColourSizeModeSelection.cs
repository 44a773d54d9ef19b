/*
 * Two enums: a grid selection mode, and a product generation mode numbered from 1.
 */
namespace Altelor.Core.Enumerations
{
    public enum ColourSizeGridMode
    {
        IndirectSelection,
        DirectSelection,
    }

    public enum ProductGeneratedMode
    {
        ColourSizeMode = 1, 
        ImportByDDO = 2,
    }
}
