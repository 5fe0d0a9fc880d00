/*
 * Reads geofences from broker.Geofence through IClickhouseRepository over the inherited
 * connection. Every query selects the same columns and has the server turn the JSON text in Floors
 * and Polygons into typed arrays, so Geofence receives arrays rather than strings. The id and
 * company lookups append a filter to the shared constant, while listing and name lookup spell the
 * whole select out inline.
 */
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db.Broker
{
    public class GeofencesRepository : ClickhouseConnection, IGeofencesRepository
    {
        private const string table = "broker.Geofence";

        /// <summary>
        /// Floors becomes an Int16 array, and Polygons becomes arrays of arrays of arrays of
        /// (Float64, Float64) pairs.
        /// </summary>
        private const string query = @"
            SELECT Id, Name, CompanyId, Category, NeedDetectEntry, NeedDetectExit, TrOwnerId, TrEditorId, TrCreated, TrUpdated,
                   JSONExtract(Floors, 'Array(Int16)') AS Floors,
                   JSONExtract(Polygons, 'Array(Array(Array(Tuple(Float64, Float64))))') AS Polygons
              FROM " + table;

        private readonly IClickhouseRepository _repo;

        public GeofencesRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<Geofence>> ListAsync()
        {
            var query = $@"
            SELECT Id, Name, CompanyId, Category, NeedDetectEntry, NeedDetectExit, TrOwnerId, TrEditorId, TrCreated, TrUpdated,
                   JSONExtract(Floors, 'Array(Int16)') AS Floors,
                   JSONExtract(Polygons, 'Array(Array(Array(Tuple(Float64, Float64))))') AS Polygons
              FROM {table} ORDER BY Id";
            return await _repo.QueryAsync<Geofence>(connection, query, null);
        }

        public async Task<Geofence> GetByIdAsync(int id)
        {
            var query = GeofencesRepository.query + $@" WHERE Id={id}";
            // Returns null when no row has this id; if several rows did, only the first one
            // returned is kept.
            return (await _repo.QueryAsync<Geofence>(connection, query, null)).FirstOrDefault();
        }

        public async Task<Geofence> GetByNameAsync(string name)
        {
            var parameters = new Dictionary<string, object>
            {
                ["name"] = name
            };
            // The name is bound on the server as a String parameter; the doubled braces turn into
            // single ones after interpolation.
            var query = $@"
            SELECT Id, Name, CompanyId, Category, NeedDetectEntry, NeedDetectExit, TrOwnerId, TrEditorId, TrCreated, TrUpdated,
                   JSONExtract(Floors, 'Array(Int16)') AS Floors,
                   JSONExtract(Polygons, 'Array(Array(Array(Tuple(Float64, Float64))))') AS Polygons
              FROM {table} WHERE Name={{name:String}}";
            return (await _repo.QueryAsync<Geofence>(connection, query, parameters)).FirstOrDefault();
        }

        public async Task<IEnumerable<Geofence>> GetByCompanyIdAsync(int id)
        {
            // Appending to the constant keeps the same column list and JSON conversion; the
            // company's geofences come back ordered by Name.
            var query = GeofencesRepository.query + $@" WHERE CompanyId={id} ORDER BY Name";
            return await _repo.QueryAsync<Geofence>(connection, query, null);
        }
    }
}
