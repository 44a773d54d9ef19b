namespace Altelor.Core.Enumerations
{
    public enum DissectionType
    {
        Debit,
        Credit,
        Both
    }
}
