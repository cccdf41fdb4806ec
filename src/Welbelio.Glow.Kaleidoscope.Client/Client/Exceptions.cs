/*
 * Declares an abstract client exception on top of FiberException plus four sealed subclasses; each
 * passes a fixed phrase, optionally extended with a name or reason, to the base constructor and
 * overrides ExceptionFriendlyName with a fixed label.
 */
using System.ComponentModel;

using Welbelio.Glow.Fiber;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class KaleidoscopeClientException : FiberException
{
	public KaleidoscopeClientException()
	{}
	public KaleidoscopeClientException(string message): base(message)
	{}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ExchangeNotFoundException : KaleidoscopeClientException
{
	/// <summary>
	/// Only the name constructor sets this; the parameterless one leaves it null.
	/// </summary>
	public readonly string ExchangeName;
	public override string ExceptionFriendlyName => "Exchange Not Found";
	public ExchangeNotFoundException()
		: base("Could not find exchange")
	{}
	/// <summary>
	/// Concatenating a null name yields an empty tail, giving "Could not find exchange " while
	/// ExchangeName stays null.
	/// </summary>
	public ExchangeNotFoundException(string name)
		: base("Could not find exchange " + name)
	{
		ExchangeName = name;
	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class BindingNotFoundException : KaleidoscopeClientException
{
	public readonly string BindingName;
	public override string ExceptionFriendlyName => "Binding Not Found";
	public BindingNotFoundException()
		: base("Could not find binding")
	{}
	public BindingNotFoundException(string name)
		: base("Could not find binding " + name)
	{
		BindingName = name;
	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class QueueNotFoundException : KaleidoscopeClientException
{
	/// <summary>
	/// As with the other name fields, this stays null unless the name constructor ran.
	/// </summary>
	public readonly string QueueName;
	public override string ExceptionFriendlyName => "Queue Not Found";
	public QueueNotFoundException()
		: base("Could not find queue")
	{}
	public QueueNotFoundException(string name)
		: base("Could not find queue " + name)
	{
		QueueName = name;
	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DeliveryFailedException : KaleidoscopeClientException
{
	public override string ExceptionFriendlyName => "Delivery Failed";
	public DeliveryFailedException()
		: base("Could not deliver message")
	{}
	/// <summary>
	/// The reason appears only inside the parenthesised message text, since no field keeps it.
	/// </summary>
	public DeliveryFailedException(string reason)
		: base("Could not deliver message (" + reason + ")")
	{}
}
