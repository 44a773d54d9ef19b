/*
 * Carries a user's Oid, user name, display name and operator code, together with a set of Boolean
 * permission flags. Each flag is a plain bool, so a flag missing from an incoming message
 * deserializes as false, and a new User starts with every flag false.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
  [Serializable]
  [DataContract(Namespace = "http://altelor.example/PointOfSale/Models/User")]
  public class User : IKeyObject
  {
    [DataMember]
    public Int32 Oid { get; set; }

    [DataMember]
    public String UserName { get; set; }

    [DataMember]
    public String Name { get; set; }

    [DataMember]
    public String OperatorCode { get; set; }

    [DataMember]
    public Boolean CanAccessPurchaseOrder { get; set; }

    [DataMember]
    public Boolean CanChangeGiftRegistry { get; set; }

    [DataMember]
    public Boolean CanChangeLayBy { get; set; }

    [DataMember]
    public Boolean CanChangePurchaseOrder { get; set; }

    [DataMember]
    public Boolean CanChangeTransfer { get; set; }

    [DataMember]
    public Boolean CanCreatePayInPayOut { get; set; }

    [DataMember]
    public Boolean CanCreateNegativeTransaction { get; set; }

    [DataMember]
    public Boolean CanApplyDiscount { get; set; }

    [DataMember]
    public Boolean CanEditPrice { get; set; }

    [DataMember]
    public Boolean CanEditLayByCancellationFee { get; set; }

    [DataMember]
    public Boolean CanEditOrderCancellationFee { get; set; }

    [DataMember]
    public Boolean CanPerformStocktake { get; set; }

    [DataMember]
    public Boolean CanPerformStockAdjustment { get; set; }

    [DataMember]
    public Boolean CanExtendGiftCertificates { get; set; }

    [DataMember]
    public Boolean CanPerformRefreshAllData { get; set; }

    [DataMember]
    public Boolean CanAccessCostPrice { get; set; }

    [DataMember]
    public Boolean IsDeleted { get; set; }

    /// <summary>
    /// None of the DataMember attributes sets an Order, so DataContractSerializer writes the
    /// members alphabetically. This flag therefore goes out among the other Can flags, whatever its
    /// place in the source.
    /// </summary>
    [DataMember]
    public Boolean CanCreateCustomerPayment { get; set; }
  }
}
