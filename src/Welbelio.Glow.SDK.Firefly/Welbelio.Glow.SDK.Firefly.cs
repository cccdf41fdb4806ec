/*
 * Validates model objects against DataAnnotations rules, walking into collection elements and
 * selected properties. ValidateAsync checks the top-level value against the caller's attributes,
 * then hands non-simple values to _doValidate. _doValidate recurses with a shared visited set, one
 * reused result list and a running error list capped by the options. Per-type reflection answers
 * are cached in dictionaries guarded by locks. The file also strips prefixes and a suffix from
 * type names to get module names, and defines a push hub module base that routes connect and
 * disconnect actions to overridable hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Welbelio.Glow.SDK;
using static Welbelio.Glow.SDK.ModelValidationResults;
namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// One instance keeps its reflection caches for its whole lifetime, so repeated validation of the
/// same types skips reflection after the first call.
/// </summary>
public class ModelValidator : IModelValidator
{
  private readonly IActionContext actionCtx;
  private readonly IServiceProvider provider;
  private readonly ModelValidatorOptions options;
  /// <summary>
  /// Options are read once here, so later option changes do not reach an existing instance.
  /// </summary>
  public ModelValidator(IServiceProvider provider, IActionContext actionCtx, IOptions<ModelValidatorOptions> options)
  {
    this.provider = provider;
    this.actionCtx = actionCtx;
    this.options = options.Value;
  }

  /// <summary>
  /// Each cache maps a type to a computed answer; requiresValidation and the deep-validation lookup
  /// fill theirs lazily on first use.
  /// </summary>
  private Dictionary<Type, List<PropertyInfo>> _cache_Properties = [];
  private Dictionary<Type, List<PropertyInfo>> _cache_PropertiesWithValidationAttribute = [];
  private Dictionary<Type, bool> _cache_requiresValidation = [];
  private Dictionary<Type, bool> _cache_deepValidation = [];
  /// <summary>
  /// A null model passes unless a RequiredAttribute is among the given attributes. Errors may be
  /// null, in which case only the boolean result is produced. Strings, primitives and enums stop
  /// after the attribute check, and other types go through the recursive walk.
  /// </summary>
  public async ValueTask<bool> ValidateAsync(string name, object? model, IList<Result>? errors, IEnumerable<ValidationAttribute>? validationAttributes)
  {
    bool valid = true;
    if (model == null)
    {
      if (validationAttributes != null)
        if (validationAttributes.Any(a => a is RequiredAttribute))
        {
          errors?.Add(new Result { Path = name, Message = $"Input parameter '{name}' is required" });
          return false;
        }
      return true;
    }
    Type type = model.GetType();
    List<ValidationResult> resultList = [];
    if (validationAttributes != null)
      if (validationAttributes.Any())
      {
        // The context carries the service provider and the action's items, so attributes can
        // resolve services or read request data.
        ValidationContext validationCtx = new(model, provider, actionCtx?.Items);
        resultList.Clear();
        // TryValidateValue applies only the parameter-level attributes to the value itself; the
        // model's own property attributes are checked later in _doValidate.
        valid &= Validator.TryValidateValue(model, validationCtx, resultList, validationAttributes);
        if (resultList.Count >= 0)
          foreach (ValidationResult validationResult in resultList)
          {
            if (errors == null)
              continue;
            Result result = new Result { Path = name, Message = validationResult.ErrorMessage };
            IEnumerable<string>? memberNames = validationResult.MemberNames;
            List<string>? memberNameList;
            // An empty member list is stored as null rather than an empty list.
            if (memberNames == null || !memberNames.Any())
              memberNameList = null;
            else
            {
              memberNameList = memberNames?.ToList();
            }
            result.MemberNames = memberNameList;
            errors.Add(result);
          }
      }
    if (type.IsPrimitive || type.IsEnum || type == typeof(string))
      return valid;
    if (!requiresValidation(type))
      return valid;
    // The walk starts at depth 0 with a fresh visited set; resultList is passed in so it is reused
    // rather than reallocated per object.
    valid &= await _doValidate(name, model, errors, 0, [], options.IsRecursive, resultList);
    return valid;
  }

  /// <summary>
  /// Any exception thrown while validating, including the depth limit, is caught and recorded as an
  /// error at the current path. For example, with MaxDepth 2 a value at depth 3 adds a "MaxDepth
  /// exceeded" error and returns false.
  /// </summary>
  private async ValueTask<bool> _doValidate(string name, object? model, IList<Result>? errors, int depth, HashSet<object> visited, bool recursive, List<ValidationResult> resultList)
  {
    try
    {
      bool valid;
      if (model == null)
      {
        valid = true;
      }
      else
      {
        if (depth > options.MaxDepth)
          throw new Exception("MaxDepth exceeded");
        // Once the list holds more than MaxErrors entries, further values are reported invalid
        // without being checked. With MaxErrors 10, checking stops after the eleventh error.
        if (errors != null && errors.Count > options.MaxErrors)
        {
          valid = false;
        }
        else
        {
          Type type = model.GetType();
          if (type.IsPrimitive || type.IsEnum)
          {
            valid = true;
          }
          else if (type == typeof(string))
          {
            valid = true;
          }
          else if (!requiresValidation(type))
          {
            valid = true;
          }
          else if (visited.Contains(model))
          {
            valid = true;
          }
          else
          {
            visited.Add(model);
            ValidationContext validationCtx = new(model, provider, actionCtx?.Items);
            // The shared list must be cleared before each object and its entries copied out before
            // recursing, because nested calls clear and refill the same list.
            resultList.Clear();
            // With validateAllProperties, every property attribute is checked, and an
            // IValidatableObject's Validate runs only if those checks pass.
            bool isValid = Validator.TryValidateObject(model, validationCtx, resultList, validateAllProperties: true);
            if (resultList.Count >= 0)
            {
              foreach (ValidationResult validationResult in resultList)
              {
                if (errors == null)
                  continue;
                Result result = new Result { Path = name, Message = validationResult.ErrorMessage };
                IEnumerable<string>? memberNames = validationResult.MemberNames;
                List<string>? memberNameList;
                if (memberNames == null || !memberNames.Any())
                {
                  memberNameList = null;
                }
                else
                {
                  memberNameList = memberNames?.ToList();
                }
                result.MemberNames = memberNameList;
                errors.Add(result);
              }
            }
            // Each result from the async validator marks the object invalid, and the error cap is
            // rechecked after each one.
            if (model is IValidatableObjectAsync asyncValidatable)
              await foreach (var asyncValidationResult in asyncValidatable.ValidateAsync(validationCtx))
              {
                isValid = false;
                if (errors != null)
                {
                  IEnumerable<string>? asyncMemberNames = asyncValidationResult.MemberNames;
                  errors.Add(new Result { Path = name, Message = asyncValidationResult.ErrorMessage, MemberNames = asyncMemberNames == null || !asyncMemberNames.Any() ? null : asyncMemberNames.ToList() });
                }
                if (errors != null && errors.Count > options.MaxErrors)
                  return false;
              }
            // Collections are walked element by element and their own properties are skipped.
            // Dictionaries are walked as their key/value pairs, with paths like name[0].Key and
            // name[0].Value.
            if (model is IEnumerable enumerable)
            {
              int index = 0;
              foreach (object item in enumerable)
              {
                Type? itemType = item?.GetType();
                // Key/value pairs are recognized by their generic definition and read through
                // reflection. Index is advanced only on the Value call, so a pair shares one
                // index: name[0].Key, name[0].Value.
                if (itemType != null && itemType.IsGenericType && itemType.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
                {
                  isValid &= await _doValidate(name: $"{name}[{index}].Key", model: itemType.GetProperty("Key")?.GetValue(item), errors, depth: depth + 1, visited, recursive, resultList);
                  isValid &= await _doValidate(name: $"{name}[{index++}].Value", model: itemType.GetProperty("Value")?.GetValue(item), errors, depth: depth + 1, visited, recursive, resultList);
                }
                else
                  isValid &= await _doValidate(name: $"{name}[{index++}]", model: item, errors, depth: depth + 1, visited, recursive, resultList);
                if (errors != null && errors.Count > options.MaxErrors)
                  return false;
              }
            }
            else
            {
              // Double-checked lookup: the attribute is read under the lock only on a cache miss.
              if (!_cache_deepValidation.TryGetValue(type, out bool deepValidation))
                lock (_cache_deepValidation)
                  if (!_cache_deepValidation.TryGetValue(type, out deepValidation))
                    _cache_deepValidation[type] = deepValidation = type.GetCustomAttribute<EnableDeepValidationAttribute>() != null;
              // Because recursive is passed down, deep validation enabled on one type stays on for
              // everything beneath it.
              recursive |= deepValidation;
              // Recursive mode visits every property whose type needs validation. Otherwise only
              // properties marked with ValidateObjectAttribute are visited.
              List<PropertyInfo> propertiesToValidate = recursive ? getProperties(type) : getPropertiesWithValidationAttribute(type);
              foreach (PropertyInfo property in propertiesToValidate)
              {
                if (property == null)
                  continue;
                isValid &= await _doValidate(name: $"{name}.{property.Name}", model: property.GetValue(model), errors, depth: depth + 1, visited, recursive, resultList);
                if (errors != null && errors.Count > options.MaxErrors)
                  return false;
              }
            }
            valid = isValid;
          }
        }
      }
      return valid;
    }
    catch (Exception ex)
    {
      errors?.Add(new Result { Path = name, Message = ex.Message });
      return false;
    }
  }

  private static bool isNullable(Type type)
  {
    return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
  }
  /// <summary>
  /// Checks run in order, and the first match decides. A property typed object is always walked
  /// because only its runtime type can tell. Known collection shapes defer to their element types,
  /// and other types from System or Microsoft assemblies are skipped.
  /// </summary>
  private bool requiresValidation(Type modelType)
  {
    if (modelType == null)
      return false;
    if (_cache_requiresValidation.TryGetValue(modelType, out bool result))
      return result;
    lock (_cache_requiresValidation)
    {
      if (_cache_requiresValidation.TryGetValue(modelType, out result))
        return result;
      if (modelType == typeof(object))
        result = true;
      else if (modelType.IsPrimitive || modelType.IsEnum)
        result = false;
      else if (modelType == typeof(string) || modelType == typeof(DateTime) || modelType == typeof(DateTimeOffset) || modelType == typeof(TimeSpan))
        result = false;
      else if (isNullable(modelType))
        result = requiresValidation(Nullable.GetUnderlyingType(modelType));
      else if (modelType.IsArray && modelType.HasElementType)
        result = requiresValidation(modelType.GetElementType());
      else if (typeof(IValidatableObject).IsAssignableFrom(modelType) || typeof(IValidatableObjectAsync).IsAssignableFrom(modelType))
        result = true;
      else if (getDictionaryTypes(modelType, out Type keyArgType, out Type valueArgType))
        result = (requiresValidation(keyArgType) || requiresValidation(valueArgType));
      else if (getSetType(modelType, out Type setArgType))
        result = requiresValidation(setArgType);
      else if (getListType(modelType, out Type elementType))
        result = requiresValidation(elementType);
      else if (modelType.Assembly.FullName.StartsWith("System.") || modelType.Assembly.FullName.StartsWith("Microsoft."))
        result = false;
      else
      {
        // A provisional false is cached before scanning properties, so a type that refers to
        // itself returns false on re-entry instead of recursing forever. The lock is re-entrant on
        // the same thread.
        _cache_requiresValidation[modelType] = false;
        foreach (PropertyInfo propertyInfo in modelType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetMethod != null).ToList())
        {
          if (propertyInfo.GetCustomAttributes<SkipModelValidationsAttribute>(inherit: true).Count() > 0)
            continue;
          // A type needs validation if any property that is not skipped carries a validation
          // attribute, carries ValidateObjectAttribute, or has a type that itself needs
          // validation.
          if (propertyInfo.GetCustomAttributes<ValidationAttribute>(inherit: true).Count() > 0 || propertyInfo.GetCustomAttribute<ValidateObjectAttribute>(inherit: true) != null || requiresValidation(propertyInfo.PropertyType))
          {
            result = true;
            break;
          }
        }
      }
      _cache_requiresValidation[modelType] = result;
      return result;
    }
  }
  /// <summary>
  /// Properties whose type needs no walk are excluded even if they carry attributes, since
  /// TryValidateObject on the parent already checks those attributes.
  /// </summary>
  private List<PropertyInfo> getProperties(Type modelType)
  {
    List<PropertyInfo>? value;
    lock (_cache_Properties)
      if (!_cache_Properties.TryGetValue(modelType, out value))
        _cache_Properties[modelType] = value = modelType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where((PropertyInfo p) => p.GetMethod != null).Where((PropertyInfo p) => p.GetCustomAttribute<SkipModelValidationsAttribute>(inherit: true) == null).Where((PropertyInfo p) => requiresValidation(p.PropertyType))
          .ToList();
    return value;
  }
  private List<PropertyInfo> getPropertiesWithValidationAttribute(Type modelType)
  {
    List<PropertyInfo>? value;
    lock (_cache_PropertiesWithValidationAttribute)
      if (!_cache_PropertiesWithValidationAttribute.TryGetValue(modelType, out value))
        _cache_PropertiesWithValidationAttribute[modelType] = value = modelType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where((PropertyInfo p) => p.GetMethod != null).Where((PropertyInfo p) => p.GetCustomAttribute<SkipModelValidationsAttribute>(inherit: true) == null)
          .Where((PropertyInfo p) => p.GetCustomAttribute<ValidateObjectAttribute>() != null)
          .ToList();
    return value;
  }

  /// <summary>
  /// Only List, IList, IEnumerable, Collection and ICollection generics are recognized, plus
  /// non-generic IList and ICollection, whose element type is taken as object.
  /// </summary>
  private bool getListType(Type? type, out Type? elementType)
  {
    elementType = null;
    if (type == null)
      return false;
    if (type.IsGenericType)
    {
      if (type.GetGenericTypeDefinition() != typeof(List<>) && type.GetGenericTypeDefinition() != typeof(IList<>) && type.GetGenericTypeDefinition() != typeof(IEnumerable<>) && type.GetGenericTypeDefinition() != typeof(Collection<>) && type.GetGenericTypeDefinition() != typeof(ICollection<>))
        return false;
      elementType = type.GetGenericArguments()[0];
      return true;
    }
    if (type != typeof(IList) && type != typeof(ICollection))
      return false;
    elementType = typeof(object);
    return true;
  }
  /// <summary>
  /// Only Dictionary and IDictionary generics match; both type arguments are returned.
  /// </summary>
  private bool getDictionaryTypes(Type? type, out Type? keyElementType, out Type? valueElementType)
  {
    keyElementType = (valueElementType = null);
    if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Dictionary<,>) && type.GetGenericTypeDefinition() != typeof(IDictionary<,>))
      return false;
    Type[] genericArguments = type.GetGenericArguments();
    keyElementType = genericArguments[0];
    valueElementType = genericArguments[1];
    return true;
  }
  /// <summary>
  /// Only HashSet and ISet generics match.
  /// </summary>
  private bool getSetType(Type? type, out Type? elementType)
  {
    elementType = null;
    if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(HashSet<>) && type.GetGenericTypeDefinition() != typeof(ISet<>))
      return false;
    elementType = type.GetGenericArguments()[0];
    return true;
  }
}

public static class NamingHelpers
{
  public static string GetModuleNameFromClassName(string ClassTypeFullName, string ServiceNamespace)
  {
    // Example: "App.Svc.Modules.OrdersModule, App" with namespace "App.Svc" becomes
    // "App.Svc.Modules.OrdersModule", then "Modules.OrdersModule", then "OrdersModule", then
    // "Orders". Each step leaves the text unchanged when its prefix or suffix is absent.
    return RemoveLast(RemoveStart(RemoveStart(LeftOf(ClassTypeFullName, ","), ServiceNamespace + "."), "Modules."), "Module");
  }

  /// <summary>
  /// Null input gives null, and a source without the separator is returned whole.
  /// </summary>
  private static string LeftOf(this string? source, string c)
  {
    if (source == null)
      return null;
    if (source.IndexOf(c) == -1)
      return source;
    return source.Substring(0, source.IndexOf(c));
  }
  private static string RemoveStart(this string source, string toRemove)
  {
    if (toRemove == null || toRemove.Length == 0 || source == null || source.Length == 0)
      return source;
    if (source.StartsWith(toRemove))
    {
      if (source.Length == toRemove.Length)
        return string.Empty;
      return source.Substring(toRemove.Length);
    }
    return source;
  }

  /// <summary>
  /// Only one trailing occurrence is removed.
  /// </summary>
  private static string RemoveLast(this string value, string toRemove)
  {
    if (string.IsNullOrEmpty(value))
      return value;
    if (value.EndsWith(toRemove))
      return value.RemoveLast(toRemove.Length);
    return value;
  }
  private static string RemoveLast(this string value, int count)
  {
    if (string.IsNullOrEmpty(value))
      return value;
    if (count == 0)
      return value;
    // Removing as many characters as the string holds, or more, gives an empty string.
    if (count >= value.Length)
      return "";
    return value.Remove(value.Length - count);
  }
}

/// <summary>
/// Subclasses must implement OnDisconnected; OnConnecting is optional and does nothing by default.
/// The two action methods only forward to these hooks.
/// </summary>
public abstract class PushHubModule : FireflyModule
{
  protected abstract Task OnDisconnected();
  [Action(Methods.PUSH_CONNECTING)]
  public Task Connecting()
  {
    return OnConnecting();
  }
  protected virtual Task OnConnecting()
  {
    return Task.CompletedTask;
  }
  [Action(Methods.PUSH_DISCONNECTED)]
  public Task Disconnected()
  {
    return OnDisconnected();
  }
}
