/*
 * Refresh message for point-of-sale data: the data type it covers, the time of the update, and the
 * payload as an untyped object.
 */
using Altelor.Core.Portable.Enumerations;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    public class RefreshPosDataInternal
    {
        [DataMember]
        public RefreshPosDataType DataType { get; set; }
        [DataMember]
        public DateTime DateUpdating { get; set; }
        [DataMember]
        public object DataResponse { get; set; }
    }
}
