/*
 * One meter on a Machine, tied back to it by Machine. It holds its MeterType, a parent meter key,
 * its charging settings and whether a count must be taken.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
    {
    [Serializable]
    [DataContract]
    public class Meter : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        [DataMember]
        public String Name
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Machine
            {
            get;
            set;
            }
        [DataMember]
        public Int32 MeterType
            {
            get;
            set;
            }
        /// <summary>
        /// Holds another Meter's Oid. The class does not check that this meter exists or that the
        /// value differs from this meter's own Oid.
        /// </summary>
        [DataMember]
        public Int32 ParentMeter
            {
            get;
            set;
            }
        [DataMember]
        public Decimal TonerPercentage
            {
            get;
            set;
            }
        [DataMember]
        public Decimal MinimumCharge
            {
            get;
            set;
            }
        /// <summary>
        /// ChargeProduct holds a Product Oid. MinimumCharge and TonerPercentage above are Decimal
        /// values with no range enforced here.
        /// </summary>
        [DataMember]
        public Int32 ChargeProduct
            {
            get;
            set;
            }
        [DataMember]
        public Boolean CountRequired
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsDeleted
            {
            get;
            set;
            }
        }
    }
