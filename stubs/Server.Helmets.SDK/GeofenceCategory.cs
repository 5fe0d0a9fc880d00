// Stand-in for the product's broker SDK package: the type of Geofence.Category.
namespace Server.Helmets.Broker.SDK.Models.Responses.Customer
{
    public enum GeofenceCategory
    {
    }
}
