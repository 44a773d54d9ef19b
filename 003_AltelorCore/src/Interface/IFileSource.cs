/*
 * Exposes an image as a read-only byte array, so callers can read the file content without knowing
 * the implementing type.
 */
namespace Altelor.Core.Interface
{
    /// <summary>
    /// Should only be applied against portable/non-abstract ORM objects i.e.
    /// <example>
    /// <code>
    /// Product : Inventory
    /// public class Product : IFileSource
    /// {
    ///     public byte[] Image { get; }
    /// }
    /// </code>
    /// </example>
    /// </summary>
    public interface IFileSource
    {
        byte[] Image { get; }
    }
}
