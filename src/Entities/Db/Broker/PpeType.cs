/*
 * Plain row naming a type within a company: Type is a bare int next to the Name, and the row has
 * created, updated and deleted times, each paired with the id that set it.
 */
using System;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class PpeType
    {
        public int Id { get; set; }
        
        public int CompanyId { get; set; }
        
        public int Type { get; set; }
        
        public string Name { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public int TrCreatorId { get; set; }
        
        public DateTimeOffset TrUpdated { get; set; }
        
        public int TrEditorId { get; set; }
        
        public DateTimeOffset TrDeleted { get; set; }
        
        public int TrDeleterId { get; set; }
    }
}
