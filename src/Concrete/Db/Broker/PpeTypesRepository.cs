/*
 * Reads protective equipment types from broker.PpeType through IClickhouseRepository. Every query
 * except the id lookup keeps only rows whose TrDeleted lies after a now value. That value is taken
 * from the application clock (DateTimeOffset.UtcNow) and bound as a UTC DateTime64 parameter with
 * millisecond precision.
 */
using Dapper;
using Server.Helmets.StateProcessing.Repository.Abstract.Db;
using Server.Helmets.StateProcessing.Repository.Abstract.Db.Broker;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db.Broker
{
    public class PpeTypesRepository : ClickhouseConnection, IPpeTypesRepository
    {
        private const string table = "broker.PpeType";

        private const string query = "SELECT * FROM " + table;

        private readonly IClickhouseRepository _repo;

        public PpeTypesRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<PpeType>> ListAsync()
        {
            var parameters = new Dictionary<string, object>
            {
                ["now"] = DateTimeOffset.UtcNow
            };
            // Because now is a typed parameter, the cut-off follows the application's UTC time at
            // millisecond precision rather than the server clock; rows are ordered by Id.
            var query = $@"SELECT * FROM {table} WHERE TrDeleted>{{now:DateTime64(3, 'UTC')}} ORDER BY Id";
            return await _repo.QueryAsync<PpeType>(connection, query, parameters);
        }

        public async Task<PpeType> GetByIdAsync(int id)
        {
            // No TrDeleted filter is applied here, so a type marked deleted is still returned by
            // id. An absent id gives null.
            var query = PpeTypesRepository.query + $@" WHERE Id={id}";
            return (await _repo.QueryAsync<PpeType>(connection, query, null)).FirstOrDefault();
        }

        public async Task<PpeType> GetByNameAsync(string name)
        {
            var parameters = new Dictionary<string, object>
            {
                ["name"] = name,
                ["now"] = DateTimeOffset.UtcNow
            };
            var query = $@"SELECT * FROM {table} WHERE Name={{name:String}} AND TrDeleted>{{now:DateTime64(3, 'UTC')}}";
            return (await _repo.QueryAsync<PpeType>(connection, query, parameters)).FirstOrDefault();
        }

        public async Task<IEnumerable<PpeType>> GetByCompanyIdAsync(int id)
        {
            var parameters = new Dictionary<string, object>
            {
                ["id"] = id,
                ["now"] = DateTimeOffset.UtcNow
            };
            // The company id is bound as an Int32 parameter instead of being interpolated; rows
            // come back ordered by Name.
            var query = $@"SELECT * FROM {table} WHERE CompanyId={{id:Int32}} AND TrDeleted>{{now: DateTime64(3, 'UTC')}} ORDER BY Name";
            return await _repo.QueryAsync<PpeType>(connection, query, parameters);
        }
    }
}
