using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory
{
    using Models;

    /// <summary>
    /// Metric history kept in the state table. T selects both the metric's row condition and the
    /// returned columns. A request must set From, To or Where, otherwise the implementation throws.
    /// </summary>
    public interface IStateRepository
    {
        /// <summary>
        /// Основной метод для получения различных метрик защитного оборудования
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serial"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        Task<IEnumerable<T>> GetMetricsAsync<T>(long serial, DateTimeOffset? from, DateTimeOffset? to, int? take)
            where T : class, IInventorySpecific, new();

        /// <summary>
        /// Основной метод для получения различных метрик защитного оборудования
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<IEnumerable<T>> GetMetricsAsync<T>(MetricsRequest request)
            where T : class, IInventorySpecific, new();

        /// <summary>
        /// Осуществляет добавление последнего полученного пакета событий защитного оборудования
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items">Список последних событий</param>
        /// <returns></returns>
        Task InsertAsync<T>(T[] items)
            where T : class, IInventorySpecific, new();
    }
}
