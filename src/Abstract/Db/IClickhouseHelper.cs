using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using System.Collections.Generic;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Db
{
    /// <summary>
    /// Методы для работы со структурами-сущностями
    /// </summary>
    public interface IClickhouseHelper
    {
        /// <summary>
        /// Получение запроса DELETE для указанной таблицы
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        string GetDelete(string table);

        /// <summary>
        /// Получение запроса INSERT для указанной таблицы и параметров
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table"></param>
        /// <param name="excludedFields">Перечень исключаемых полей из структуры-сущности</param>
        /// <returns></returns>
        string GetInsert<T>(string table, List<string> excludedFields = null) where T : class, new();

        /// <summary>
        /// Возвращает список полей различных атрибутов
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="excludedFields">Перечень исключения</param>
        /// <returns></returns>
        IReadOnlyCollection<string> GetFields<T>(List<string> excludedFields = null) where T : class, new();

        /// <summary>
        /// Извлечение названия полей 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="excludedFields">Список исключения</param>
        /// <returns></returns>
        IEnumerable<string> GetNames<T>(List<string> excludedFields = null) where T : class, new();

        /// <summary>
        /// Возвращает список имен атрибутов сущности, обернутых в конструкцию экранирования, например: [Column_1], [Column_2], [Column_3]
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="excludedFields">Исключения</param>
        /// <returns></returns>
        string GetNamesEscaped<T>(List<string> excludedFields = null) where T : class, new();

        /// <summary>
        /// Возвращает список параметров сущности, обернутых в фигурные скобки, например: {p0}, {p1}, {p2}
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="excludedFields">Исключения</param>
        /// <returns></returns>
        string GetNamesParams<T>(List<string> excludedFields = null) where T : class, new();

        /// <summary>
        /// Возвращает список значений полей вставки для различных типов данных
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entities">Список объектов для добавления</param>
        /// <param name="excludedFields">Список полей исключения</param>
        /// <returns></returns>
        object[][] GetValues<T>(T[] entities, List<string> excludedFields = null) where T : class, new();
    }
}
