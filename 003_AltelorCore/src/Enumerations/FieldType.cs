/*
 * Value types a field can hold; Date is 0 and the default.
 */
namespace Altelor.Core.Enumerations
{
    public enum FieldType
    {
        Date,
        Boolean,
        Integer,
        Decimal,
        Text
    }
}
