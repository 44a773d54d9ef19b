namespace Altelor.Core.Enumerations
{
    public enum DeliveryCode
    {
        Both,
        GuestsTake,
        PickUp,
        Delivery
    }
}
