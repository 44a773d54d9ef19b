/*
 * A label run header whose Oid is generated locally and which carries its lines with it in
 * transfer.
 */
using SQLite;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class ProductLabel : IKey
        {

        /// <summary>
        /// Oid starts at -1. A SQLite-net Insert leaves the AutoIncrement column out and writes the
        /// generated id back into Oid.
        /// </summary>
        public ProductLabel ( )
            {
            this.Oid = -1;
            }
        [DataMember]
        public DateTime Date
            {
            get;
            set;
            }
        [DataMember]
        public Boolean Posted
            {
            get;
            set;
            }
        [DataMember]
        public String Description
            {
            get;
            set;
            }
        /// <summary>
        /// Not stored in this table; the lines are kept in their own table and link back through
        /// ProductLabelLine.ProductLabel.
        /// </summary>
        [Ignore]
        [DataMember]
        public List<ProductLabelLine> Lines
            {
            get;
            set;
            }
        [DataMember]
        [PrimaryKey]
        [AutoIncrement]
        public Int32 Oid { get; set; }
        }
    }
