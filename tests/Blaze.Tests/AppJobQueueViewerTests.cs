using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.Blaze.Components.AppJobs;
using Welbelio.Glow.SDK;
using Xunit;
using LRegistry = Welbelio.Glow.Lighthouse.Registry;
using static Lighthouse.Tests.BlazeTests;

namespace Lighthouse.Tests;

/// <summary>A queue's job view (AppJobQueueViewer) against the fixture's Lighthouse, rendered with Blazor's HtmlRenderer.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class AppJobQueueViewerTests(LighthouseFixture fx)
{
    [Fact]
    public async Task AppJobQueueViewer_ListsTheQueuesJobs()
    {
        var qs = LRegistry.QuantumSpaces2.TryGetOrDefault("default", null)!;
        var queue = "viewer" + Guid.NewGuid().ToString("N")[..6];
        // a pending job, added as the app bus's Add adds it
        var (added, message, jobId) = await LRegistry.AppDistributedJobs.Add(qs.Id, "viewersvc", queue,
            new AppJobDesc { JobType = AppJobTypes.OneTime, Serializer = AppDataSerializer.Json, RequestData = "{}"u8.ToArray(), Description = "viewer job" }, null, CancellationToken.None);
        Assert.True(added, message);
        var queueId = (await LRegistry.AppDistributedJobs.GetQueueMetadata(qs.Id, "viewersvc", queue, CancellationToken.None))!.Id;

        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);
        Assert.True(await manager.OpenQuantumSpace(qs.Id, CancellationToken.None));
        await using var renderer = new HtmlRenderer(new ServiceCollection().BuildServiceProvider(), NullLoggerFactory.Instance);
        var html = await renderer.Dispatcher.InvokeAsync(async () => (await renderer.RenderComponentAsync<AppJobQueueViewer>(ParameterView.FromDictionary(new Dictionary<string, object?>
        {
            ["BusyPage"] = new TestPage(), ["Channel"] = manager, ["QuantumSpaceId"] = qs.Id, ["QueueId"] = queueId,
        }))).ToHtmlString());
        Assert.Contains(jobId.ToString(), html);
        Assert.Contains("viewer job", html);
    }
}
