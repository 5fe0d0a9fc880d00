using System;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Entities
{
    /// <summary>
    /// Reading of one device at one event time
    /// </summary>
    public interface IInventorySpecific
    {
        long Serial { get; }

        DateTimeOffset EventTime { get; }
    }
}
