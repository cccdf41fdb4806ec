using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.AspAdapter;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Xunit;

namespace Firefly.Tests;

/// <summary>Pieces of the service host (internal types, reached as the host builds them) on plain input.</summary>
public class FireflySrvHostTests
{
    static readonly System.Reflection.Assembly SrvHost = typeof(Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.MiddlewareChain).Assembly;

    [Fact]
    public void Hologram_configuration_lists_the_children_of_a_nested_section()
    {
        var descriptor = new ServiceDescriptor
        {
            Configurations = new()
            {
                ["Smtp"] = new ConfigEntry
                {
                    MemberName = "Smtp",
                    Members = new() { ["Host"] = new ConfigEntry { MemberName = "Host", IsDirectValue = true, Value = "mail.example" } },
                },
            },
        };
        var source = (IConfigurationSource)Activator.CreateInstance(SrvHost.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.HologramConfigurationSource", true)!, descriptor)!;
        var config = new ConfigurationBuilder().Add(source).Build();

        var child = Assert.Single(config.GetSection("Smtp").GetChildren());
        Assert.Equal("Host", child.Key);
        Assert.Equal("mail.example", child.Value);
    }

    [Fact]
    public void Dictionary_binder_keeps_the_last_value_of_a_repeated_key()
    {
        var int32Binder = Activator.CreateInstance(SrvHost.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.PrimitiveBinders.Int32Binder", true)!)!;
        var binder = (IModelBinder)Activator.CreateInstance(SrvHost.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders.DictionaryBinder`1", true)!.MakeGenericType(typeof(int)), int32Binder)!;

        object result = null!;
        Assert.True(binder.TryGetModelFromString(null!, null!, new StringValues(["a", "1", "b", "2", "a", "3"]), ref result));
        var dict = Assert.IsType<Dictionary<string, int>>(result);
        Assert.Equal(3, dict["a"]);
        Assert.Equal(2, dict["b"]);
    }

    [Fact]
    public async Task Ranged_send_of_a_large_file_ends_after_its_count()
    {
        var path = Path.GetTempFileName();
        await File.WriteAllBytesAsync(path, new byte[1024 * 1024]);
        var response = (HttpResponseWrapper)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(HttpResponseWrapper));
        typeof(HttpResponseWrapper).GetField(nameof(HttpResponseWrapper.PhotonResponse))!.SetValue(response, new PhotonActionResponse());
        var feature = (IHttpResponseBodyFeature)Activator.CreateInstance(typeof(HttpResponseWrapper).Assembly.GetType("Welbelio.Glow.SDK.AspAdapter.HttpResponseBodyFeatureAdapter", true)!, response)!;

        await feature.SendFileAsync(path, 100, 300 * 1024, default);

        await using var body = response.PhotonResponse.BodyStream;
        var sent = new MemoryStream();
        await body.CopyToAsync(sent);
        Assert.Equal(300 * 1024, sent.Length);
        File.Delete(path);
    }

    [Fact]
    public void Request_without_a_path_base_joins_base_and_path_with_one_slash()
    {
        var context = (IActionContext)Activator.CreateInstance(SrvHost.GetType("Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ActionContext", true)!, true)!;
        (context.Request, context.Response) = (new PhotonActionRequest { Path = new(["Greeting", "Status"]) }, new PhotonActionResponse());
        var request = context.GetHttpContext().Request;
        // As UriHelper.GetDisplayUrl and redirects join them: the two values' text, one after the other.
        Assert.Equal("/Greeting/Status", request.PathBase.Value + request.Path.Value);
    }
}
