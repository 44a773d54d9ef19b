/*
 * Stores queued transactions as SQLite rows, each with a date, type, target, serialized data, post
 * status and exception text.
 */
using System;
using SQLite;
using Altelor.App.Enumerations;

namespace Altelor.App.Models
{
    public class TransactionQueue
    {
        /// <summary>
        /// SQLite assigns Oid on insert, so new rows leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }
    
        public DateTime Date { get; set; }

        public TransactionQueueItemType Type { get; set; }

        public int Target { get; set; }

        public string Data { get; set; }

        public PostStatus Status { get; set; }

        public string Exception { get; set; }
    }
}
