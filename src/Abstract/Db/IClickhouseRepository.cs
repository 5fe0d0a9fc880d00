using ClickHouse.Client.ADO;
using ClickHouse.Client.Utility;
using Dapper;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db
{
    /// <summary>
    /// Базовый интерфейс доступа к СУБД Clickhouse
    /// </summary>
    public interface IClickhouseRepository
    {
        /// <summary>
        /// Осуществляет выборку данных из заданной таблицы по предоставленным параметрам
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="connection"></param>
        /// <param name="query"></param>
        /// <param name="parameters">Перечень параметров в формате: Dictionary(параметр, значение)</param>
        /// <returns></returns>
        Task<IEnumerable<T>> QueryAsync<T>(
            ClickHouseConnection connection, 
            string query,
            Dictionary<string, object> parameters) 
            where T : class, new();

        /// <summary>
        /// Множественная вставка данных в заданную таблицу
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="connection"></param>
        /// <param name="table"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        Task InsertAsync<T>(ClickHouseConnection connection, string table, T[] items) where T : class, new();
    }
}
