/*
 * Wraps a list of model validation results in an HTTP 400 problem response, copying the list so
 * later changes to the caller's list are not seen.
 */
using System.Collections.Generic;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.ModelValidationResults;
using Microsoft.AspNetCore.Mvc;

namespace Welbelio.Glow.Prism;

public class ModelValidationProblemDetails : ProblemDetails
{
  /// <summary>
  /// Null Errors gives false, not true, because the null count never equals zero; only an empty
  /// list is valid.
  /// </summary>
  public bool IsValid { get => Errors?.Count == 0; }
  public List<Result> Errors { get; init; }
  public ModelValidationProblemDetails(List<Result> errors)
  {
    Status = 400;
    Type = $"https://docs.example/tutorials/ModelValidation.html";
    Title = "One or more validation errors occurred.";
    if (errors != null)
    {
      Errors = new List<Result>();
      Errors.AddRange(errors);
    }
  }
}
