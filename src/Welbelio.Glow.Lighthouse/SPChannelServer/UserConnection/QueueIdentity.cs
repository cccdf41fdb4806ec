namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// The service name, queue (bucket) name and scope that address one app job queue or FSM bucket,
/// as the qSpace handlers read them from the database before calling the distributed managers.
/// </summary>
internal sealed record QueueIdentity<TServiceName, TQueueName, TScope>(TServiceName ServiceName, TQueueName QueueName, TScope Scope);
