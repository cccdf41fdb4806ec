using System.Text.Json;
using Welbelio;
using Xunit;

namespace Foundation.Tests;

/// <summary>ToJSON of a thrown exception, as Lighthouse's ReportIncident sends it as an incident's data.</summary>
public sealed class ExceptionJsonTests
{
    [Fact]
    public void ToJSON_writes_a_thrown_exception()
    {
        Exception thrown;
        try { throw new InvalidOperationException("renewal failed", new TimeoutException("no answer")); }
        catch (Exception ex) { thrown = ex; }

        var json = JsonDocument.Parse(thrown.ToJSON()).RootElement;
        Assert.Equal("renewal failed", json.GetProperty("Message").GetString());
        Assert.Equal("no answer", json.GetProperty("InnerException").GetProperty("Message").GetString());
        Assert.Contains(nameof(ToJSON_writes_a_thrown_exception), json.GetProperty("StackTrace").GetString());
    }

    [Fact]
    public async Task ToJSON_writes_the_exception_of_a_cancelled_delay()
    {
        using var cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(10));
        var thrown = await Assert.ThrowsAsync<TaskCanceledException>(() => Task.Delay(TimeSpan.FromSeconds(120), cts.Token));

        var json = JsonDocument.Parse(thrown.ToJSON()).RootElement;
        Assert.Equal(thrown.Message, json.GetProperty("Message").GetString());
    }
}
