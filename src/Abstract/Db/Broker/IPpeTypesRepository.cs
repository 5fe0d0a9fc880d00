using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker
{
    /// <summary>
    /// Read access to PPE types. Apart from lookup by id, results include only rows whose TrDeleted
    /// lies after the current UTC time. Single lookups return null when nothing matches.
    /// </summary>
    public interface IPpeTypesRepository
    {
        /// <summary>
        /// Получение списка всех типов защитной экипировки
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<PpeType>> ListAsync();

        /// <summary>
        /// Получить тип защитной экипировки по его идентификатору
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<PpeType> GetByIdAsync(int id);

        /// <summary>
        /// Получить тип защитной экипировки по его имени
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<PpeType> GetByNameAsync(string name);

        /// <summary>
        /// Получить типы защитной экипировки по идентификатору компании-производителя
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<IEnumerable<PpeType>> GetByCompanyIdAsync(int id);
    }
}
