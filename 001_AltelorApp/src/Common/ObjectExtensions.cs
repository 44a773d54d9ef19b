/*
 * Null tests written as extension methods, so they also work when called on a null reference.
 */
namespace Altelor.App.Common
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }
}
