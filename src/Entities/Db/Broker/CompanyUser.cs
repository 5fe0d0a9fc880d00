/*
 * Ties a user id to a company id, carrying only TrCreated and TrCreatorId beside its own id.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class CompanyUser
    {
        public int Id { get; set; }
        
        public int CompanyId { get; set; }
        
        public int UserId { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public int TrCreatorId { get; set; }
    }
}
