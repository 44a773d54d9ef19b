/*
 * JSON models for SmartFreight delivery options. SmartFreightDeliveryOption, Address and
 * FreightLine make up the body built by BuildSmartFreightDeliveryOptionCoreJson. Json.NET uses
 * their property names unchanged as JSON keys, so renaming a property changes the payload.
 * DeliveryOptionResponse holds one recommended option and a list of others. DeliveryOptionDisplay
 * carries carrier, price, tax, service, delivery and account values.
 */
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.General
{
    public class SmartFreightDeliveryOption
    {
        public string sendaccno { get; set; }
        public string sendname { get; set; }
        public Address sendaddr { get; set; }
        public string applyleastcost { get; set; }
        public string tpyadhoc { get; set; }
        public Address recaddr { get; set; }
        public List<FreightLine> freightlinedetails { get; set; }
    }

    public class Address
    {
        public string add1 { get; set; }
        public string add2 { get; set; }
        public string add3 { get; set; }
        public string add4 { get; set; }
        public string add5 { get; set; }
        public string add6 { get; set; }
    }

    public class FreightLine
    {
        public string amt { get; set; }
        public string desc { get; set; }
        public string wgt { get; set; }
        public string wdt { get; set; }
        public string hgt { get; set; }
        public string len { get; set; }
    }

    public class DeliveryOptionResponse
    {
        public DeliveryOptions Recommended { get; set; }
        public List<DeliveryOptions> OtherOptions { get; set; }
    }

    public class DeliveryOptions
    {
        public string accno { get; set; }
        public string carriername { get; set; }
        public string carrzone { get; set; }
        public string optionid { get; set; }
        public decimal primarypricing { get; set; }
        public decimal secondarypricing { get; set; }
        public string service { get; set; }
        public string simpleestdelivery { get; set; }
        public bool recommended { get; set; }
    }

    public class DeliveryOptionDisplay
    {
        public string Carrier { get; set; }
        public decimal Price { get; set; }
        public decimal Tax { get; set; }
        public string Service { get; set; }
        public string Delivery { get; set; }
        [System.ComponentModel.Browsable(false)]
        public string Account { get; set; }
    }
}
