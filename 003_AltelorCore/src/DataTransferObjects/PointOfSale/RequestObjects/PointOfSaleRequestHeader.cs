/*
 * Holds the environment, user name, password and workstation identity that every Pos request class
 * embeds as its first member. WorkstationOid is an int, so it reads as 0 when omitted. The string
 * members and the enum members take their defaults when unset.
 */
using System.Runtime.Serialization;
using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PointOfSaleRequestHeader
  {
    [DataMember]
    public AltelorEnvironment Environment { get; set; }

    [DataMember]
    public string UserName { get; set; }

    [DataMember]
    public string Password { get; set; }

    [DataMember]
    public string WorkstationID { get; set; }

    [DataMember]
    public WorkstationType WorkstationType { get; set; }

    [DataMember]
    public string WorkstationKey { get; set; }

    [DataMember]
    public int WorkstationOid { get; set; }

    [DataMember]
    public string SiteID { get; set; }
  }
}
