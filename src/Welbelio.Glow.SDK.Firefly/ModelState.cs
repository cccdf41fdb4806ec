/*
 * Collects model validation errors. IsValid starts true, and AddModelError sets it to false and
 * appends the message, path and member names as a new result.
 */
using Microsoft.Extensions.Primitives;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly;

public sealed class ModelState {
    public bool          IsValid { get; set; } = true;
    public List<ModelValidationResults.Result>
        Errors { get; } = new();

    public void AddModelError(string errorMessage, string? path = null, List<string>? memberNames = null) {
        IsValid = false;
        Errors.Add(new ModelValidationResults.Result() { Message = errorMessage, Path = path, MemberNames = memberNames });
    }
}
