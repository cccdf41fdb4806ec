/*
 * Defines the Fiber exception types: an abstract base that requires a fixed per-type label, an RPC
 * failure type, three narrower RPC failures for a missing response, a null queue message and a
 * timeout, and a separate invalid-peer error. Each label is a compile-time constant built from the
 * RPC label.
 */
using System;

namespace Welbelio.Glow.Fiber;

public abstract class FiberException : Exception {
  public FiberException() {
  }

  public FiberException(string message) : base(message) {
  }

  /// <summary>
  /// A fixed label for the exception type, kept apart from Message, which may also carry a queue
  /// name or caller text.
  /// </summary>
  public abstract string ExceptionFriendlyName { get; }
}

public class FiberRPCException : FiberException {
  public FiberRPCException() : base(FriendlyName) {
  }

  public FiberRPCException(string queue) : base($"{FriendlyName} ({queue})") {
  }
  public const string FriendlyName = "Fiber RPC call failed";
  public override string ExceptionFriendlyName => FriendlyName;
}

public class DeliveryFailedException : FiberRPCException {
  public DeliveryFailedException() : base(FriendlyName) {
  }

  public DeliveryFailedException(string queue) : base($"{FriendlyName} ({queue})") {
  }
  /// <summary>
  /// `new` hides the inherited constant, so an unqualified FriendlyName inside this class means
  /// this text. The parent text is reached through FiberRPCException.FriendlyName.
  /// </summary>
  public new const string FriendlyName = $"{FiberRPCException.FriendlyName} to get a response";
  public override string ExceptionFriendlyName => FriendlyName;
}

public class DeliveryFailed2Exception : DeliveryFailedException {
  public DeliveryFailed2Exception() : base(FriendlyName) {
  }

  public DeliveryFailed2Exception(string queue) : base($"{FriendlyName} ({queue})") {
  }
  public new const string FriendlyName = $"{FiberRPCException.FriendlyName} to get a proper response (null queueMsg)";
  public override string ExceptionFriendlyName => FriendlyName;
}

public class RPCTimeoutException : FiberRPCException {
  public RPCTimeoutException() : base(FriendlyName) {
  }

  public RPCTimeoutException(string queue) : base($"{FriendlyName} ({queue})") {
  }
  public new const string FriendlyName = $"{FiberRPCException.FriendlyName} timed-out";
  public override string ExceptionFriendlyName => FriendlyName;
}

public class InvalidPeerException : FiberException {
  /// <summary>
  /// The constructor does not use this label, so Message is only the text the caller passes.
  /// </summary>
  public const string FriendlyName = "Received response from invalid peer.";
  public override string ExceptionFriendlyName => FriendlyName;

  public InvalidPeerException(string message) : base(message) {
  }
}
