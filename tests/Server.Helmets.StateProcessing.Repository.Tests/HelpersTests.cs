/*
 * Unit tests that need no database. They cover the SQL text and values that ClickhouseHelper
 * builds, the sorting by property-name strings, the Hash of BleItemRequest, and the maps from
 * entity class name to event or scan type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server.Helmets.Query.SDK.Enums;
using Server.Helmets.StateProcessing.Repository.Concrete.Db;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Broker;
using Server.Helmets.StateProcessing.Repository.Extensions;
using Server.Helmets.StateProcessing.Repository.Models;
using Xunit;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    public class HelpersTests
    {
        private static readonly DateTimeOffset T0 = new(2026, 3, 1, 10, 0, 0, TimeSpan.Zero);

        [Fact]
        public void ClickhouseHelperBuildsSqlAndValuesInPropertyOrder()
        {
            var helper = new ClickhouseHelper();
            var company = new Company { Id = 7, Name = "Acme", RoleId = 2, TrCreated = T0, TrUpdated = T0, TrCreatorId = 3, TrEditorId = 4 };

            // Columns and @-parameters follow the declaration order of Company's properties, from
            // Id to TrEditorId.
            Assert.Equal("INSERT INTO broker.Company (Id,Name,RoleId,TrCreated,TrUpdated,TrCreatorId,TrEditorId) " +
                "VALUES (@Id,@Name,@RoleId,@TrCreated,@TrUpdated,@TrCreatorId,@TrEditorId)", helper.GetInsert<Company>("broker.Company"));
            // GetFields leaves out the excluded names and keeps the remaining columns in order.
            Assert.Equal(new[] { "Id", "RoleId", "TrCreated", "TrUpdated", "TrCreatorId", "TrEditorId" },
                helper.GetFields<Company>(new List<string> { "Name" }));
            // GetValues gives one object array per entity, in the same column order.
            Assert.Equal(new object[] { 7, "Acme", 2, T0, T0, 3, 4 }, helper.GetValues(new[] { company }).Single());
            // Empty input gives null, not an empty sequence.
            Assert.Null(helper.GetValues(Array.Empty<Company>()));
            // The statement has no WHERE clause, so it targets every row of the table.
            Assert.Equal("DELETE FROM broker.Company", helper.GetDelete("broker.Company"));
        }

        [Fact]
        public void LinqExtensionSortsByPropertyNames()
        {
            var companies = new[]
            {
                new Company { Id = 1, Name = "B", RoleId = 1 },
                new Company { Id = 2, Name = "A", RoleId = 2 },
                new Company { Id = 3, Name = "C", RoleId = 2 }
            }.AsQueryable();

            // With false the sort is descending. Role 2 comes first with C (Id 3) before A (Id 2),
            // then role 1 (Id 1), giving 3, 2, 1.
            var sorted = companies.OrderBy("RoleId", false).ThenBy("Name", false);

            Assert.Equal(new[] { 3, 2, 1 }, sorted.Select(c => c.Id));
        }

        [Fact]
        public void BleItemRequestHashHasMinutePrecisionAndEmptySegments()
        {
            // From is 10:00:59 but the hash shows 1000, so seconds are dropped. Each time is
            // written as yyMMddHHmm, and the parts are From, To and Take joined by dashes.
            var request = new BleItemRequest { From = T0.AddSeconds(59), To = T0.AddHours(1), Take = 50 };

            Assert.Equal("2603011000-2603011100-50", request.Hash());
            // Unset From and To leave empty segments, so only the two dashes and Take remain.
            Assert.Equal("--50", new BleItemRequest { Take = 50 }.Hash());
        }

        [Fact]
        public void EntityTypeMapsNameTheirTypes()
        {
            // Both maps are keyed by the entity class name as a string.
            Assert.Equal(EventType.Battery, EventTypeByPartitionTypeHelper.Index["InventoryBattery"]);
            Assert.Equal(ScanType.BleItem, ScanTypeByPartitionTypeHelper.Index["InventoryBleItem"]);
        }
    }
}
