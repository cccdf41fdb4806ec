namespace Welbelio.Glow.SDK;

/// <summary>
/// Id of an operation: calls that carry the same id belong together (sticky operations are
/// routed to the same service instance). A null or blank id is not valid; Invalid is that value.
/// </summary>
public readonly struct OperationId
{
    public static readonly OperationId Invalid = default;
    /// <summary>
    /// Sent in place of an id when a call belongs to no operation.
    /// </summary>
    public static readonly OperationId Noop = new("noop");

    public string? Id { get; }

    public OperationId(string? Id)
    {
        this.Id = Id;
    }

    public bool IsValid() => !string.IsNullOrWhiteSpace(Id);

    public static implicit operator OperationId(string? Id) => new(Id);

    public static implicit operator string?(OperationId operationId) => operationId.Id;

    public override string ToString() => Id ?? string.Empty;
}
