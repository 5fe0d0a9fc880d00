/*
 * Reads per-sensor-type inventory data for one helmet through the state repository. Each
 * MetricsRequest is narrowed by a SensorIntType condition placed in its Where text, and results
 * are keyed by sensor type. The open connection is inherited from the base class, but every read
 * here goes through the state repository.
 */
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using Server.Helmets.StateProcessing.Repository.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public class GenericSensorsRepository : ClickhouseConnection, IGenericSensorsRepository
    {
        private readonly IStateRepository _stateRepo;

        public GenericSensorsRepository(
            ClickhouseSettings settings,
            IStateRepository stateRepo) : base(settings)
        {
            _stateRepo = stateRepo;
        }

        /// <summary>
        /// Makes one query per type, each asking for the single newest record up to To. It returns
        /// null when TypesRange is null or when no type found a record; otherwise types without
        /// data map to null. For example, types 1 and 2 where only type 2 has data give {1: null,
        /// 2: record}.
        /// </summary>
        public async Task<Dictionary<int, T>> GetConditionAsync<T>(IGenericConditionRequest request) where T : class, IInventorySpecific, IInventoryGeneric, new()
        {
            var res = new Dictionary<int, T>();
            if (request.TypesRange == null)
                return null;
            var hasData = false;
            var metricsRequest = new MetricsRequest
            {
                Serial = request.HelmetSerial,
                To = request.To,
                OrderBy = "EventTime DESC",
                Take = 1
            };

            // The same request object is reused, so each pass overwrites Where with that type's
            // condition.
            foreach (var type in request.TypesRange)
            {
                metricsRequest.Where = $" AND SensorIntType={type}";
                var data = await _stateRepo.GetMetricsAsync<T>(metricsRequest);
                res[type] = data.FirstOrDefault();
                if (!hasData)
                    hasData = res[type] != null;
            }

            return hasData ? res : null;
        }

        /// <summary>
        /// A null or empty TypesRange gives an empty dictionary, not null. A single query fetches
        /// events for all types, with To moved back one millisecond.
        /// </summary>
        public async Task<Dictionary<int, List<T>>> GetEventsAsync<T>(IGenericEventsRequest request) where T : class, IInventorySpecific, IInventoryGeneric, new()
        {
            var res = new Dictionary<int, List<T>>();
            if (request.TypesRange == null || request.TypesRange.Length == 0)
                return res;

            // Types 1, 2 and 3 give "1,2,3", which goes into "IN (...)" as the list of types.
            var sTypes = string.Join(",", request.TypesRange.Select(x => x.ToString()));
            // Every requested type gets a list first, so types with no events still appear with an
            // empty list, and each returned event finds a list to join.
            foreach (var type in request.TypesRange)
                res[type] = new List<T>();
            var events = await _stateRepo.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = request.Serial,
                From = request.From,
                To = request.To.AddMilliseconds(-1),
                Where = $" AND SensorIntType IN ({sTypes})"
            });
            foreach (var eventItem in events)
            {
                res[eventItem.SensorIntType].Add(eventItem);
            }
            return res;
        }

        /// <summary>
        /// Finds the newest record for the same serial and sensor type stamped at least one
        /// millisecond before this event. Returns null when there is none.
        /// </summary>
        public async Task<T> GetPrevEventAsync<T>(T curEvent) where T : class, IInventorySpecific, IInventoryGeneric, new()
        {
            var events = await _stateRepo.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = curEvent.Serial,
                To = curEvent.EventTime.AddMilliseconds(-1),
                Where = $" AND SensorIntType={curEvent.SensorIntType}",
                OrderBy = "EventTime DESC",
                Take = 1
            });
            return events.FirstOrDefault();
        }
    }
}
