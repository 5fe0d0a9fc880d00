/*
 * Tracks how timely messages arrive, both for each device serial and across all devices together.
 * Actualise folds one message into the shared monitor and into that device's monitor, Offline
 * resets a device's monitor, and CalcStat fills in the delay from the last message to a given
 * moment. Averages are running means that become a moving average once more than 1000 messages
 * were counted.
 */
using System;
using System.Collections.Concurrent;
using Server.Helmets.StateProcessing.Repository.Abstract.Mem;
using Server.Helmets.StateProcessing.Repository.Models;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Mem
{
    public class TransmitterMonitorRepository : ITransmitterMonitorRepository
    {
        private const int MaxAvgCount = 1000;
        
        private readonly TransmitterMonitor _commonStats = new();
        
        private readonly ConcurrentDictionary<long, TransmitterMonitor> _helmetsStats = new();
        
        public void Actualise(SensorExternalAttributes attributes, DateTimeOffset? eventTime)
        {
            // Messages of all devices update the shared stats, one at a time.
            lock (_commonStats)
                Actualise(attributes.ReceivedTime, eventTime, _commonStats);
            
            // TryAdd leaves an existing monitor in place; the per-device update below runs outside
            // the lock.
            _helmetsStats.TryAdd(attributes.Serial, new TransmitterMonitor());
            
            Actualise(attributes.ReceivedTime, eventTime, _helmetsStats[attributes.Serial]);
        }

        public TransmitterMonitor Offline(SensorExternalAttributes attributes)
        {
            // The fresh monitor has Count 0, so CalcStat returns it unchanged until the next
            // Actualise for this serial.
            return _helmetsStats[attributes.Serial] = new TransmitterMonitor
            {
                LastReceivedTime = attributes.ReceivedTime,
                LastEventTime = attributes.ReceivedTime,
                Count = 0,
                LastEventXReceivedDelay = 0,
                AvgEventXReceivedDelay = 0,
                LastReceivedXReceivedDelay = 0,
                AvgReceivedXReceivedDelay = 0,
                LastReceivedXNowDelay = 0
            };
        }

        public TransmitterMonitor CalcStat(SensorExternalAttributes attributes)
        {
            // The message's ReceivedTime serves as now; an unknown serial gives null.
            return _helmetsStats.TryGetValue(attributes.Serial, out var val)
                ? CalcStat(attributes.ReceivedTime, val)
                : null;
        }

        public TransmitterMonitor CalcStat(DateTimeOffset now)
        {
            return CalcStat(now, _commonStats);
        }

        private TransmitterMonitor CalcStat(DateTimeOffset now, TransmitterMonitor stat)
        {
            if (stat.Count == 0)
                return stat;
            
            stat.LastReceivedXNowDelay = (now - stat.LastReceivedTime).TotalSeconds;
            
            return stat;
        }
        
        private void Actualise(DateTimeOffset now, DateTimeOffset? eventTime, TransmitterMonitor stat)
        {
            // Saved before the overwrite below, since the interval between receptions needs the
            // previous value.
            var prevLastReceivedTime = stat.LastReceivedTime;
            
            stat.LastReceivedTime = now;
            // Without an event time the event-to-received delay comes out as 0.
            stat.LastEventTime = eventTime ?? now;

            stat.Count++;
            
            // Example: at Count 2 with an average of 4 and a new delay of 6, the average becomes 4
            // + (6 - 4) / 2 = 5; past 1000 messages each new value weighs 1/1000.
            var n = stat.Count > MaxAvgCount
                ? MaxAvgCount
                : stat.Count;
            
            stat.LastEventXReceivedDelay = (now - stat.LastEventTime).TotalSeconds;

            if (stat.Count > 1)
            {
                stat.AvgEventXReceivedDelay = 
                    Math.Abs(stat.AvgEventXReceivedDelay + (stat.LastEventXReceivedDelay - stat.AvgEventXReceivedDelay) / n);
                
                stat.LastReceivedXReceivedDelay = (stat.LastReceivedTime - prevLastReceivedTime).TotalSeconds;
                
                // Divides by n - 1 because the first message has no interval; at Count 2 this
                // divides by 1, so the average equals the first interval.
                stat.AvgReceivedXReceivedDelay =
                    Math.Abs(stat.AvgReceivedXReceivedDelay + (stat.LastReceivedXReceivedDelay - stat.AvgReceivedXReceivedDelay) / (n - 1));
            }
            else
            {
                stat.AvgEventXReceivedDelay = stat.LastEventXReceivedDelay;
            }
        }
    }
}
