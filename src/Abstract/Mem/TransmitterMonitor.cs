using System;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Mem
{
    /// <summary>
    /// Holds delivery statistics for a transmitter in memory. The class only stores values: nothing
    /// here updates Count or recomputes the averages. Writers of the Last fields must also maintain
    /// Count and the Avg fields.
    /// </summary>
    public class TransmitterMonitor
    {
        /// <summary>
        /// Время получения последнего события
        /// </summary>
        public DateTimeOffset LastReceivedTime { get; set; }

        /// <summary>
        /// Время последнего сгенерированного события
        /// </summary>
        public DateTimeOffset LastEventTime { get; set; }

        /// <summary>
        /// Количество поступивших событий
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Задержка показателя последнего поступившего события от факта его генерации
        /// </summary>
        public double LastEventXReceivedDelay { get; set; }

        /// <summary>
        /// Задержка среднего показателя поступивших событий от факта их генерации
        /// </summary>
        public double AvgEventXReceivedDelay { get; set; }

        /// <summary>
        /// Задержка показателя последнего поступившего события от показателя предпоследнего
        /// </summary>
        public double LastReceivedXReceivedDelay { get; set; }

        /// <summary>
        /// Задержка показателя среднего поступившего события от показателя предыдущего
        /// </summary>
        public double AvgReceivedXReceivedDelay { get; set; }

        /// <summary>
        /// Задержка показателя последнего поступившего события от показателя текущего времени
        /// </summary>
        public double LastReceivedXNowDelay { get; set; }
    }
}
