// Stand-in for the product's SDK package: the response interface that InventoryBleItem implements.
namespace Server.Helmets.Query.SDK.Models.Responses
{
    public interface IBleItemData
    {
    }
}
