// Stand-in for the product's SDK package: only the request members the library reads.
using System;

namespace Server.Helmets.Query.SDK.Models.Requests
{
    public interface ISpecificConditionRequest
    {
        long HelmetSerial { get; }

        DateTimeOffset To { get; }
    }

    public interface IGenericConditionRequest
    {
        long HelmetSerial { get; }

        DateTimeOffset To { get; }

        int[] TypesRange { get; }
    }

    public interface IEventsRequest
    {
        long Serial { get; }

        DateTimeOffset From { get; }

        DateTimeOffset To { get; }
    }

    public interface IGenericEventsRequest
    {
        long Serial { get; }

        DateTimeOffset From { get; }

        DateTimeOffset To { get; }

        int[] TypesRange { get; }
    }
}
