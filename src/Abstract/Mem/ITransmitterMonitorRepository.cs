using System;
using Server.Helmets.StateProcessing.Repository.Models;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Mem
{
    /// <summary>
    /// Arrival delays of all devices together and of each device alone
    /// </summary>
    public interface ITransmitterMonitorRepository
    {
        void Actualise(SensorExternalAttributes attributes, DateTimeOffset? eventTime);

        TransmitterMonitor Offline(SensorExternalAttributes attributes);

        TransmitterMonitor CalcStat(SensorExternalAttributes attributes);

        TransmitterMonitor CalcStat(DateTimeOffset now);
    }
}
