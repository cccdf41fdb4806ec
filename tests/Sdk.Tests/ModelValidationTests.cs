using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Options;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Xunit;

namespace Sdk.Tests;

public sealed class SignupModel
{
    [Required] public string? Name { get; set; }
    [Range(1, 120)] public int Age { get; set; }
    public AddressModel? Address { get; set; }
}

public sealed class AddressModel
{
    [Required] public string? City { get; set; }
}

/// <summary>The SDK's ModelValidator, called as the service host calls it for each action parameter.</summary>
public class ModelValidationTests
{
    private static readonly ModelValidator Validator = new(null!, null!, Options.Create(new ModelValidatorOptions()));

    [Fact]
    public async Task Accepts_A_Valid_Model()
    {
        var errors = new List<ModelValidationResults.Result>();
        var model = new SignupModel { Name = "Ann", Age = 30, Address = new AddressModel { City = "Graz" } };
        Assert.True(await Validator.ValidateAsync("signup", model, errors, null));
        Assert.Empty(errors);
    }

    [Fact]
    public async Task Reports_An_Invalid_Model()
    {
        var errors = new List<ModelValidationResults.Result>();
        var model = new SignupModel { Name = null, Age = 0, Address = new AddressModel() };
        Assert.False(await Validator.ValidateAsync("signup", model, errors, null));

        Assert.Contains(errors, e => e.Path == "signup" && e.MemberNames!.SequenceEqual(["Name"]));
        Assert.Contains(errors, e => e.Path == "signup" && e.MemberNames!.SequenceEqual(["Age"]));
        Assert.Contains(errors, e => e.Path == "signup.Address" && e.MemberNames!.SequenceEqual(["City"]));
        Assert.Equal(3, errors.Count);

        // The host then fails the call with these errors as a 400.
        var ex = new ModelValidationException(errors);
        Assert.Equal(HttpStatusCode.BadRequest, ex.StatusCode);
        Assert.Equal(3, ex.ExceptionData!.Errors!.Count);
    }

    [Fact]
    public async Task Reports_A_Missing_Required_Parameter()
    {
        var errors = new List<ModelValidationResults.Result>();
        Assert.False(await Validator.ValidateAsync("name", null, errors, [new RequiredAttribute()]));
        Assert.Equal("name", Assert.Single(errors).Path);
    }
}
