/*
 * Keeps the latest generic sensor reading in memory, keyed first by device serial and then by its
 * SensorIntType. SetCondition stores a reading unless the one already held for that key has a
 * later EventTime, and GetCondition reads back the requested types for one device. Both levels are
 * concurrent maps shared by every caller.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Mem;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Mem
{
    public class GenericSensorsRepository : IGenericSensorsRepository
    {
        private readonly ConcurrentDictionary<long, ConcurrentDictionary<int, object>> _index =
            new();
        
        public Dictionary<int, T> GetCondition<T>(IGenericConditionRequest request) where T : InventoryGeneric
        {
            // An unknown serial gives null, while a known serial with a null TypesRange gives an
            // empty dictionary.
            if (!_index.TryGetValue(request.HelmetSerial, out var sensors))
                return null;
            
            var result = new Dictionary<int, T>();
            
            if (request.TypesRange == null)
                return result;
            
            foreach (var sensorType in request.TypesRange)
            {
                // A type with no stored reading leaves value null, so the result still gets that
                // key, mapped to null.
                sensors.TryGetValue(sensorType, out var value);
                result[sensorType] = (T)value;
            }
            
            return result;
        }

        public void SetCondition<T>(T entity) where T : InventoryGeneric
        {
            // GetOrAdd keeps the inner map that another thread may have created first.
            if (!_index.TryGetValue(entity.Serial, out var sensors))
                sensors = _index.GetOrAdd(entity.Serial, new ConcurrentDictionary<int, object>());

            // Only a strictly later stored EventTime blocks the write; an equal time lets the new
            // reading replace the old one.
            if (sensors.TryGetValue(entity.SensorIntType, out var value))
                if (((T) value).EventTime > entity.EventTime)
                    return;
            
            sensors[entity.SensorIntType] = entity;
        }

        /// <summary>
        /// Makes sure the device has an entry and stores each reading by the rule of SetCondition(T).
        /// An empty dictionary throws on Value.
        /// </summary>
        public void SetCondition<T>(Dictionary<int, T> dict) where T : InventoryGeneric
        {
            var serial = dict.FirstOrDefault().Value.Serial;
            
            if (!_index.TryGetValue(serial, out var sensors))
                sensors = _index.GetOrAdd(serial, new ConcurrentDictionary<int, object>());

            // Each entity is stored under its own Serial, even where it differs from the serial
            // taken from the first entry.
            foreach (var entity in dict.Values)
                SetCondition(entity);
        }
    }
}
