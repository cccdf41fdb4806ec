/*
 * Describes one parameter for model binding: its name, reflection info, type, default value,
 * whether it is required, where its value comes from, and the validation attributes to apply.
 * Every setter is internal, so only code in this assembly fills it in.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly;

public class ModelBindingParameterInfo {
    public string? Name { get; internal set; }
    public string? NameLower { get; internal set; }
    public ParameterInfo? MethodParameterInfo { get; internal set; }
    public Type? Type { get; internal set; }
    public object? DefaultValue { get; internal set; }
    public bool IsRequired { get; internal set; }
    public ModelBindingSources BindingSource { get; internal set; }
    public string? BindingSourceKey { get; internal set; }
    public object? BindingSourceKey2 { get; internal set; }
    public int[]? BindingSourceParamsIndices { get; internal set; }
    public bool BindOnRoot { get; internal set; }
    public bool Raw { get; internal set; }
    public Type? IntermediateType { get; internal set; }

    public IReadOnlyList<ValidationAttribute>? ValidationAttributes { get; internal set; }
}
