/*
 * Ties a helmet id to a company id with creation and deletion fields; TrDeleted is a non-nullable
 * DateTimeOffset, so an unset one holds its default value.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class CompanyHelmet
    {
        public int Id { get; set; }
        
        public int CompanyId { get; set; }
        
        public int HelmetId { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public DateTimeOffset TrDeleted { get; set; }
        
        public int TrCreatorId { get; set; }
        
        public int TrDeleterId { get; set; }
    }
}
