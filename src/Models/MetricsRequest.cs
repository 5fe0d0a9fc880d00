/*
 * Parameters for a device's metrics query; Where and OrderBy are text, and OrderBy defaults to
 * "EventTime ASC".
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Models
{
    public class MetricsRequest
    {
        public long Serial { get; set; }
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
        public string Where { get; set; }
        public int? Take { get; set; }
        public string OrderBy { get; set; } = "EventTime ASC";
    }
}
