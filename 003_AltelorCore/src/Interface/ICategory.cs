/*
 * Exposes a category's key and its CategoryType, both read-only.
 */
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface ICategory
    {
        CategoryType CategoryType { get; }

        int Oid { get; }
    }
}
