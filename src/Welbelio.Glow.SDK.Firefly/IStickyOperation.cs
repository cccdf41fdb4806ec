/*
 * Exposes a sticky operation's own id, its parent's id and a completion flag.
 */
namespace Welbelio.Glow.SDK.Firefly;
public interface IStickyOperation
{
	Welbelio.Glow.SDK.OperationId ParentOperationId { get; }
	Welbelio.Glow.SDK.OperationId Id { get; }
	bool OperationCompleted { get; }
}
