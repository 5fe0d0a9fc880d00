/*
 * Looks up helmets in broker.Helmet through IClickhouseRepository. A row counts as live while its
 * TrDeleted time is later than the server's now(). The list and the serial, MAC and SIM lookups
 * keep only live rows. The id lookup applies no such filter and can return a deleted helmet.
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
    public class HelmetsRepository : ClickhouseConnection, IHelmetsRepository
    {
        private const string table = "broker.Helmet";

        private const string query = "SELECT * FROM " + table;

        private readonly IClickhouseRepository _repo;

        public HelmetsRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<Helmet>> ListAsync()
        {
            // now() is evaluated by the ClickHouse server, so the cut-off follows the server
            // clock; rows are ordered by Serial.
            var query = $@"SELECT * FROM {table} WHERE TrDeleted>now() ORDER BY Serial";
            return await _repo.QueryAsync<Helmet>(connection, query, null);
        }

        public async Task<Helmet> GetByIdAsync(int id)
        {
            // The local query hides the constant of the same name, hence the class-qualified
            // reference.
            var query = HelmetsRepository.query + $@" WHERE Id={id}";
            return (await _repo.QueryAsync<Helmet>(connection, query, null)).FirstOrDefault();
        }

        public async Task<Helmet> GetByMacAsync(long mac)
        {
            // The long is written as a decimal literal, e.g. mac 255 gives WHERE MacAddress=255
            // AND TrDeleted>now(). When nothing matches, the result is null.
            var query = HelmetsRepository.query + $@" WHERE MacAddress={mac} AND TrDeleted>now()";
            return (await _repo.QueryAsync<Helmet>(connection, query, null)).FirstOrDefault();
        }

        public async Task<Helmet> GetBySerialAsync(long serial)
        {
            var query = HelmetsRepository.query + $@" WHERE Serial={serial} AND TrDeleted>now()";
            return (await _repo.QueryAsync<Helmet>(connection, query, null)).FirstOrDefault();
        }

        public async Task<Helmet> GetBySimAsync(long sim)
        {
            var query = HelmetsRepository.query + $@" WHERE Sim={sim} AND TrDeleted>now()";
            return (await _repo.QueryAsync<Helmet>(connection, query, null)).FirstOrDefault();
        }
    }
}
