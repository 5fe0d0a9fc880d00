/*
 * Declares an empty interface that adds no members to its implementers.
 */
namespace Server.Helmets.StateProcessing.Repository.Abstract.Entities
{
    public interface IInventoryAngle
    {
    }
}
