using System;
using Server.Helmets.Query.SDK.Models.Requests;

namespace Server.Helmets.StateProcessing.Repository.Tests
{
    /// <summary>
    /// The request the SDK's callers hand in, in each of its forms.
    /// </summary>
    public record Request(long Serial, DateTimeOffset To, DateTimeOffset From = default, params int[] TypesRange)
        : ISpecificConditionRequest, IGenericConditionRequest, IEventsRequest, IGenericEventsRequest
    {
        public long HelmetSerial => Serial;
    }
}
