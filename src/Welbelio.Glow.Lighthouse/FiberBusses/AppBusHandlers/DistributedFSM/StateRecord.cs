namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedFSM
{
    /// <summary>
    /// One state row of a machine as GetFSM reads it from the database (its column values, in
    /// column order), before it is copied into the response's StateInfo list.
    /// </summary>
    internal sealed record StateRecord<TId, TState, TUserStateId, TCompleteFSM, TMaxRetries, TExecutionTimeMS, TParentRayId, TStatusPercentage, TStatusMessage, TFailures, TFailureMessage, TFailureException, TSerializer, TAddedAtTicks, TCompletedAtTicks, TRequestData, TResultData>(
        TId Id,
        TState State,
        TUserStateId UserStateId,
        TCompleteFSM CompleteFSM,
        TMaxRetries MaxRetries,
        TExecutionTimeMS ExecutionTimeMS,
        TParentRayId ParentRayId,
        TStatusPercentage StatusPercentage,
        TStatusMessage StatusMessage,
        TFailures Failures,
        TFailureMessage FailureMessage,
        TFailureException FailureException,
        TSerializer Serializer,
        TAddedAtTicks AddedAtTicks,
        TCompletedAtTicks CompletedAtTicks,
        TRequestData RequestData,
        TResultData ResultData);
}
