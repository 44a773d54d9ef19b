/*
 * Reply with the shift lines found and a tender site reference string returned alongside them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
    [DataContract]
    public class PosGetShiftLinesResponse
    {
        [DataMember]
        public List<ShiftLine> ShiftLines { get; set; }

        [DataMember]
        public string TenderSiteRef { get; set; }        
    }
}
