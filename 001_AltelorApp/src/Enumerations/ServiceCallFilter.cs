/*
 * Three choices; AllOpen is 0, so an unset value reads as AllOpen.
 */
namespace Altelor.App.Enumerations
{
    public enum ServiceCallFilter
    {
        AllOpen, Pending, Open
    }
}
