using Microsoft.Extensions.Options;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Xunit;

namespace Sdk.Tests;

/// <summary>The SDK's ModelValidator on a dictionary parameter whose values carry validation attributes.</summary>
public class FireflyValidationTests
{
    private static readonly ModelValidator Validator = new(null!, null!, Options.Create(new ModelValidatorOptions()));

    [Fact]
    public async Task Reports_An_Invalid_Dictionary_Value()
    {
        var errors = new List<ModelValidationResults.Result>();
        var model = new Dictionary<string, AddressModel> { ["home"] = new AddressModel { City = "Graz" }, ["work"] = new AddressModel() };
        Assert.False(await Validator.ValidateAsync("addresses", model, errors, null));
        Assert.Contains(errors, e => e.Path == "addresses[1].Value" && e.MemberNames!.SequenceEqual(["City"]));
    }
}
