/*
 * A delivery header that is assigned to one person and carries its DeliveryLine records with it in
 * transfer. Its Oid is supplied rather than generated. Each stored DeliveryLine points back to its
 * delivery through its own Delivery column, because the Lines list has no column of its own.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class Delivery : IKey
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
        public String TransactionTypeCode
            {
            get;
            set;
            }
        [DataMember]
        public DateTime Date
            {
            get;
            set;
            }
        [DataMember]
        public int TransactionNumber
            {
            get;
            set;
            }
        [DataMember]
        public String Status
            {
            get;
            set;
            }
        [DataMember]
        public String WorkflowStatusName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 AssignedTo
            {
            get;
            set;
            }
        [DataMember]
        public String AssignedToName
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
        /// <summary>
        /// Serialized with the delivery but kept out of the table by Ignore. After a delivery is
        /// loaded from the local database this list is null until the lines are fetched by their
        /// Delivery column and assigned to it.
        /// </summary>
        [DataMember]
        [Ignore]
        public List<DeliveryLine> Lines
            {
            get;
            set;
            }
        }
    }
