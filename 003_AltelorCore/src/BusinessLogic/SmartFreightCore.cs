/*
 * Builds SmartFreight consignment payloads from customer, site, carrier and carton data, sends
 * them over SOAP and reads back the result. BuildSmartFreightConsignmentCoreXml produces connote
 * XML. NewSmartFreightRequest strips that XML's printer and connotes tags, embeds it as CDATA in a
 * SOAP envelope, posts it and cuts the returned Connote fragment out of the reply.
 * CheckErrorResponse then parses that fragment for an error flag and a consignment number, and
 * POS_NewSmartFreightRequest chains those two calls. BuildSmartFreightDeliveryOptionCoreJson
 * serializes the same sender, receiver and freight lines as JSON. The class holds no state.
 */
using Newtonsoft.Json;
using Altelor.Core.DataTransferObjects.General;
using Altelor.Core.Functions;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Altelor.Core.BusinessLogic
{
    public static class SmartFreightCore
    {
        /// <summary>
        /// Returns the connote XML as a string. Optional fields are passed as null content, which
        /// LINQ to XML skips, so a missing input produces no element at all rather than an empty
        /// tag. consignmentDetails must be a JSON array of ConsignmentLine objects.
        /// </summary>
        public static string BuildSmartFreightConsignmentCoreXml(string specialInstruction, string consignmentDetails, uint transactionNumber, DateTime? consignmentDate
                                        , string cardID, string customerAddressName, string customerAddressStreet1, string customerAddressStreet2, Suburb customerAddressSuburb
                                        , string contactName, string customerPhone, Person contactPerson, string customerEmailAddress, string customerFax
                                        , Card customer, Site site
                                        , bool adhocForced, bool applyLeastCost, Carrier carrier, bool printIfsLabel, string autoConsolidate, bool quoteOnly)
        {

            // Special instructions go out as up to three pieces, sp1 to sp3. Each stays null when
            // there is no text for it, which keeps its element out of the spins block.
            string sp1 = null, sp2 = null, sp3 = null;

            if (!string.IsNullOrEmpty(specialInstruction))
            {
                sp1 = specialInstruction.Truncate(30);

                // Example: a 75-character instruction passes both length checks, so sp2 is cut
                // from offset 30 and sp3 from offset 60. A 45-character one fills only sp1 and
                // sp2, and one of 30 or fewer fills only sp1.
                if (specialInstruction.Length > 30)
                {
                    sp2 = specialInstruction.Substring(30).Truncate(30);
                }

                if (specialInstruction.Length > 60)
                {
                    sp3 = specialInstruction.Substring(60).Truncate(30);
                }
            }

            var cartons = JsonConvert.DeserializeObject<IList<ConsignmentLine>>(consignmentDetails);

            var ifsCloudFreightLine = new List<XElement>();

            foreach (var carton in cartons)
            {
                // Only cartons with a description become freightlinedetails elements; the others
                // are dropped silently. Every kept line carries the same transactionNumber as its
                // ref.
                if (!string.IsNullOrEmpty(carton.IfsDescriptionDescription))
                {
                    XElement ifsCloudFr = new XElement("freightlinedetails",
                                              new XElement("ref", transactionNumber),
                                              new XElement("desc", carton.IfsDescriptionDescription),
                                              new XElement("amt", carton.ConsignmentItems),
                                              new XElement("wgt", carton.ConsignmentWeight),
                                              new XElement("len", carton.ConsignmentLength),
                                              new XElement("wdt", carton.ConsignmentWidth),
                                              new XElement("hgt", carton.ConsignmentHeight)
                                          );
                    ifsCloudFreightLine.Add(ifsCloudFr);
                }
            }

            // condate falls back to today when the date is null or DateTime.MinValue. recemail is
            // added only when a contact person is also given. adhocrec is Yes when no customer
            // card is passed or adhocForced is set. Carrier name, service and account are sent
            // only when least-cost is off and a carrier is supplied; with least-cost on,
            // applyleastcost=Yes is sent instead. The freight line list makes each element a
            // direct child, and an empty list adds nothing. The printer element needs both a site
            // printer and printIfsLabel.
            var element = new XElement("connote",
                                        new XElement("condate", string.Format("{0:dd/MM/yyyy}", (consignmentDate == null || consignmentDate == DateTime.MinValue) ? DateTime.Today : consignmentDate)),
                                        new XElement("recaccno", cardID),
                                        new XElement("recname", customerAddressName.Truncate(50)),
                                        new XElement("recaddr",
                                            new XElement("add1", customerAddressStreet1.Truncate(30)),
                                            string.IsNullOrEmpty(customerAddressStreet2) ? null : new XElement("add2", customerAddressStreet2.Truncate(30)),
                                            new XElement("add3", customerAddressSuburb?.Name),
                                            new XElement("add4", customerAddressSuburb?.State),
                                            new XElement("add5", customerAddressSuburb?.PostCode)
                                        ),
                                        string.IsNullOrEmpty(contactName) ? null : new XElement("reccontact", contactName.Truncate(20)),
                                        string.IsNullOrEmpty(customerPhone) ? null : new XElement("recph", customerPhone.Truncate(20)),
                                        string.IsNullOrEmpty(contactPerson?.Mobile) ? null : new XElement("recmobile", contactPerson.Mobile.Truncate(20)),
                                        contactPerson == null || string.IsNullOrEmpty(customerEmailAddress) ? null : new XElement("recemail", customerEmailAddress.Truncate(100)), //Only be used with the contact person
                                        string.IsNullOrEmpty(customerFax) ? null : new XElement("recfax", customerFax.Truncate(20)),
                                        new XElement("adhocrec", (customer == null || adhocForced) ? "Yes" : "No"), // the value should be "No", but if the cutomer account was checked as "Cash Sale Account" then Customer account number should still be added here as the account number and adhoc = "Yes".
                                        new XElement("sendname", site?.IfsName),
                                        new XElement("sendaddr",
                                            new XElement("add1", site?.IfsLine1),
                                            string.IsNullOrEmpty(site?.IfsLine2) ? null : new XElement("add2", site.IfsLine2),
                                            new XElement("add3", site?.IfsSuburb),
                                            new XElement("add4", site?.IfsState),
                                            new XElement("add5", site?.IfsPostcode)
                                        ),
                                        string.IsNullOrEmpty(site?.IfsContactName) ? null : new XElement("sendcontact", site.IfsContactName),
                                        string.IsNullOrEmpty(site?.IfsTelephone) ? null : new XElement("sentph", site.IfsTelephone),
                                        string.IsNullOrEmpty(site?.IfsEmail) ? null : new XElement("sendemail", site.IfsEmail),
                                        string.IsNullOrEmpty(site?.IfsFax) ? null : new XElement("sendfax", site.IfsFax),
                                        new XElement("adhocsend", "N"),
                                        (!applyLeastCost && carrier != null) ? new XElement("carriername", carrier.IfsCarrierName) : null, // Carrier prices (carrier tariffs)
                                        (!applyLeastCost && carrier != null) ? new XElement("service", carrier.IfsService) : null,
                                        (!applyLeastCost && carrier != null) ? new XElement("accno", carrier.IfsAccountNumber) : null,
                                        (applyLeastCost) ? new XElement("applyleastcost", "Yes") : null, // default is No ++++ Least cost
                                        new XElement("autoconsolidate", autoConsolidate), // default is No
                                        ifsCloudFreightLine,
                                        (!string.IsNullOrEmpty(site?.IfsPrinter) & printIfsLabel) ? new XElement("printer", site.IfsPrinter) : null,
                                        string.IsNullOrEmpty(sp1) ? null : new XElement("spins", new XElement("sp1", sp1), string.IsNullOrEmpty(sp2) ? null : new XElement("sp2", sp2), string.IsNullOrEmpty(sp3) ? null : new XElement("sp3", sp3))
                                    );

            // A quote is returned as a bare connote element; otherwise it is wrapped in a connotes
            // root.
            if (!quoteOnly)
            {
                element = new XElement("connotes", element);
            }

            // NewSmartFreightRequest removes the printer block and the connotes tags from this
            // text by plain string matching. Changing these tag names here therefore needs the
            // same change there.
            return element.ToString();
        }


        /// <summary>
        /// Creates a new SmartFreight request by passing in the request type
        /// </summary>
        /// <param name="ifsEndpoint"></param>
        /// <param name="ifsOrgId"></param>
        /// <param name="ifsPassword"></param>
        /// <param name="reference"></param>
        /// <param name="importConnoteXml"></param>
        /// <param name="requestType">Values: NewRequest (submits 1-n connotes to SmartFreight), NewDeliveryOptionsRequest (Returns freight carrier options for SmartFreight connote to select from)</param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static string NewSmartFreightRequest(string ifsEndpoint, string ifsOrgId, string ifsPassword, string reference, string importConnoteXml, string requestType, out string errorMsg)
        {
            // Matches the first printer element, newlines included, non-greedily. Every copy of
            // that exact text is then removed before sending. An empty Value means no printer
            // element was present.
            var regex = new Regex(@"(?:\<printer\>)(?s).+?(?:\<\/printer\>)");
            var printerXml = regex.Match(importConnoteXml).Value;

            if (!string.IsNullOrEmpty(printerXml))
            {
                importConnoteXml = importConnoteXml.Replace(printerXml, string.Empty);
            }

            //Strip away connotes tag
            importConnoteXml = importConnoteXml.Replace("</connotes>", string.Empty);
            importConnoteXml = importConnoteXml.Replace("<connotes>", string.Empty);

            // The consignment XML travels as CDATA text inside consignmentxml, so it is not
            // escaped. The id, password and reference are escaped with SecurityElement.Escape
            // before they go into the envelope.
            importConnoteXml = string.Format("<![CDATA[{0}]]>", importConnoteXml);
                        
            // requestType names both the operation element in the body and the suffix of the
            // soapaction header, so the two always match.
            string contentBody = string.Format(@"<soapenv:Envelope xmlns:soapenv =""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:onl=""http://www.smartfreight.com/online""><soapenv:Header/><soapenv:Body><onl:{0}><onl:id>{1}</onl:id><onl:passwd>{2}</onl:passwd><onl:reference>{3}</onl:reference><onl:consignmentxml>{4}</onl:consignmentxml></onl:{5}></soapenv:Body></soapenv:Envelope>", requestType, System.Security.SecurityElement.Escape(ifsOrgId), System.Security.SecurityElement.Escape(ifsPassword), System.Security.SecurityElement.Escape(reference), importConnoteXml, requestType);
            var headers = new Dictionary<string, string> { { "soapaction", "http://www.smartfreight.com/online/SFOv1/"+ requestType } };

            // errorMsg is set only by ServiceHelper.ConnectAPIResponse. An empty response skips
            // the parsing below and is returned unchanged.
            string response = ServiceHelper.ConnectAPIResponse(ifsEndpoint, String.Empty, "POST", true, headers, 10000, contentBody, out errorMsg);

            if (!string.IsNullOrEmpty(response))
            {
                // The returned connote XML arrives entity-escaped. Turning &gt;, &lt; and &quot;
                // back into characters restores it as markup that the regex below and
                // CheckErrorResponse can read. &amp; and &apos; are left as they are.
                response = response.Replace("&gt;", ">");
                response = response.Replace("&lt;", "<");
                response = response.Replace("&quot;", "\"");

                // Only the first Connote element, from its opening tag to its closing tag, is
                // kept. If there is none, Match.Value is an empty string, which CheckErrorResponse
                // reports as an error.
                var regexSF = new Regex(@"(?:\<Connote)(?s).+?(?:\<\/Connote\>)");
                response = regexSF.Match(response).Value;
            }

            return response;
        }


        /// <summary>
        /// Json.NET with NullValueHandling.Ignore drops every null property. As a result,
        /// sendaccno, which is not set here, never appears, applyleastcost appears only as Y, and
        /// sendaddr is omitted when no site is given. The receiver address always has AUSTRALIA as
        /// add6, and tpyadhoc is always YES. Unlike the XML builder, this one sends add2
        /// untruncated and gives the freight lines no ref.
        /// </summary>
        public static string BuildSmartFreightDeliveryOptionCoreJson(Site site, string customerAddressStreet1, string customerAddressStreet2, Suburb customerAddressSuburb, string consignmentDetails, bool applyLeastCost)
        {
            var smartFreightDeliveryOption = new SmartFreightDeliveryOption
            {
                sendname = site?.IfsName,
                sendaddr = site == null ? null : new Address
                {
                    add1 = site?.IfsLine1,
                    add2 = site?.IfsLine2,
                    add3 = site?.IfsSuburb,
                    add4 = site?.IfsState,
                    add5 = site?.IfsPostcode,
                }, // IFS site dis cannot be null, because IFS require defaul dispatch address from the Dealer Support call ... 
                applyleastcost = applyLeastCost ? "Y" : null, // default is No, as in the consignment XML
                tpyadhoc = "YES",
                recaddr = new Address
                {
                    add1 = customerAddressStreet1.Truncate(30),
                    add2 = customerAddressStreet2,
                    add3 = customerAddressSuburb?.Name,
                    add4 = customerAddressSuburb?.State,
                    add5 = customerAddressSuburb?.PostCode,
                    add6 = "AUSTRALIA"
                },
                freightlinedetails = new List<FreightLine>()
            };

            // Same carton input and filter as the XML builder: only cartons with a description
            // become freight lines.
            var cartons = JsonConvert.DeserializeObject<IList<ConsignmentLine>>(consignmentDetails);

            foreach (var carton in cartons)
            {
                if (!string.IsNullOrEmpty(carton.IfsDescriptionDescription))
                {
                    FreightLine ifsCloudFr = new FreightLine()
                    {
                        amt = carton.ConsignmentItems,
                        desc = carton.IfsDescriptionDescription,
                        wgt = carton.ConsignmentWeight,
                        len = carton.ConsignmentLength,
                        wdt = carton.ConsignmentWidth,
                        hgt = carton.ConsignmentHeight
                    };
                    smartFreightDeliveryOption.freightlinedetails.Add(ifsCloudFr);
                }
            }

            var json = JsonConvert.SerializeObject(smartFreightDeliveryOption,
                            new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            return json;
        }

        /// <summary>
        /// Checks the SmartFreight XML response for errors
        /// </summary>
        /// <param name="response"></param>
        /// <param name="responseInnerXML"></param>
        /// <param name="consignmentNote"></param>
        /// <returns>False if there is no errors</returns>
        public static bool CheckErrorResponse(string response, out string responseInnerXML, out string consignmentNote)
        {
            // Returns true on error, including for an empty response. Both out values start as
            // empty strings, so callers never get null back. A non-empty response must be
            // well-formed XML whose root element is Connote, as NewSmartFreightRequest returns it;
            // otherwise LoadXml throws.
            var xmDoc = new XmlDocument();
            var hasError = false;

            responseInnerXML = consignmentNote = string.Empty;

            if (!string.IsNullOrEmpty(response))
            {
                xmDoc.LoadXml(response);

                responseInnerXML = xmDoc.InnerXml.AsPrettyXml(); // inner xml - formatted pretty = new line with indentation after element

		        // XML check
                if (!string.IsNullOrEmpty(xmDoc.SelectSingleNode("Connote").Attributes["HasErrors"]?.Value))
                {
                    // Any non-empty HasErrors attribute counts as an error; its value is not
                    // examined, and no consignment number is read.
                    hasError = true;
                }
                else
                {
                    //get consignment note from (first) label tracking number
                    var xmlTrackingNode = xmDoc.SelectSingleNode("Connote/labels[1]/labelno_tracking");
                    // labels[1] is XPath's first labels child, so when there are several labels
                    // only the first tracking number is used.
                    if (!string.IsNullOrEmpty(xmlTrackingNode?.InnerText))
                    {
                        consignmentNote = xmlTrackingNode.InnerText;
                    }

                    // If neither a tracking number nor conno is present, consignmentNote stays
                    // empty while hasError stays false.
                    if (string.IsNullOrEmpty(consignmentNote))
                    {
                        //get consignment note from connote number, if labels don't exists
                        var xmlConote = xmDoc.SelectSingleNode("Connote/conno");
                        //consignment no: USD0000000
                        if (!string.IsNullOrEmpty(xmlConote?.InnerText))
                        {
                            consignmentNote = xmlConote.InnerText;
                        }
                    }
                }
            }
            else
            {
                hasError = true;
            }

            return hasError;
        }


        /// <summary>
        /// Sends the connote and returns true when SmartFreight flagged an error or nothing usable
        /// came back. errorMsg comes from the transport call, and consignmentNote comes from the
        /// first label's tracking number or from conno. The formatted response XML is discarded.
        /// </summary>
        public static bool POS_NewSmartFreightRequest(string ifsEndpoint, string ifsOrgId, string ifsPassword, string reference, string importConnoteXml, string requestType, out string errorMsg, out string consignmentNote)
        {
            var response = NewSmartFreightRequest(ifsEndpoint, ifsOrgId, ifsPassword, reference, importConnoteXml, requestType, out errorMsg);
            var hasError = CheckErrorResponse(response, out var xmlString, out consignmentNote);

            return hasError;
        }
    }
}
