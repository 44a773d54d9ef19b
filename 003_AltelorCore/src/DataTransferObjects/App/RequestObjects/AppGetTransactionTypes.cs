/*
 * Asks for transaction types with the header and LastUpdated. AppGetTransactionTypesResponse
 * answers with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetTransactionTypes
    /// </summary>
    [DataContract]
    public class AppGetTransactionTypes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
