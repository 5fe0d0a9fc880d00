using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db
{
    /// <summary>
    /// Интерфейс доступа к историческим данным для универсальных датчиков оборудования
    /// </summary>
    public interface IGenericSensorsRepository
    {
        /// <summary>
        /// Метод вывода текущего (актуального) состояния по запросу
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<Dictionary<int, T>> GetConditionAsync<T>(IGenericConditionRequest request) where T : class, IInventorySpecific, IInventoryGeneric, new();

        /// <summary>
        /// Основной метод для получения событий универсальных датчиков
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<Dictionary<int, List<T>>> GetEventsAsync<T>(IGenericEventsRequest request)
            where T : class, IInventorySpecific, IInventoryGeneric, new();

        /// <summary>
        /// Метод получения предыдущего события по заданному событию
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="curEvent"></param>
        /// <returns></returns>
        Task<T> GetPrevEventAsync<T>(T curEvent)
            where T : class, IInventorySpecific, IInventoryGeneric, new();
    }
}
