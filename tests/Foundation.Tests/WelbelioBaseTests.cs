using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Welbelio;
using Welbelio.ObjectRecycler.SimpleStrongObjectRecyclerCaches;
using Welbelio.Tools;
using Xunit;

namespace Foundation.Tests;

public class WelbelioBaseTests
{
    [Fact]
    public void Merged_percentiles_keep_the_smallest_P0()
    {
        var merged = new[] { new MetricsPercentiles1<uint>(5, 6, 7, 8, 9), new MetricsPercentiles1<uint>(3, 4, 5, 6, 7) }.Merge();

        Assert.Equal(3u, merged.P0);
        Assert.Equal(9u, merged.P100);
    }

    [Fact]
    public void LazyCacheWeak_get_after_set_returns_the_set_value()
    {
        var cache = new LazyCacheWeak<string, string>(GenerationFunction: (_, _) => "generated");
        Assert.Equal("generated", cache["key"]);

        cache["key"] = "set";

        Assert.Equal("set", cache["key"]);
    }

    [Fact]
    public void DateTimeConverter_reads_back_the_date_it_wrote()
    {
        var options = new JsonSerializerOptions { Converters = { new Welbelio.JsonConverters.DateTimeConverter() } };
        var written = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc).AddTicks(1234567);

        var read = JsonSerializer.Deserialize<DateTime>(JsonSerializer.Serialize(written, options), options);

        Assert.Equal(written, read);
        Assert.Equal(DateTimeKind.Utc, read.Kind);
    }

    [Fact]
    public void LatestSet_tells_whether_it_holds_an_item()
    {
        var set = new LatestSet<string>(2, StringComparer.OrdinalIgnoreCase);
        set.Add("a");
        set.Add("b");
        set.Add("c");

        Assert.True(set.Contains("C"));
        Assert.False(set.Contains("a"));
    }

    sealed class PooledItem { public int Size; }

    [Fact]
    public void Recycler_does_not_hand_out_objects_of_another_pool()
    {
        var small = new Constructor1_Disposable0_Resetter1<PooledItem>(() => new PooledItem { Size = 1 }, _ => { });
        var large = new Constructor1_Disposable0_Resetter1<PooledItem>(() => new PooledItem { Size = 2 }, _ => { });

        small.Recycle(small.GetRawObject());

        Assert.Equal(2, large.GetRawObject().Size);
    }

    [Fact]
    public async Task RunShellCommandAsync_returns_when_the_command_writes_much_to_stderr()
    {
        if (OperatingSystem.IsWindows())
            return;

        var (exitCode, output) = await VFTools.RunShellCommandAsync("sh", "-c \"yes error | head -n 50000 >&2; exit 3\"")
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(3, exitCode);
        Assert.StartsWith("error", output);
    }

    [Fact]
    public async Task ConsoleLogger_shows_a_string_given_to_an_at_placeholder()
    {
        var output = new StringWriter();
        Welbelio.ConsoleLogger.ConsoleWriter.SetOut(output);
        var logger = new Welbelio.ConsoleLogger.LoggerProvider().CreateLogger("Tests");

        logger.LogInformation("Greeted {@Name} today", "World");

        for (var until = DateTime.UtcNow.AddSeconds(10); !output.ToString().Contains("today") && DateTime.UtcNow < until;)
            await Task.Delay(50);
        Assert.Contains("Greeted World today", Regex.Replace(output.ToString(), "\x1b\\[[0-9;]*m", ""));
    }
}
