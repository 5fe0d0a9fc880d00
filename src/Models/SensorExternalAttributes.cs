/*
 * Serial and the event and received times of one message, as a record with value equality.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Models
{
    public record SensorExternalAttributes
    {
        public long Serial { get; set; }

        public DateTimeOffset EventTime { get; set; }

        public DateTimeOffset ReceivedTime { get; set; }
    }
}
