using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db
{
    /// <summary>
    /// Интерфейс доступа к историческим данным для специфических датчиков оборудования
    /// </summary>
    public interface ISpecificSensorsRepository
    {
        /// <summary>
        /// Метод вывода текущего (актуального) состояния по запросу
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<T> GetConditionAsync<T>(ISpecificConditionRequest request) where T : class, IInventorySpecific, new();

        /// <summary>
        /// Основной метод для получения событий специфических датчиков
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<T[]> GetEventsAsync<T>(IEventsRequest request)
            where T : class, IInventorySpecific, new();

        /// <summary>
        /// Метод получения предыдущего события по заданному событию
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="curEvent"></param>
        /// <returns></returns>
        Task<T> GetPrevEventAsync<T>(T curEvent)
            where T : class, IInventorySpecific, new();
    }
}
