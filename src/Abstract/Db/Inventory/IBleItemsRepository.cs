using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory
{
    /// <summary>
    /// History of BLE device detections reported by the equipment. It is looked up either by serial
    /// within a time range or through a request object.
    /// </summary>
    public interface IBleItemsRepository
    {
        /// <summary>
        /// Получить события об обнаружении BLE устройств, зарегистрированных оператором оборудования
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        Task<IEnumerable<InventoryBleItem>> GetBySerialAsync(
            long serial, 
            DateTimeOffset dateFrom,
            DateTimeOffset? dateTo);

        /// <summary>
        /// Получить события об обнаружении BLE устройств, зарегистрированных оператором оборудования
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<IEnumerable<InventoryBleItem>> GetBleItemsAsync(BleItemRequest request);

        /// <summary>
        /// Writes a batch of detection records. There is no single-item overload, so a caller wraps
        /// a single record in an array.
        /// </summary>
        Task InsertAsync(InventoryBleItem[] items);
    }
}
