/*
 * Side, Left (0) or Right (1), used when fixing a value's length.
 */
namespace Altelor.Core.Enumerations
{
    public enum FixLengthDirection
    {
        Left,
        Right
    }
}
