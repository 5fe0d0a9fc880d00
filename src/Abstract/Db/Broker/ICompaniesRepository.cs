using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker
{
    /// <summary>
    /// Read access to broker companies. Lookups by id or name return the first matching company, or
    /// null when none matches. The full list and the per-role list are ordered by name.
    /// </summary>
    public interface ICompaniesRepository
    {
        /// <summary>
        /// Получение списка всех компаний брокера
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<Company>> ListAsync();

        /// <summary>
        /// Получить компанию по ее идентификатору
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<Company> GetByIdAsync(int id);

        /// <summary>
        /// Получить компанию по ее имени
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<Company> GetByNameAsync(string name);

        /// <summary>
        /// Получить список компаний по идентификатору роли
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<IEnumerable<Company>> GetByRoleIdAsync(int id);
    }
}
