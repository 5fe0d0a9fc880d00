/*
 * Plain row for a named area of a company, with a category, flags for detecting entry and exit, a
 * Floors list, polygon data and owner, editor and time fields.
 */
using System;
using Server.Helmets.Broker.SDK.Models.Responses.Customer;

namespace Server.Helmets.StateProcessing.Repository.Entities.Db.Broker
{
    public class Geofence
    {
        public int Id { get; set; }
        
        public string Name { get; set; }
        
        public int CompanyId { get; set; }
        
        public GeofenceCategory Category { get; set; }
        
        public bool NeedDetectEntry { get; set; }

        public bool NeedDetectExit { get; set; }

        public short[] Floors { get; set; }

        /// <summary>
        /// Each innermost element is a Tuple of two doubles, nested three arrays deep.
        /// </summary>
        public Tuple<double, double>[][][] Polygons { get; set; }
        
        public int TrOwnerId { get; set; }
        
        public int TrEditorId { get; set; }
        
        public DateTimeOffset TrCreated { get; set; }
        
        public DateTimeOffset TrUpdated { get; set; }
    }
}
