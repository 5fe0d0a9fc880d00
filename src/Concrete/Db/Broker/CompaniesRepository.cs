/*
 * Reads broker companies from the ClickHouse table broker.Company over the connection inherited
 * from ClickhouseConnection. Listing and name lookup go through IClickhouseRepository, while the
 * id and role lookups call Dapper directly on that connection. Every method only reads.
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
    public class CompaniesRepository : ClickhouseConnection, ICompaniesRepository
    {
        private const string table = "broker.Company";

        private const string query = "SELECT * FROM " + table;

        private readonly IClickhouseRepository _repo;

        public CompaniesRepository(ClickhouseSettings settings, IClickhouseRepository repo) : base(settings)
        {
            _repo = repo;
        }

        public async Task<IEnumerable<Company>> ListAsync()
        {
            var query = $@"SELECT * FROM {table} ORDER BY Name";
            return await _repo.QueryAsync<Company>(connection, query, null);
        }

        public async Task<Company> GetByIdAsync(int id)
        {
            // The local query hides the constant of the same name, so the constant is reached
            // through the class name. The int is written in as a number, e.g. id 7 gives SELECT *
            // FROM broker.Company WHERE Id=7.
            var query = CompaniesRepository.query + $@" WHERE Id={id}";
            return await connection.QueryFirstOrDefaultAsync<Company>(query);
        }

        public async Task<Company> GetByNameAsync(string name)
        {
            var parameters = new Dictionary<string, object>
            {
                ["name"] = name
            };
            // Doubled braces become single ones after interpolation, so the server receives WHERE
            // Name={name:String} and binds the name from the dictionary. When no row matches,
            // FirstOrDefault yields null.
            var query = $"SELECT * FROM {table} WHERE Name={{name:String}}";
            return (await _repo.QueryAsync<Company>(connection, query, parameters)).FirstOrDefault();
        }

        public async Task<IEnumerable<Company>> GetByRoleIdAsync(int roleId)
        {
            var query = CompaniesRepository.query + $@" WHERE RoleId={roleId} ORDER BY Name";
            return await connection.QueryAsync<Company>(query);
        }
    }
}
