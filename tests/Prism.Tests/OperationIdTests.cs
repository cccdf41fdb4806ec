using Welbelio.Glow.Prism;
using Welbelio.Glow.Prism.Types;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;
using Xunit;

namespace Prism.Tests;

/// <summary>
/// The operation id Prism puts in the photon request (PhotonActionRequest.OperationID): the service
/// host looks a request carrying one up among its running operations and answers "not found" when
/// it is unknown, so only a route flagged as an operation carries one; a plain action has none.
/// </summary>
[Collection("Prism")]
public sealed class OperationIdTests
{
    [Fact]
    public void Only_an_operation_route_carries_an_operation_id()
    {
        var qs = PrismEnv.NewQuantumSpace(7101, "operation.test");
        var schema = new Schema
        {
            Services =
            [
                new ServiceDescriptor
                {
                    Name = "Jobs",
                    Modules = [new ModuleDescriptor { Name = "Export" }],
                    RestRoutes =
                    [
                        new RestRoute { ServiceName = "Jobs", ModuleName = "Export", ActionName = "Status", Method = Methods.GET },
                        new RestRoute { ServiceName = "Jobs", ModuleName = "Export", ActionName = "Run", Method = Methods.POST, Flags = RestRoute.ActionFlags.IsOperation },
                    ],
                },
            ],
        };
        Assert.True(qs.RESTHookRouter.SetSchema("Jobs", 1, 1, schema));

        Assert.Equal("Status", Route(qs, "/jobs/export/status", Methods.GET, out var plainOperationId)?.ActionName);
        Assert.Null(plainOperationId);

        Assert.Equal("Run", Route(qs, "/jobs/export/run", Methods.POST, out var operationId)?.ActionName);
        Assert.False(string.IsNullOrEmpty(operationId));
    }

    static RestRoute? Route(QuantumSpaceInfo qs, string path, Methods method, out string operationId)
    {
        var url = new Uri2("http", "operation.test", 80, path, null);
        StringSplitQueue.Reader args = default;
        return Helpers.GetHookFromUri(ref qs, ref url, method, Methods.NONE, null, ref args,
            new Microsoft.AspNetCore.Http.HeaderDictionary(),
            out _, out _, out _, out _, out operationId, out _, out _, out _, out _);
    }
}
