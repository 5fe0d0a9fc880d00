using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory
{
    /// <summary>
    /// History of events rejected as invalid. It is read by serial within a time range or through a
    /// request object.
    /// </summary>
    public interface IInvalidRepository
    {
        /// <summary>
        /// Получить невалидные события за определенный промежуток времени
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        Task<IEnumerable<InventoryInvalid>> GetBySerialAsync(
            long serial, 
            DateTimeOffset dateFrom,
            DateTimeOffset? dateTo);

        /// <summary>
        /// Получить невалидные события по запросу
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<IEnumerable<InventoryInvalid>> GetInvalidAsync(InvalidRequest request);

        /// <summary>
        /// Writes a batch of invalid events. A single event is passed as a one-element array.
        /// </summary>
        Task InsertAsync(InventoryInvalid[] items);
    }
}
