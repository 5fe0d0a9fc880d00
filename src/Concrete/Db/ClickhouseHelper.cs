/*
 * Turns an entity type's public properties into the parts of a ClickHouse statement: column names,
 * "@name" parameters, an INSERT text and rows of values. Names and values both come from
 * PropertiesInfo and pass the same excluded-name filter, so both follow the same property order
 * and each value stays lined up with its column.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public class ClickhouseHelper : IClickhouseHelper
    {
        /// <summary>
        /// Properties are read from a fresh instance, which is why T needs the new() constraint. A
        /// null exclusion list excludes nothing.
        /// </summary>
        public IEnumerable<string> GetNames<T>(List<string> excludedFields = null) where T : class, new()
        {
            var localExcludedFields = excludedFields ?? new List<string>();

            return PropertiesInfo.Get(new T())
                .Where(m => !localExcludedFields.Contains(m.Name))
                .Select(m => m.Name ?? "");
        }

        public string GetNamesEscaped<T>(List<string> excludedFields = null) where T : class, new()
        {
            return string.Join(',', GetNames<T>(excludedFields));
        }

        public string GetNamesParams<T>(List<string> excludedFields = null) where T : class, new()
        {
            var locExcludedFields = excludedFields ?? new List<string>();
            var names = new List<string>();
            foreach (var name in GetNames<T>(locExcludedFields))
            {
                names.Add($"@{name}");
            }

            return string.Join(',', names);
        }

        /// <summary>
        /// Null or empty input gives null rather than an empty array. Otherwise it returns one
        /// object array per entity, in entity order.
        /// </summary>
        public object[][] GetValues<T>(T[] entities, List<string> excludedFields = null) where T : class, new()
        {
            if (entities == null || entities.Length == 0)
                return null;

            var locExcludedFields = excludedFields ?? new List<string>();
            var values = new List<object[]>();
            foreach (var entity in entities)
            {
                values.Add(GetValue(entity, locExcludedFields));
            }

            return values.ToArray();
        }

        private object[] GetValue<T>(T entity, List<string> excludedFields) where T : class, new()
        {
            var values = new List<object>();
            foreach (var property in PropertiesInfo.Get(entity)
                .Where(m => !excludedFields.Contains(m.Name)))
            {
                values.Add(property.GetValue(entity));
            }

            return values.ToArray();
        }

        public string GetInsert<T>(string table, List<string> excludedFields = null) where T : class, new()
        {
            return $"INSERT INTO {table} ({GetNamesEscaped<T>(excludedFields)}) VALUES ({GetNamesParams<T>(excludedFields)})";
        }

        public string GetDelete(string table)
        {
            return $"DELETE FROM {table}";
        }

        /// <summary>
        /// The names are materialised into a read-only list, which the bulk insert uses as its
        /// column names.
        /// </summary>
        public IReadOnlyCollection<string> GetFields<T>(List<string> excludedFields = null) where T : class, new()
        {
            return GetNames<T>(excludedFields).ToList().AsReadOnly();
        }
    }
}
