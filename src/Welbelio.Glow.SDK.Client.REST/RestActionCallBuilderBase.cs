/*
 * Wraps a delegate call into a builder for the REST client, and turns a response stream into an
 * asynchronous sequence of text or byte chunks. Each typed builder handles from one to nine
 * arguments, in a value-returning form and a void form. It takes the delegate's MethodInfo, the
 * declared argument types and the argument values, and forwards them with a call handler and an
 * operation id to a shared base constructor. The iterators read their stream in chunks of up to
 * 16384 bytes. They own the stream and dispose it when enumeration ends.
 */
#nullable enable

using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks.Sources;
using Polly;

namespace Welbelio.Glow.SDK.Client.REST;

/// <summary>
/// Extends the base builder contract with two ways to run the call: one blocks, the other returns a
/// ValueTask. Both take an optional failure callback that defaults to null.
/// </summary>
[HideApiDocumentation]
public interface IRestActionCallBuilderBase<TResp> : IActionCallBuilderBase<TResp>
{
	void CallInternal(OnActionFailedDelegateAsync? CB = null);
	/// <summary>
	/// The cancellation token defaults to none, so a caller that omits it cannot cancel the call
	/// through this parameter.
	/// </summary>
	ValueTask CallInternalAsync(OnActionFailedDelegateAsync? CB = null, CancellationToken cancellationToken = default);
}

/// <summary>
/// Builder for a one-argument function that returns TResp; it only adapts the typed delegate and
/// its argument to the base constructor.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	/// <summary>
	/// Only Action.Method reaches the base, not the delegate's target. The type array records
	/// declared generic types, not runtime types: with TArg1 = object and a string value,
	/// typeof(object) is stored. The null passed fourth is a base parameter that this form never
	/// sets.
	/// </summary>
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TResp> Action, TArg1 Arg1)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1)], [Arg1])
	{
	}
}

/// <summary>
/// Void counterpart of the one-argument builder. It uses a handler typed on object because there is
/// no response type to bind.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	/// <summary>
	/// Same mapping as the returning form: the method metadata, null, one declared type and one
	/// value.
	/// </summary>
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1> Action, TArg1 Arg1)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1)], [Arg1])
	{
	}
}

/// <summary>
/// Two-argument returning builder. Index i of the type array always pairs with index i of the value
/// array, in declaration order.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TResp> Action, TArg1 Arg1, TArg2 Arg2)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2)], [Arg1, Arg2])
	{
	}
}

/// <summary>
/// Two-argument void builder, built the same way as the returning form.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2> Action, TArg1 Arg1, TArg2 Arg2)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2)], [Arg1, Arg2])
	{
	}
}

/// <summary>
/// Three-argument returning builder. The arrays have three entries each, ordered as the delegate's
/// parameters.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3)], [Arg1, Arg2, Arg3])
	{
	}
}

/// <summary>
/// Three-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3)], [Arg1, Arg2, Arg3])
	{
	}
}

/// <summary>
/// Four-argument returning builder; the arrays grow by one entry per added generic argument.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4)], [Arg1, Arg2, Arg3, Arg4])
	{
	}
}

/// <summary>
/// Four-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4)], [Arg1, Arg2, Arg3, Arg4])
	{
	}
}

/// <summary>
/// Five-argument returning builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5)], [Arg1, Arg2, Arg3, Arg4, Arg5])
	{
	}
}

/// <summary>
/// Five-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5)], [Arg1, Arg2, Arg3, Arg4, Arg5])
	{
	}
}

/// <summary>
/// Six-argument returning builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6])
	{
	}
}

/// <summary>
/// Six-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6])
	{
	}
}

/// <summary>
/// Seven-argument returning builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7])
	{
	}
}

/// <summary>
/// Seven-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7])
	{
	}
}

/// <summary>
/// Eight-argument returning builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8])
	{
	}
}

/// <summary>
/// Eight-argument void builder.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8)], [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8])
	{
	}
}

/// <summary>
/// Nine-argument returning builder, the widest arity in this set.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallBuilder<TResp, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> : ActionCallBuilderBase<TResp>, IRestActionCallBuilder<TResp>
{
	internal ActionCallBuilder(CallHandlerDelegate<TResp> CallHandlerCB, OperationId OperationID, Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9)],
			   [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9])
	{
	}
}

