/*
 * Integration tests for the broker-table repositories against the shared ClickHouse server. Each
 * test seeds rows into one table, builds the repository on the fixture's settings, and checks
 * listing, sort order and the lookups. It also checks that rows whose TrDeleted lies in the past
 * drop out of lists and lookups, though GetByIdAsync still finds them. Each test keeps its ids in
 * its own block of a hundred (91xx, 92xx, 93xx, 94xx), and the assertions are written so that
 * other rows in the table don't upset them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Server.Helmets.StateProcessing.Repository.Concrete.Db.Broker;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    /// <summary>
    /// Joins the ClickHouse collection, so this class shares one ClickHouseFixture with the other
    /// database classes and xUnit doesn't run them in parallel. The trait lets a run filter these
    /// tests in or out.
    /// </summary>
    [Collection("ClickHouse"), Trait("Category", "ClickHouse")]
    public class BrokerRepositoriesTests(ClickHouseFixture db)
    {
        /// <summary>
        /// TrDeleted values: a row dated in the past counts as deleted, and a row dated in the
        /// future stays live.
        /// </summary>
        private static readonly DateTimeOffset Past = new(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);

        private static readonly DateTimeOffset Future = new(2100, 1, 1, 0, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// One ClickhouseRepository serves every seeding call. Each Seed call opens and disposes
        /// its own connection.
        /// </summary>
        private readonly ClickhouseRepository _repo = new(new ClickhouseHelper());

        /// <summary>
        /// Bulk-inserts the rows into the named table through the generic repository.
        /// </summary>
        private async Task Seed<T>(string table, params T[] rows) where T : class, new()
        {
            using var connection = ClickhouseConnection.GetConnection(db.Settings);
            await _repo.InsertAsync(connection, table, rows);
        }

        [Fact]
        public async Task LooksUpCompanies()
        {
            // Two companies share role 91 and are seeded out of name order, so the sorting can be
            // seen.
            await Seed("broker.Company",
                new Company { Id = 9101, Name = "Company B", RoleId = 91 },
                new Company { Id = 9102, Name = "Company A", RoleId = 91 },
                new Company { Id = 9103, Name = "Company C", RoleId = 92 });
            using var repo = new CompaniesRepository(db.Settings, _repo);

            // ListAsync orders by name: Company A (9102), then B (9101), then C (9103). The filter
            // keeps only this test's 91xx ids.
            Assert.Equal(new[] { 9102, 9101, 9103 }, (await repo.ListAsync()).Select(c => c.Id).Where(id => id / 100 == 91));
            Assert.Equal("Company B", (await repo.GetByIdAsync(9101)).Name);
            Assert.Equal(9102, (await repo.GetByNameAsync("Company A")).Id);
            // An unknown name gives null rather than an exception.
            Assert.Null(await repo.GetByNameAsync("No such company"));
            // Role 91 yields only its two companies, again in name order.
            Assert.Equal(new[] { 9102, 9101 }, (await repo.GetByRoleIdAsync(91)).Select(c => c.Id));
        }

        [Fact]
        public async Task LooksUpGeofencesWithFloorsAndPolygonsFromJson()
        {
            // Floors and Polygons are written as JSON strings through ClickHouse's {name:Type}
            // query parameters, which are filled from the dictionary.
            using (var connection = ClickhouseConnection.GetConnection(db.Settings))
                foreach (var (id, name) in new[] { (9201, "Gate"), (9202, "Yard") })
                    await connection.ExecuteAsync(
                        "INSERT INTO broker.Geofence (Id, Name, CompanyId, NeedDetectEntry, Floors, Polygons) " +
                        "SELECT {id:Int32}, {name:String}, 92, true, {floors:String}, {polygons:String}",
                        new Dictionary<string, object>
                        {
                            ["id"] = id, ["name"] = name, ["floors"] = "[1,2]", ["polygons"] = "[[[[1.5,2.5],[3,4],[5,6]]]]"
                        });
            using var repo = new GeofencesRepository(db.Settings, _repo);

            var gate = await repo.GetByIdAsync(9201);
            // The JSON text "[1,2]" comes back as short[] { 1, 2 }.
            Assert.Equal(new short[] { 1, 2 }, gate.Floors);
            // Polygons nest four deep (polygon, ring, point, pair of doubles). The first point
            // [1.5,2.5] becomes Tuple (1.5, 2.5), and the first ring holds three points.
            Assert.Equal(Tuple.Create(1.5, 2.5), gate.Polygons[0][0][0]);
            Assert.Equal(3, gate.Polygons[0][0].Length);
            Assert.True(gate.NeedDetectEntry);
            Assert.Contains(await repo.ListAsync(), g => g.Id == 9202);
            Assert.Equal(9202, (await repo.GetByNameAsync("Yard")).Id);
            // Both geofences of company 92 come back, Gate before Yard.
            Assert.Equal(new[] { "Gate", "Yard" }, (await repo.GetByCompanyIdAsync(92)).Select(g => g.Name));
        }

        [Fact]
        public async Task LooksUpHelmetsLeavingOutDeletedOnes()
        {
            // Helmet 9301 is dated 2100 and stays live; 9302 is dated 2020 and counts as deleted.
            await Seed("broker.Helmet",
                new Helmet { Id = 9301, Serial = 930001, Sim = 931001, MacAddress = 932001, TrDeleted = Future },
                new Helmet { Id = 9302, Serial = 930002, Sim = 931002, MacAddress = 932002, TrDeleted = Past });
            using var repo = new HelmetsRepository(db.Settings, _repo);

            // The assertions use Contains rather than equality because the table may also hold
            // rows from other runs.
            var listed = (await repo.ListAsync()).Select(h => h.Id).ToArray();
            Assert.Contains(9301, listed);
            Assert.DoesNotContain(9302, listed);
            Assert.Equal(9301, (await repo.GetBySerialAsync(930001)).Id);
            Assert.Equal(9301, (await repo.GetByMacAsync(932001)).Id);
            Assert.Equal(9301, (await repo.GetBySimAsync(931001)).Id);
            // The lookups by serial, MAC and SIM each skip the deleted helmet and give null.
            Assert.Null(await repo.GetBySerialAsync(930002));
            Assert.Null(await repo.GetByMacAsync(932002));
            Assert.Null(await repo.GetBySimAsync(931002));
            // GetByIdAsync alone still returns a deleted helmet.
            Assert.Equal(930002, (await repo.GetByIdAsync(9302)).Serial);
        }

        [Fact]
        public async Task LooksUpPpeTypesLeavingOutDeletedOnes()
        {
            // Both types belong to company 94: Visor is live and Old visor is deleted.
            await Seed("broker.PpeType",
                new PpeType { Id = 9401, CompanyId = 94, Name = "Visor", TrDeleted = Future },
                new PpeType { Id = 9402, CompanyId = 94, Name = "Old visor", TrDeleted = Past });
            using var repo = new PpeTypesRepository(db.Settings, _repo);

            var listed = (await repo.ListAsync()).Select(p => p.Id).ToArray();
            Assert.Contains(9401, listed);
            Assert.DoesNotContain(9402, listed);
            Assert.Equal(9401, (await repo.GetByNameAsync("Visor")).Id);
            // Lookup by name skips the deleted type, so it gives null.
            Assert.Null(await repo.GetByNameAsync("Old visor"));
            Assert.Equal(new[] { 9401 }, (await repo.GetByCompanyIdAsync(94)).Select(p => p.Id));
            // As with helmets, the lookup by id still finds the deleted type.
            Assert.Equal("Old visor", (await repo.GetByIdAsync(9402)).Name);
        }
    }
}
