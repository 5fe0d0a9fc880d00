using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker
{
    /// <summary>
    /// Read access to broker geofences. Single lookups return null when nothing matches. The full
    /// list is ordered by Id, and the per-company list by name.
    /// </summary>
    public interface IGeofencesRepository
    {
        /// <summary>
        /// Получить список всех геозон
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Geofence>> ListAsync();

        /// <summary>
        /// Получить геозону по идентификатору
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<Geofence> GetByIdAsync(int id);

        /// <summary>
        /// Получить геозону по имени/наименованию
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<Geofence> GetByNameAsync(string name);

        /// <summary>
        /// Получить список геозон по идентификатору компании, которым они были созданы
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Geofence>> GetByCompanyIdAsync(int id);
    }
}
