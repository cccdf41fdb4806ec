using System.ComponentModel.DataAnnotations;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

namespace ExampleService.Modules;

public sealed class GreetingRequest
{
    [Required, StringLength(40)] public string? Name { get; set; }
    public string? Language { get; set; }
}

public sealed class Greeting
{
    public string Text { get; set; } = "";
    public int Number { get; set; }
}

public sealed class GreetingStatus
{
    public string? Service { get; set; }
    public string? Module { get; set; }
    public int Greeted { get; set; }
}

/// <summary>
/// Module "Greeting" (the host drops the "ExampleService.Modules." prefix and the "Module"
/// suffix). Its actions are the public methods marked [Action]: POST Greeting/Hello, GET
/// Greeting/Status and GET Greeting/Find?name=...
/// </summary>
public sealed class GreetingModule : FireflyModule
{
    private static int greeted;

    /// <summary>Takes a model from the body; the host validates it before the call.</summary>
    [Action(Methods.POST)]
    public Greeting Hello(GreetingRequest request)
    {
        var text = request.Language == "de" ? "Hallo, " : "Hello, ";
        return new Greeting { Text = text + request.Name, Number = Interlocked.Increment(ref greeted) };
    }

    /// <summary>Returns a model.</summary>
    [Action(Methods.GET)]
    public Task<GreetingStatus> Status()
        => Task.FromResult(new GreetingStatus { Service = ServiceName, Module = ModuleName, Greeted = greeted });

    /// <summary>A plain query parameter; an unknown name answers 404.</summary>
    [Action(Methods.GET)]
    public Greeting Find(string name)
        => string.Equals(name, "world", StringComparison.OrdinalIgnoreCase)
            ? new Greeting { Text = "Hello, world" }
            : throw PhotonException.NotFound.WithMessage("No greeting for '" + name + "'");
}
