/*
 * Reads inventory records of one entity type for one helmet through the state repository. Unlike
 * the generic variant, it adds no sensor-type condition. Each read builds a MetricsRequest with
 * serial, time bounds, sort order and, where needed, a one-row limit.
 */
using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Inventory;
using Server.Helmets.StateProcessing.Repository.Abstract.Entities;
using Server.Helmets.StateProcessing.Repository.Models;
using System.Linq;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    public class SpecificSensorsRepository : ClickhouseConnection, ISpecificSensorsRepository
    {
        private readonly IStateRepository _stateRepo;

        public SpecificSensorsRepository(
            ClickhouseSettings settings,
            IStateRepository stateRepo) : base(settings)
        {
            _stateRepo = stateRepo;
        }

        /// <summary>
        /// From is left null, so there is no lower bound. The result is the newest record up to To,
        /// or null when there is none.
        /// </summary>
        public async Task<T> GetConditionAsync<T>(ISpecificConditionRequest request) where T : class, IInventorySpecific, new()
        {
            var data = await _stateRepo.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = request.HelmetSerial,
                From = null,
                To = request.To,
                Take = 1,
                OrderBy = "EventTime DESC"
            });
            return data.FirstOrDefault();
        }

        /// <summary>
        /// Events come back oldest first and are copied into an array. To is moved back one
        /// millisecond before the query.
        /// </summary>
        public async Task<T[]> GetEventsAsync<T>(IEventsRequest request) where T : class, IInventorySpecific, new()
        {
            return (await _stateRepo.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = request.Serial,
                From = request.From,
                To = request.To.AddMilliseconds(-1),
                OrderBy = "EventTime ASC"
            })).ToArray();
        }

        /// <summary>
        /// Finds the newest record for the same serial stamped at least one millisecond before this
        /// event. Returns null when there is none.
        /// </summary>
        public async Task<T> GetPrevEventAsync<T>(T curEvent) where T : class, IInventorySpecific, new()
        {
            var events = await _stateRepo.GetMetricsAsync<T>(new MetricsRequest
            {
                Serial = curEvent.Serial,
                To = curEvent.EventTime.AddMilliseconds(-1),
                Take = 1,
                OrderBy = "EventTime DESC"
            });
            return events.FirstOrDefault();
        }
    }
}
