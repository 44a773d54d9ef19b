/*
 * Describes an attached file by its key, name and Size for transfer; it has no SQLite attributes,
 * so it declares no table key or index.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class FileAttachment : IKey
        {
        [DataMember]
        public Int32 Oid
            {
            get;
            set;
            }
        [DataMember]
        public String FileName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Size
            {
            get;
            set;
            }
        }
    }
