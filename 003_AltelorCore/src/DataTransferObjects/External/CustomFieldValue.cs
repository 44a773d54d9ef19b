/*
 * Pairs a custom field name with its value, both as strings, so the value of any field travels as
 * text.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class CustomFieldValue
    {
        [DataMember]
        public string CustomField { get; set; }

        [DataMember]
        public string Value { get; set; }

        public CustomFieldValue()
        {
        }
    }
}
