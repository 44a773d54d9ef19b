/*
 * Returns transaction types to the app as one list, in reply to AppGetTransactionTypes.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetTransactionTypesResponse
    {
        [DataMember]
        public List<TransactionType> TransactionTypes { get; set; }
    }
}
