/*
 * Plain row for a device: a long Serial of the same type as the serial keys of the in-memory
 * repositories, a name, Sim and MacAddress numbers, a HelmetType, and created, updated and deleted
 * fields with the ids that set them.
 */
using System;
using Server.Helmets.Query.SDK.Enums;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class Helmet
    {
        public int Id { get; set; }

        public long Serial { get; set; }
        
        public string Name { get; set; }

        public long Sim { get; set; }

        public HelmetType TypeId { get; set; }

        public long MacAddress { get; set; }

        public int TrCreatorId { get; set; }
        
        public int TrEditorId { get; set; }

        public int TrDeleterId { get; set; }

        public DateTimeOffset TrCreated { get; set; }

        public DateTimeOffset TrUpdated { get; set; }

        public DateTimeOffset TrDeleted { get; set; }
    }
}
