/*
 * A local name/value pair, such as a LastUpdated watermark or the logged user. It is kept on the
 * device only.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class Setting {

        [DataMember]
        [PrimaryKey]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

    }

}
