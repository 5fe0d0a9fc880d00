/*
 * Links a parent company id to a child company id, with only TrCreated and TrCreatorId and no
 * update or delete fields.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class CompanyCompany
    {
        public int Id { get; set; }
        
        public int ParentId { get; set; }
        
        public int ChildId { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public int TrCreatorId { get; set; }
    }
}
