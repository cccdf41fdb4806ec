namespace Welbelio.Glow.SDK;

/// <summary>
/// Binds an action parameter from the request body. With Raw the body is passed as it is (string
/// or bytes) instead of being deserialized.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromBodyAttribute : Attribute
{
    public bool Raw { get; set; }
}

/// <summary>
/// Binds an action parameter from a query-string value, named Key or, without a Key, the
/// parameter's name. With BindOnRoot the parameter is built from the whole query.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromQueryAttribute : Attribute
{
    public string? Key { get; set; }
    public bool BindOnRoot { get; set; }
}

/// <summary>
/// Binds an action parameter from the root of the query string.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromQueryRootAttribute : FromQueryAttribute
{
    public FromQueryRootAttribute() =>
        BindOnRoot = true;
}

/// <summary>
/// Binds an action parameter from a form field, named Key or, without a Key, the parameter's name.
/// With BindOnRoot the parameter is built from the whole form.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromFormAttribute : Attribute
{
    public string? Key { get; set; }
    public bool BindOnRoot { get; set; }
}

/// <summary>
/// Binds an action parameter from an uploaded file, named Key or, without a Key, the parameter's
/// name. With BindOnRoot the parameter receives all uploaded files.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromFormFileAttribute : Attribute
{
    public string? Key { get; set; }
    public bool BindOnRoot { get; set; }
}

/// <summary>
/// Binds an action parameter from a request header, named Key or the parameter's name.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromHeadersAttribute : Attribute
{
    public string? Key { get; set; }
}

/// <summary>
/// Binds an action parameter from a request cookie, named Key or the parameter's name.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromCookiesAttribute : Attribute
{
    public string? Key { get; set; }
}

/// <summary>
/// Binds an action parameter from a route value, named Key or the parameter's name.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromRouteAttribute : Attribute
{
    public string? Key { get; set; }
}

/// <summary>
/// Fills an action parameter from the dependency-injection services, by its type or, with a Key,
/// as a keyed service.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromServicesAttribute : Attribute
{
    public string? Key { get; set; }
    /// <summary>
    /// Whether the service must be registered (defaults to true).
    /// </summary>
    public bool Required { get; set; } = true;
}

/// <summary>
/// Marker of an application feature-flag definition.
/// </summary>
public interface IAppFeatureFlag
{
}

/// <summary>
/// Flags a parameter to be filled with the value of one feature flag.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
public class FromAppFeatureFlagAttribute : Attribute
{
    /// <summary>
    /// The feature flag definition type.
    /// </summary>
    public Type AppFeatureFlag { get; }

    /// <summary>
    /// Whether the feature flag is required (defaults to true).
    /// </summary>
    public bool Required { get; set; } = true;

    public FromAppFeatureFlagAttribute(Type AppFeatureFlag)
    {
        this.AppFeatureFlag = AppFeatureFlag;
    }
}
