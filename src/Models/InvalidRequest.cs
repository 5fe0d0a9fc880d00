/*
 * Parameters for fetching a device's invalid records: serial, an optional From and To window and
 * an optional Take count.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Models
{
    public class InvalidRequest
    {
        public long Serial { get; set; }
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
        public int? Take { get; set; }
    }
}
