/*
 * Finalises a stocktake, sending the full Stocktake object together with the request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppFinaliseStocktake
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public Stocktake Stocktake { get; set; }
    }
}
