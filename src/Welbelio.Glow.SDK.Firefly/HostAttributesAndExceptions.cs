// Attributes a service puts on its assembly, service class, modules and actions that the service
// host (Firefly.SrvHost.DotNet) reads, and the exceptions its app services throw.
using System;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// The action (or every action of the module, service or assembly) answers only while the given
/// boolean app feature flag is on.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
public sealed class AppFeatureFlagGateAttribute : Attribute
{
    public Type AppFeatureFlag { get; }

    public AppFeatureFlagGateAttribute(Type AppFeatureFlag) => this.AppFeatureFlag = AppFeatureFlag;
}

/// <summary>
/// The Content-Security-Policy header sent with the responses of the module or action.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class ContentSecurityPolicyAttribute : Attribute
{
    public string Policy { get; }

    public ContentSecurityPolicyAttribute(string Policy) => this.Policy = Policy;
}

/// <summary>
/// The largest request body, in bytes, the action (or module, or assembly) accepts.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class RequestSizeLimitAttribute : Attribute
{
    public long MaxSize { get; }

    public RequestSizeLimitAttribute(long MaxSize) => this.MaxSize = MaxSize;
}

/// <summary>
/// A OneOf result of the action is sent as the OneOf itself, not as the value it holds.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class DoNotCollapseOneOfResultAttribute : Attribute { }

/// <summary>
/// A ResultOf result of the action is sent as the ResultOf itself, not as the value it holds.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class DoNotCollapseResultOfAttribute : Attribute { }

/// <summary>
/// Repeated requests with the same idempotency key get the first response again. Expirations are
/// in minutes; 0 means none.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class IdempotentAttribute : Attribute
{
    public int SlidingExpiration { get; set; }
    public int AbsoluteExpiration { get; set; }
}

/// <summary>
/// The queue name of a job type, instead of the one made from its type name.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class AppJobQueueNameAttribute : Attribute
{
    public string QueueName { get; }

    public AppJobQueueNameAttribute(string QueueName) => this.QueueName = QueueName;
}

/// <summary>
/// An app job service request failed.
/// </summary>
public class AppJobException : Exception
{
    public AppJobException(string message) : base(message) { }
    public AppJobException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// A job could not be scheduled (added).
/// </summary>
public class AppJobScheduleException : AppJobException
{
    public AppJobScheduleException(string message) : base(message) { }
    public AppJobScheduleException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// Jobs could not be listed or counted.
/// </summary>
public class AppJobListException : AppJobException
{
    public AppJobListException(string message) : base(message) { }
    public AppJobListException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// An app mutex could not be locked or released.
/// </summary>
public class AppMutexLockFailedException : Exception
{
    public AppMutexLockFailedException(string message) : base(message) { }
    public AppMutexLockFailedException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// Thrown by a job worker to end its job as faulted (not retried).
/// </summary>
public class AppJobFaultedException : Exception
{
    public AppJobFaultedException(string message) : base(message) { }
    public AppJobFaultedException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// Thrown by a state machine worker to end its state machine as faulted.
/// </summary>
public class AppStateMachineFaultedException : Exception
{
    public AppStateMachineFaultedException(string message) : base(message) { }
    public AppStateMachineFaultedException(string message, Exception? innerException) : base(message, innerException) { }
}

/// <summary>
/// An expected failure of a host procedure (its message says which); not asserted as a bug.
/// </summary>
public class ProcedureFailedException : Exception
{
    public ProcedureFailedException(string message) : base(message) { }
}
