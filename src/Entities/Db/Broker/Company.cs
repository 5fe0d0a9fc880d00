/*
 * Plain row for a company: an id, a name, a role id, TrCreated and TrUpdated times, and the ids in
 * TrCreatorId and TrEditorId.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class Company
    {
        public int Id { get; set; }
        
        public string Name { get; set; }
        
        public int RoleId { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public DateTimeOffset TrUpdated { get; set; }
        
        public int TrCreatorId { get; set; }
        
        public int TrEditorId { get; set; }
    }
}
