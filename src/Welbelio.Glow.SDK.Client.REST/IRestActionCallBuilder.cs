namespace Welbelio.Glow.SDK.Client.REST;

/// <summary>
/// Builder for calls with a result: the REST settings of IRestActionCallBuilderBase, awaited for a
/// TResp.
/// </summary>
public interface IRestActionCallBuilder<TResp> : IRestActionCallBuilderBase<TResp>
{
}
