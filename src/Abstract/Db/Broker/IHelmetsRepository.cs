using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker
{
    /// <summary>
    /// Read access to broker helmets. The list and the lookups by serial, MAC and SIM skip rows
    /// whose TrDeleted moment has passed. Lookup by id does not skip them. Single lookups return
    /// null when nothing matches.
    /// </summary>
    public interface IHelmetsRepository
    {
        /// <summary>
        /// Получение списка всей защитной экипировки брокера
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Helmet>> ListAsync();

        /// <summary>
        /// Получение защитной экипировки брокера по ее идентификатору
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<Helmet> GetByIdAsync(int id);

        /// <summary>
        /// Получить защитную экипировку по серийному (заводскому) номеру
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        Task<Helmet> GetBySerialAsync(long serial);

        /// <summary>
        /// Получить защитную экипировку по MAC-адресу встроенного в нее передатчика
        /// </summary>
        /// <returns></returns>
        Task<Helmet> GetByMacAsync(long mac);

        /// <summary>
        /// Получить защитную экипировку по SIM карте встроенного в нее считывателя SOS
        /// </summary>
        /// <returns></returns>
        Task<Helmet> GetBySimAsync(long sim);
    }
}
