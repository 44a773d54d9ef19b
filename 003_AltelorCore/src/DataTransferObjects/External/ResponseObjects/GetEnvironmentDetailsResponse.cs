/*
 * Response reporting an environment's identity, versions and health: error counts, integrity check
 * results, transaction queue and posting figures, order counts, traffic, best-practice check
 * tallies and log messages. Every member is a plain serialized value, and the class computes
 * nothing itself, so each figure is only as current as the code that fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetEnvironmentDetailsResponse
	{
		[DataMember]
		public string CustomerCode { get; set; }

		[DataMember]
		public string CustomerName { get; set; }

		[DataMember]
		public string ServerVersion { get; set; }

		[DataMember]
		public string WebVersion { get; set; }

		[DataMember]
		public string WindowsVersion { get; set; }

		[DataMember]
		public string ReleaseChannel { get; set; }

		[DataMember]
		public string LicenceKey { get; set; }

		/// <summary>
		/// These counts are signed int, unlike the uint counts in the list responses, so a negative
		/// value can be represented.
		/// </summary>
		[DataMember]
		public int Errors24H { get; set; }

		[DataMember]
		public int Errors7D { get; set; }

		[DataMember]
		public int IntegrityChecksFailed { get; set; }

		[DataMember]
		public decimal IntegrityChecksPercent { get; set; }

		[DataMember]
		public int TransactionQueueTotal { get; set; }

		[DataMember]
		public int TransactionQueueFailed { get; set; }

		[DataMember]
		public int TransactionsPostingCount { get; set; }

		[DataMember]
		public int TransactionsFailedCount { get; set; }

		[DataMember]
		public int WebOrders1H { get; set; }

		[DataMember]
		public int WebOrders24H { get; set; }

		[DataMember]
		public int WebOrders7D { get; set; }

		[DataMember]
		public List<string> LogMessages { get; set; }

		/// <summary>
		/// These per-key counts sit beside TransactionsPostingCount and TransactionsFailedCount,
		/// and nothing here ties those totals to the sum of these entries.
		/// </summary>
		[DataMember]
		public IDictionary<string, int> TransactionsPosting { get; set; }

		[DataMember]
		public IDictionary<string, int> TransactionsFailed { get; set; }

		[DataMember]
		public int MitaRenTraffic1H { get; set; }

		[DataMember]
		public int BestPracticeFailed { get; set; }

		[DataMember]
		public int BestPracticeWarnings { get; set; }

		[DataMember]
		public int BestPracticeIgnored { get; set; }

		[DataMember]
		public List<BestPracticeResult> BestPracticeResults { get; set; }
	}
}