/// <summary>
/// Nine-argument void builder; a null argument value is stored as null next to its declared type.
/// </summary>
[HideApiDocumentation]
public sealed class ActionCallVoidBuilder<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> : ActionCallVoidBuilder, IRestActionCallVoidBuilder
{
	internal ActionCallVoidBuilder(CallHandlerDelegate<object> CallHandlerCB, OperationId OperationID, Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action, TArg1 Arg1, TArg2 Arg2, TArg3 Arg3, TArg4 Arg4, TArg5 Arg5, TArg6 Arg6, TArg7 Arg7, TArg8 Arg8, TArg9 Arg9)
		: base(CallHandlerCB, OperationID, Action.Method, null, [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6), typeof(TArg7), typeof(TArg8), typeof(TArg9)],
			   [Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9])
	{
	}
}

/// <summary>
/// Common non-generic base for the stream iterators; it holds no state.
/// </summary>
internal abstract class AsyncIterator
{
	protected AsyncIterator()
	{
	}
}

/// <summary>
/// Binds a stream to an async sequence. Each concrete subclass defines how raw reads become
/// elements.
/// </summary>
internal abstract class AsyncIterator<T> : AsyncIterator, IAsyncEnumerable<T>
{
	/// <summary>
	/// Shared with subclasses; the enumerator takes ownership and disposes it, so each instance
	/// should be enumerated once.
	/// </summary>
	protected readonly Stream stream;

	public AsyncIterator(Stream stream)
	{
		this.stream = stream;
	}

	public abstract IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default);
}

internal sealed class AsyncIteratorString : AsyncIterator<string>
{
	public AsyncIteratorString(Stream stream) : base(stream)
	{
	}

	/// <summary>
	/// Reads raw bytes and decodes them as UTF-8, yielding one string per successful read.
	/// </summary>
	public override async IAsyncEnumerator<string> GetAsyncEnumerator(CancellationToken cancellationToken = new())
	{
		// A new buffer per enumeration, reused for every read within it.
		var buffer = new byte[16384];
		// The Decoder keeps partial byte sequences between calls. If a three-byte character is
		// split with two bytes at the end of one read, it holds them and emits the character after
		// the next read instead of garbling it.
		var decoder = Encoding.UTF8.GetDecoder();
		// Sized to the worst-case character count for a full buffer, so GetChars can never
		// overflow the array.
		var chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];

		// Disposes the stream when the loop finishes, throws, or the consumer disposes the
		// enumerator early.
		using var stream = this.stream;

		while (true)
		{
			// Checked before each read, so cancellation stops the sequence between chunks as well
			// as inside ReadAsync.
			cancellationToken.ThrowIfCancellationRequested();

			var bytes_read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
			// A read of zero bytes signals end of stream.
			if (bytes_read <= 0) break;
			// A chunk that holds only the start of a multi-byte character decodes to zero
			// characters, so an empty string can be yielded.
			var char_count = decoder.GetChars(buffer, 0, bytes_read, chars, 0);
			yield return new string(chars, 0, char_count);
		}

		// Flushing with true forces out any bytes still held. An incomplete trailing sequence
		// becomes the replacement character under the default Encoding.UTF8 fallback.
		var tail_count = decoder.GetChars(buffer, 0, 0, chars, 0, true);
		if (tail_count > 0)
			yield return new string(chars, 0, tail_count);
	}
}

/// <summary>
/// Yields the stream's raw bytes as arrays, one per successful read.
/// </summary>
internal sealed class AsyncIteratorByteArray : AsyncIterator<byte[]>
{
	public AsyncIteratorByteArray(Stream stream) : base(stream)
	{
	}

	public override async IAsyncEnumerator<byte[]> GetAsyncEnumerator(CancellationToken cancellationToken = new())
	{
		var buffer = new byte[16384];

		// Same ownership as the string iterator: the stream is disposed when enumeration ends or
		// is abandoned.
		using var stream = this.stream;

		while (true)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var bytes_read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
			// End of stream is the only exit besides cancellation or a read error.
			if (bytes_read <= 0) break;
			// Each chunk is copied into a new array sized to bytes_read, because the shared buffer
			// is overwritten by the next read. For example, a 20000-byte stream read fully yields
			// a 16384-byte array and then a 3616-byte array, and both stay valid.
			var buf = new byte[bytes_read];
			Buffer.BlockCopy(buffer, 0, buf, 0, bytes_read);
			yield return buf;
		}
	}
}
