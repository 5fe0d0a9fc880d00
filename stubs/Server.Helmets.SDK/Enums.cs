// Stand-in for the product's SDK package: only the enums and members the library uses.
namespace Server.Helmets.Query.SDK.Enums
{
    public enum EventType
    {
        Battery
    }

    public enum ScanType
    {
        BleItem
    }

    public enum ChargeState
    {
    }

    public enum MotionState
    {
    }

    public enum HelmetType
    {
    }

    public enum InvalidationType
    {
    }
}
