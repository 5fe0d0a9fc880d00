namespace Server.Helmets.StateProcessing.Repository.Abstract.Entities
{
    /// <summary>
    /// Reading of a sensor keyed by its type
    /// </summary>
    public interface IInventoryGeneric
    {
        int SensorIntType { get; }
    }
}
