/*
 * Query parameters for a device's items, with Hash turning the time window and Take into a string
 * key.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Models
{
    public class BleItemRequest
    {
        private const string formatDate = "yyMMddHHmm";

        public long Serial { get; set; }
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
        public int? Take { get; set; }

        /// <summary>
        /// Times are cut to minutes by yyMMddHHmm and Serial is left out; with all fields null the
        /// key is "--".
        /// </summary>
        public string Hash()
        {
            var from = (From?.ToString(formatDate)) ?? "";
            var to = (To?.ToString(formatDate)) ?? "";
            var take = Take.HasValue ? Take.ToString() : "";
            return from + "-" + to + "-" + take;
        }
    }
}
