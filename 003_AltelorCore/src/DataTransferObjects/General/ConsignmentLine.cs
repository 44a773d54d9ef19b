namespace Altelor.Core.DataTransferObjects.General
{
    public class ConsignmentLine
    {
        /// <summary>
        /// Concatenation of Consignment Reference, Date and Count of Carton
        /// </summary>
        public string IfsDescriptionDescription { get; set; }
        /// <summary>
        /// Statistical for Number of Cartons or Boxes
        /// </summary>
        public string ConsignmentItems { get; set; }
        /// <summary>
        /// Weight of the Carton
        /// </summary>
        public string ConsignmentWeight { get; set; }
        /// <summary>
        /// Length of the Carton
        /// </summary>
        public string ConsignmentLength { get; set; }
        /// <summary>
        /// Width of the Carton
        /// </summary>
        public string ConsignmentWidth { get; set; }
        /// <summary>
        /// Height of the Carton
        /// </summary>
        public string ConsignmentHeight { get; set; }
        /// <summary>
        /// Return POS Consignment Reference/ Tracking
        /// </summary>
        public string POS_Tracking { get; set; }

        public string POS_SpecialNotes { get; set; }

        public string POS_CarrierName { get; set; }

        public string POS_Account { get; set; }

        public string POS_Service { get; set; }
    }
}
