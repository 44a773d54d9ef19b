/*
 * Customer account record synchronised with Salesforce: codes, names, owner, industry,
 * classification, spend and margin figures, two years of monthly sales, addresses, and nested
 * contacts and opportunities. CustomerCode, MemberCode and AccountName are required, so a message
 * without any of them fails to deserialize. The other members are optional and read as null or
 * zero when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.Salesforce
{
    [DataContract]
    public class Account
    {
        #region Public Properties

        /// <summary>
        /// Optional, unlike the codes below. The wire name is SalesforceId, which differs in case
        /// from Opportunity's SalesForceId, and XML element names are matched case-sensitively.
        /// </summary>
        [DataMember]
        public string SalesforceId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCode { get; set; }

        [DataMember(IsRequired = true)]
        public string MemberCode { get; set; }

        [DataMember(IsRequired = true)]
        public string AccountName { get; set; }

        [DataMember]
        public string WebOrganisationName { get; set; }

        /// <summary>
        /// Name override: the element is written and read as ABN, so an element named Abn is not
        /// matched.
        /// </summary>
        [DataMember(Name = "ABN")]
        public string Abn { get; set; }

        [DataMember]
        public string MainContact { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string AccountOwner { get; set; }

        [DataMember]
        public string CustomerIndustry { get; set; }

        [DataMember]
        public string CustomerClassification { get; set; }

        /// <summary>
        /// Not nullable, so an omitted employee count reads as zero.
        /// </summary>
        [DataMember]
        public int NoOfEmployees { get; set; }

        [DataMember]
        public decimal OverAllMargin { get; set; }

        [DataMember(Name = "YTDSpend")]
        public decimal YtdSpend { get; set; }

        /// <summary>
        /// Not nullable, so an account with no sales date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public DateTime LastSalesDate { get; set; }

        [DataMember]
        public decimal LastSalesSpent { get; set; }

        #region Sales Values

        /// <summary>
        /// Twelve current-year and twelve last-year monthly totals follow. Each is renamed on the
        /// wire from Cy/Ly to CY/LY, for example CYSalesJanuary, and an omitted month reads as
        /// zero.
        /// </summary>
        [DataMember(Name = "CYSalesJanuary")]
        public decimal CySalesJanuary { get; set; }

        [DataMember(Name = "CYSalesFebruary")]
        public decimal CySalesFebruary { get; set; }

        [DataMember(Name = "CYSalesMarch")]
        public decimal CySalesMarch { get; set; }

        [DataMember(Name = "CYSalesApril")]
        public decimal CySalesApril { get; set; }

        [DataMember(Name = "CYSalesMay")]
        public decimal CySalesMay { get; set; }

        [DataMember(Name = "CYSalesJune")]
        public decimal CySalesJune { get; set; }

        [DataMember(Name = "CYSalesJuly")]
        public decimal CySalesJuly { get; set; }

        [DataMember(Name = "CYSalesAugust")]
        public decimal CySalesAugust { get; set; }

        [DataMember(Name = "CYSalesSeptember")]
        public decimal CySalesSeptember { get; set; }

        [DataMember(Name = "CYSalesOctober")]
        public decimal CySalesOctober { get; set; }

        [DataMember(Name = "CYSalesNovember")]
        public decimal CySalesNovember { get; set; }

        [DataMember(Name = "CYSalesDecember")]
        public decimal CySalesDecember { get; set; }

        [DataMember(Name = "LYSalesJanuary")]
        public decimal LySalesJanuary { get; set; }

        [DataMember(Name = "LYSalesFebruary")]
        public decimal LySalesFebruary { get; set; }

        [DataMember(Name = "LYSalesMarch")]
        public decimal LySalesMarch { get; set; }

        [DataMember(Name = "LYSalesApril")]
        public decimal LySalesApril { get; set; }

        [DataMember(Name = "LYSalesMay")]
        public decimal LySalesMay { get; set; }

        [DataMember(Name = "LYSalesJune")]
        public decimal LySalesJune { get; set; }

        [DataMember(Name = "LYSalesJuly")]
        public decimal LySalesJuly { get; set; }

        [DataMember(Name = "LYSalesAugust")]
        public decimal LySalesAugust { get; set; }

        [DataMember(Name = "LYSalesSeptember")]
        public decimal LySalesSeptember { get; set; }

        [DataMember(Name = "LYSalesOctober")]
        public decimal LySalesOctober { get; set; }

        [DataMember(Name = "LYSalesNovember")]
        public decimal LySalesNovember { get; set; }

        [DataMember(Name = "LYSalesDecember")]
        public decimal LySalesDecember { get; set; }

        #endregion

        [DataMember]
        public string ProspectRating { get; set; }

        /// <summary>
        /// Address, Contact and Opportunity members are nested contracts written in full inside the
        /// account element. A null address or list is written as a nil element.
        /// </summary>
        [DataMember]
        public Address BillingAddress { get; set; }

        [DataMember]
        public Address ShippingAddress { get; set; }

        /// <summary>
        /// Holds a list despite the singular name, and the wire element takes that property name.
        /// </summary>
        [DataMember]
        public List<Contact> Contact { get; set; }

        [DataMember]
        public List<Opportunity> Opportunity { get; set; }

        #endregion
    }
}
