using Server.Helmets.Query.SDK.Models.Requests;
using Server.Helmets.StateProcessing.Repository.Entities.Db.Inventory;

namespace Server.Helmets.StateProcessing.Repository.Abstract.Mem
{
    /// <summary>
    /// Latest reading per device and reading class
    /// </summary>
    public interface ISpecificSensorsRepository
    {
        T GetCondition<T>(ISpecificConditionRequest request) where T : InventorySpecific;

        void SetCondition<T>(T entity) where T : InventorySpecific;
    }
}
