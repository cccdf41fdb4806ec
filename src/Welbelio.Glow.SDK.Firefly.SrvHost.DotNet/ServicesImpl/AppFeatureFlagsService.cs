/*
 * Keeps the service's feature flag objects, indexed both by CLR type and by flag key, and keeps
 * their values in step with replies to requests sent over the system fiber bus to the "Lighthouse"
 * topic. initFromServiceMain reads EnableAppFeatureFlagAttribute entries from the service assembly
 * and resolves each flag from the service provider. For each flag it builds a typed info record
 * whose starting values come from the service descriptor, then publishes both frozen dictionaries
 * at once. An initial request and a 10-second poller both feed returned values into SetValue.
 * SetValue uses each flag's edit date to skip updates it has already applied, and the typed
 * records write into the flag object and raise OnValueChangedAsync only when the value actually
 * changes.
 */
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;
using Welbelio.Glow.Fiber;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Helpers;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using EntityBusConstants = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

sealed class AppFeatureFlagsService : IAppFeatureFlagsService
{
  /// <summary>
  /// Created unstarted in the constructor; initFromServiceMain starts it only after the flag
  /// dictionaries are published, and Stop stops it.
  /// </summary>
  private readonly PeriodicWorker updateCheck;

  public AppFeatureFlagsService()
  {
    // The poller runs updateCheckEntry every 10 seconds, once started.
    this.updateCheck = new(this.updateCheckEntry, TimespanEx.FromSeconds(10), syncstart: false);
  }

  /// <summary>
  /// Keyed by the exact registered flag type; replaced as a whole by a reference assignment and
  /// never mutated, so readers in Get and TryGetValue see either the old set or the complete new
  /// one.
  /// </summary>
  private FrozenDictionary<Type, AppFeatureFlagInfo> featureFlags = FrozenDictionary<Type, AppFeatureFlagInfo>.Empty;
  /// <summary>
  /// Same info records as featureFlags, keyed by flag key; SetValue uses it to route remote
  /// updates, which arrive by key rather than by type.
  /// </summary>
  private FrozenDictionary<string, AppFeatureFlagInfo> lookup = FrozenDictionary<string, AppFeatureFlagInfo>.Empty;

  /// <summary>
  /// Retrieves a feature flag of specified type, throws if not found
  /// </summary>
  /// <typeparam name="TAppFeatureFlag">The type of the feature flag</typeparam>
  /// <returns>The feature flag or throws of not found</returns>
  /// <exception cref="Exception">Feature flag not found</exception>
  public TAppFeatureFlag Get<TAppFeatureFlag>() where TAppFeatureFlag : class
    => this.featureFlags.TryGetOrDefault(typeof(TAppFeatureFlag), null)?.AppFeatureFlagBase as TAppFeatureFlag ?? throw new Exception($"AppFeatureFlag of type '{typeof(TAppFeatureFlag).FullName}' not enabled.");

  /// <summary>
  /// Retrieves a feature flag of specified type, returns null if no found
  /// </summary>
  /// <typeparam name="TAppFeatureFlag">The type of the feature flag</typeparam>
  /// <returns>The feature flag or null of not found</returns>
  public TAppFeatureFlag? GetOrNull<TAppFeatureFlag>() where TAppFeatureFlag : class
    => this.featureFlags.TryGetOrDefault(typeof(TAppFeatureFlag), null)?.AppFeatureFlagBase as TAppFeatureFlag;

  /// <summary>
  /// Checks if the specified <paramref name="value"/> is enabled as feature flag
  /// </summary>
  /// <typeparam name="TAppFeatureFlag">The type of the feature flag</typeparam>
  /// <param name="value">The value to check</param>
  /// <returns>True if the specified <paramref name="value"/> is enabled, false otherwise</returns>
  public bool TryGetValue<TAppFeatureFlag>(out TAppFeatureFlag? value) where TAppFeatureFlag : class
  {
    // An entry whose flag object is not a TAppFeatureFlag gives null and false, the same as an
    // absent type; asking for a base type finds nothing unless that exact type was registered.
    value = this.featureFlags.TryGetOrDefault(typeof(TAppFeatureFlag), null)?.AppFeatureFlagBase as TAppFeatureFlag;
    return value != null;
  }

  /// <summary>
  /// Retrieves a feature flag of specified type, throws if not found
  /// </summary>
  /// <param name="AppFeatureFlagType">The type of the feature flag</param>
  /// <returns>The feature flag or throws if not found</returns>
  /// <exception cref="ArgumentNullException"><paramref name="AppFeatureFlagType" is null/></exception>
  /// <exception cref="Exception"><paramref name="AppFeatureFlagType"/> is not a valid feature flag</exception>
  public IAppFeatureFlag Get(Type AppFeatureFlagType)
    => this.featureFlags.TryGetOrDefault(AppFeatureFlagType ?? throw new ArgumentNullException(nameof(AppFeatureFlagType)), null)?.AppFeatureFlagBase ?? throw new Exception($"AppFeature of type '{AppFeatureFlagType?.FullName}' not enabled.");

  /// <summary>
  /// Retrieves a feature flag of specified type, returns null if no found
  /// </summary>
  /// <param name="AppFeatureFlagType">The type of the feature flag</param>
  /// <returns>The feature flag or null of not found</returns>
  /// <exception cref="ArgumentNullException"><paramref name="AppFeatureFlagType" is null/></exception>
  public IAppFeatureFlag? GetOrNull(Type AppFeatureFlagType)
    => this.featureFlags.TryGetOrDefault(AppFeatureFlagType ?? throw new ArgumentNullException(nameof(AppFeatureFlagType)), null)?.AppFeatureFlagBase;

  /// <summary>
  /// Checks if the specified <paramref name="value"/> is enabled as feature flag
  /// </summary>
  /// <param name="AppFeatureFlagType">The type of the feature flag</param>
  /// <param name="value">The value to check</param>
  /// <returns>True if the specified <paramref name="value"/> is enabled, false otherwise</returns>
  /// <exception cref="ArgumentNullException"><paramref name="AppFeatureFlagType" is null/></exception>
  public bool TryGetValue(Type AppFeatureFlagType, out IAppFeatureFlag? value)
  {
    // A null type throws before the lookup; with no cast here, any registered entry counts as
    // found.
    value = this.featureFlags.TryGetOrDefault(AppFeatureFlagType ?? throw new ArgumentNullException(nameof(AppFeatureFlagType)), null)?.AppFeatureFlagBase;
    return value != null;
  }

  /// <summary>
  /// When the flag is absent this returns default(ValueTask&lt;object&gt;), which completes with
  /// null, so callers must read found to tell that apart from a flag whose value is null.
  /// </summary>
  internal ValueTask<object> GetObjectValue(Type AppFeatureFlagType, IActionContext ctx, out bool found)
  {
    AppFeatureFlag? appFeatureFlag = this.featureFlags.TryGetOrDefault(AppFeatureFlagType ?? throw new ArgumentNullException(nameof(AppFeatureFlagType)), null)?.AppFeatureFlagBase;
    if (appFeatureFlag == null)
    {
      found = false;
      return default;
    }

    found = true;
    return appFeatureFlag.GetObjectValueAsync(ctx);
  }

  /// <summary>
  /// Built from every registered flag's key and last applied EditDate, so it changes whenever
  /// SetValue moves an edit date; each poll sends the current value.
  /// </summary>
  public int ComputeHashCode()
    => ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(this.featureFlags.Values.Select(f => new ServiceAppFeatureFlagsHelpers.HashComputeData { Key = f.Key, EditDate = f.EditDate }));

  /// <summary>
  /// Unknown keys are ignored. The per-record lock makes the edit-date check and update atomic, so
  /// two deliveries with the same timestamp apply the value once. The check is equality only:
  /// stored T1 with incoming T1 returns early, while any other timestamp, older or newer, is
  /// applied.
  /// </summary>
  internal void SetValue(string key, string newValue, DateTime timestamp)
  {
    AppFeatureFlagInfo? feature = this.lookup.TryGetOrDefault(key, null);
    if (feature == null)
    {
      return;
    }

    lock (feature)
    {
      if (feature.EditDate == timestamp)
      {
        return;
      }

      feature.EditDate = timestamp;
    }

    // The edit date is already recorded at this point, so a repeat with the same timestamp is
    // skipped even if this typed update is still running; the caller blocks for at most 100 ms.
    Task.Run(() => feature.SetValue(newValue)).Wait(100);
  }

  /// <summary>
  /// Reads only attributes declared on the assembly itself, not on its types; gives an empty list
  /// when there are none.
  /// </summary>
  public static List<EnableAppFeatureFlagAttribute> CollectAppFeatureFlagTypes(Assembly fromAssembly)
  {
    var afelist = new List<EnableAppFeatureFlagAttribute>();
    afelist.AddFromSource([.. fromAssembly.GetCustomAttributes(typeof(EnableAppFeatureFlagAttribute), false).As<EnableAppFeatureFlagAttribute>()]);
    return afelist;
  }

  internal void initFromServiceMain(Type srvMainType, Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor? ServiceDescriptor, IServiceProvider services)
  {
    List<EnableAppFeatureFlagAttribute> list = CollectAppFeatureFlagTypes(srvMainType.Assembly);

    // With no flags declared, the method returns before sending any request and before the poller
    // is started.
    if (list == null || list.Count == 0)
    {
      return;
    }

    var fiber = Registry.SystemFiberMQ;
    // Sent before the reflection work so the round trip overlaps it. The hash comes from the
    // descriptor's flags because featureFlags is not built yet.
    var valuesFetcher = fiber.CallAsync(
      ExchangeName: EntityBusConstants.ExchangeName,
      RoutingKey: fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse"),
      cancellationToken: CancellationToken.None,
      Message: new Request
      {
        QuantumSpace = Program.QuantumSpaceId,
        HashCode = ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(ServiceDescriptor?.AppFeatureFlags?.Values)
      }).AsTask();

    lock (this.featureFlags)
    {
      // save settings info
      Dictionary<Type, AppFeatureFlagInfo> newFlags = this.featureFlags.ToDictionaryEx();

      foreach (EnableAppFeatureFlagAttribute afAttr in list)
      {
        Type AppFeatureFlagType = afAttr.AppFeatureFlag;
        // Flags missing from the service provider, or not deriving from AppFeatureFlag, are
        // skipped silently and will not be found by Get.
        AppFeatureFlag? f = services.GetService(AppFeatureFlagType) as AppFeatureFlag;
        if (f == null)
        {
          continue;
        }

        Wiring.SetupWiring(f, AppFeatureFlagType, services);
        // Exactly one parameters attribute must be declared directly on the flag type. Zero or
        // several throw, and since the dictionaries are replaced only after the loop, none of the
        // flags from this call get published.
        AppFeatureFlagBaseParametersAttribute[] parameters = [.. AppFeatureFlagType.GetCustomAttributes(typeof(AppFeatureFlagBaseParametersAttribute), false).As<AppFeatureFlagBaseParametersAttribute>()];
        if (parameters == null || parameters.Length == 0)
        {
          throw new Exception($"No [AppFeatureFlagInt] found for custom AppFeatureFlag '{AppFeatureFlagType.FullName}'");
        }

        if (parameters.Length > 1)
        {
          throw new Exception($"Duplicate [AppFeatureFlagInt] found for custom AppFeatureFlag '{AppFeatureFlagType.FullName}'");
        }

        AppFeatureFlagBaseParametersAttribute? parameter = parameters[0];
        // Dispatch compares exact runtime types, so a subclass of one of these attribute types
        // falls through to the "Unknown" exception.
        Type paramType = parameter.GetType();
        // This key is used both to find the descriptor entry and, through lookup, to route remote
        // updates to this flag.
        string flagKey = ServiceAppFeatureFlagsHelpers.GetAppFeatureFlagKey(AppFeatureFlagType, parameter.Scope, ServiceDescriptor?.Name);
        // Null when there is no descriptor or no entry for this key; each branch then uses the
        // attribute's default for Value, the type's zero for Default, and default(DateTime) for
        // EditDate.
        AppFeatureFlagDescriptor? featureFlagDesc = ServiceDescriptor?.AppFeatureFlags?.TryGetOrDefault(flagKey, null);

        AppFeatureFlagInfo? ffinfo;
        if (paramType == typeof(AppFeatureFlagIntAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagIntAttribute, AppFeatureFlagInt>();
          // Value is parsed from the descriptor's current value, with the attribute default passed
          // as the parse fallback. Default holds the descriptor's default rather than the
          // attribute's, and later remote updates fall back to it. Assigning Value writes straight
          // into the flag object.
          ffinfo = new AppFeatureFlagInfoInt
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeatureFlag = eb,
            Default = featureFlagDesc?.DefaultValue?.ParseToInt32(0) ?? 0,
            Value = featureFlagDesc?.CurrentValue?.ParseToInt32(featureFlag.DefaultValue) ?? featureFlag.DefaultValue,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagBoolAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagBoolAttribute, AppFeatureFlagBool>();
          ffinfo = new AppFeatureFlagInfoBool
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Default = featureFlagDesc?.DefaultValue?.ParseToBool(false) ?? false,
            Value = featureFlagDesc?.CurrentValue?.ParseToBool(featureFlag.DefaultValue) ?? featureFlag.DefaultValue,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagFloatAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagFloatAttribute, AppFeatureFlagFloat>();
          ffinfo = new AppFeatureFlagInfoFloat
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Default = featureFlagDesc?.DefaultValue?.ParseToFloat(0f) ?? 0f,
            Value = featureFlagDesc?.CurrentValue?.ParseToFloat(featureFlag.DefaultValue) ?? featureFlag.DefaultValue,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagStringAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagStringAttribute, AppFeatureFlagString>();
          ffinfo = new AppFeatureFlagInfoString
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Default = featureFlagDesc?.DefaultValue,
            Value = featureFlagDesc?.CurrentValue ?? featureFlag.DefaultValue,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagIPAddressAttribute))
        {
          // The flag may derive from either IP base. A non-null ebaddr selects the plain record;
          // otherwise the helper's check guarantees the Allow cast, which the ! relies on.
          var (featureFlag, ebaddr, ebaddrallow) = extractBaseAndParameterTypes2<AppFeatureFlagIPAddressAttribute, AppFeatureFlagIPAddress, AppFeatureFlagIPAddressAllow>();
          // GetIPAddressesFromString gives an empty list, not null, when text has entries but none
          // parse, so the attribute default is used only for missing or blank current values.
          ffinfo = ebaddr != null ?
              new AppFeatureFlagInfoIPAddress
              {
                Type = AppFeatureFlagType,
                Key = flagKey,
                AppFeatureFlagBase = f,
                AppFeature = ebaddr,
                Default = AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlagDesc?.DefaultValue) ?? [],
                Value = AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlagDesc?.CurrentValue) ?? AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlag.DefaultValue) ?? [],
                EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
              } :
              new AppFeatureFlagInfoIPAddressAllow
              {
                Type = AppFeatureFlagType,
                Key = flagKey,
                AppFeatureFlagBase = f,
                AppFeature = ebaddrallow!,
                Default = AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlagDesc?.DefaultValue) ?? [],
                Value = AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlagDesc?.CurrentValue) ?? AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(featureFlag.DefaultValue) ?? [],
                EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
              };
        }
        else if (paramType == typeof(AppFeatureFlagJsonAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagJsonAttribute, AppFeatureFlagJson>();
          ffinfo = new AppFeatureFlagInfoJson
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Default = featureFlagDesc?.DefaultValue,
            Value = featureFlagDesc?.CurrentValue ?? featureFlag.DefaultValue,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagPercentageAttribute))
        {
          var (featureFlag, eb) = extractBaseAndParameterTypes<AppFeatureFlagPercentageAttribute, AppFeatureFlagPercentage>();
          ffinfo = new AppFeatureFlagInfoPercentage
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Default = featureFlagDesc?.DefaultValue?.ParseToInt32(0) ?? 0,
            Value = featureFlagDesc?.CurrentValue?.ParseToInt32(featureFlag.EnabledForPercentage) ?? featureFlag.EnabledForPercentage,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else if (paramType == typeof(AppFeatureFlagTriggerAttribute))
        {
          var (_, eb) = extractBaseAndParameterTypes<AppFeatureFlagTriggerAttribute, AppFeatureFlagTrigger>();
          // Trigger has no Default; Value is default(DateTimeOffset) when the descriptor has no
          // current value or the parse yields null.
          ffinfo = new AppFeatureFlagInfoTrigger
          {
            Type = AppFeatureFlagType,
            Key = flagKey,
            AppFeatureFlagBase = f,
            AppFeature = eb,
            Value = featureFlagDesc?.CurrentValue?.ParseToDateTimeOffset(null) ?? default,
            EditDate = featureFlagDesc?.CurrentValueEditDate ?? default
          };
        }
        else
        {
          throw new Exception("Unknown AppFeatureFlag Type");
        }

        // Indexer assignment: a flag type listed twice keeps only its last entry.
        newFlags[AppFeatureFlagType] = ffinfo;

        (T parameter, TBase1? flag) extractBaseAndParameterTypes<T, TBase1>()
          where T : class
          where TBase1 : class
        {
          // Captures this iteration's AppFeatureFlagType, f and parameter. The check is on the
          // declared type, so the casts can still give null if the provider returned an instance
          // of another type.
          if (!typeof(TBase1).IsAssignableFrom(AppFeatureFlagType))
            throw new Exception($"App feature '{AppFeatureFlagType.FullName}' must inherit from {typeof(TBase1).Name}");

          return (parameter as T, f as TBase1);
        }

        (T parameter, TBase1? flag, TBase2? flag2) extractBaseAndParameterTypes2<T, TBase1, TBase2>()
          where T : class
          where TBase1 : class
          where TBase2 : class
        {
          // Passes if either base matches; the caller then picks the record by which cast is
          // non-null.
          if (!typeof(TBase1).IsAssignableFrom(AppFeatureFlagType) && !typeof(TBase2).IsAssignableFrom(AppFeatureFlagType))
            throw new Exception($"App feature '{AppFeatureFlagType.FullName}' must inherit from {typeof(TBase1).Name} or  {typeof(TBase2).Name}");

          return (parameter as T, f as TBase1, f as TBase2);
        }
      }

      // Both views are built from newFlags, so they share the same info records, and an update
      // through lookup is seen through featureFlags.
      this.featureFlags = newFlags.ToFrozenDictionary();
      this.lookup = newFlags.ToDictionaryEx(e => e.Value.Key, e => e.Value).ToFrozenDictionary();
    }

    // Applies the initial response, waiting at most 500 ms. A non-Response reply, a missing flag
    // list or any exception leaves the values from the descriptor in place and startup continues.
    _ = Task.Run(
      async () =>
      {
        try
        {
          if (await valuesFetcher is not Response response || response.AppFeatureFlags == null)
            return;

          foreach (Response.FeatureFlagDesc featureFlag in response.AppFeatureFlags)
          {
            this.SetValue(featureFlag.Key, featureFlag.CurrentValue, featureFlag.EditDate);
          }
        }
        catch
        {
        }
      }).Wait(500);

    // Started only after publication, so its first hash covers the registered flags.
    this.updateCheck.Start();
  }

  /// <summary>
  /// One poll: sends the current hash and applies each returned flag through SetValue; a null reply
  /// or missing list applies nothing.
  /// </summary>
  private async ValueTask updateCheckEntry(CancellationToken cancellationToken)
  {
    try
    {
      var fiber = Registry.SystemFiberMQ;
      var response = await fiber.CallAsync(
                              ExchangeName: EntityBusConstants.ExchangeName,
                              RoutingKey: fiber.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse"),
                              cancellationToken: cancellationToken,
                              Message: new Request
                              {
                                QuantumSpace = Program.QuantumSpaceId,
                                HashCode = this.ComputeHashCode()
                              }) as Response;

      if (response == null || response.AppFeatureFlags == null)
      {
        return;
      }

      // Holds the service's own monitor while applying a batch; the per-record locks in SetValue
      // still guard each edit date.
      lock (this)
      {
        foreach (Response.FeatureFlagDesc featureFlag in response.AppFeatureFlags)
        {
          this.SetValue(featureFlag.Key, featureFlag.CurrentValue, featureFlag.EditDate);
        }
      }
    }
    catch (OperationCanceledException)
    {
    }
    catch (DeliveryFailedException)
    {
    }
    catch (Exception ex)
    {
      DebugEx.Assert(ex, "Unhandled exception in AppFeatureFlag worker");
    }
  }

  /// <summary>
  /// Contains no await, so it completes synchronously; exceptions from stopping the worker are
  /// swallowed.
  /// </summary>
  public async ValueTask Stop()
  {
    try
    {
      this.updateCheck.Stop();
    }
    catch
    {
    }
  }

  /// <summary>
  /// Per-flag record: the type, key, flag instance and the edit date of the last applied remote
  /// value. Subclasses add a typed Default and a Value property that proxies the flag object's
  /// _Value, so no separate copy of the value is kept.
  /// </summary>
  private abstract class AppFeatureFlagInfo
  {
    public Type Type;
    public string Key;
    public AppFeatureFlag AppFeatureFlagBase;
    public DateTime EditDate;
    /// <summary>
    /// Parses raw text, falls back to Default, stores the result, and raises the change callback
    /// only when the value differs.
    /// </summary>
    public abstract ValueTask SetValue(string value);
  }

  private class AppFeatureFlagInfoInt : AppFeatureFlagInfo
  {
    public int Default;
    public AppFeatureFlagInt AppFeatureFlag;
    public new int Value { get => this.AppFeatureFlag._Value; set => this.AppFeatureFlag._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Null or unparsable text gives Default; for example, with Default 3 and an old value of 3,
      // no callback fires.
      var v = this.Value = value?.ParseToInt32(this.Default) ?? this.Default;
      if (old != v)
        await this.AppFeatureFlag.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoBool : AppFeatureFlagInfo
  {
    public bool Default;
    public AppFeatureFlagBool AppFeature;
    public new bool Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      var v = this.Value = value?.ParseToBool(this.Default) ?? this.Default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoFloat : AppFeatureFlagInfo
  {
    public float Default;
    public AppFeatureFlagFloat AppFeature;
    public new float Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Same flow as the int record, with float equality deciding whether the callback fires.
      var v = this.Value = value?.ParseToFloat(this.Default) ?? this.Default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoString : AppFeatureFlagInfo
  {
    public string Default;
    public AppFeatureFlagString AppFeature;
    public new string Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // A null value falls back to Default; string != compares contents, so the same text raises
      // no callback.
      var v = this.Value = value ?? this.Default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoIPAddress : AppFeatureFlagInfo
  {
    public IReadOnlyList<IPAddress> Default;
    public AppFeatureFlagIPAddress AppFeature;
    new public IReadOnlyList<IPAddress> Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Null or blank text gives Default, or an empty list if Default is null.
      this.Value = GetIPAddressesFromString(value) ?? this.Default ?? [];

      // Compares list references, not contents: a freshly parsed list always differs, so each
      // applied update raises the callback, while repeated fallbacks to the same Default instance
      // do not.
      if (old != this.Value)
        await this.AppFeature.OnValueChangedAsync(old, this.Value);
    }

    /// <summary>
    /// Splits on commas and line breaks, trims, drops empty pieces and skips entries that fail to
    /// parse; two valid entries and one invalid entry give a two-item list. Returns null only for
    /// null or blank text, or when no pieces remain.
    /// </summary>
    public static IReadOnlyList<IPAddress> GetIPAddressesFromString(string value)
    {
      if (String.IsNullOrWhiteSpace(value)) return null;
      var ipAddressStrings = value.Split([',', '\r', '\n'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
      // Non-blank text made only of separators, such as ",,,", leaves zero entries and gives null.
      if (ipAddressStrings == null || ipAddressStrings.Length == 0) return null;

      var ipAddresses = new List<IPAddress>(ipAddressStrings.Length);
      foreach (string ipas in ipAddressStrings)
      {
        if (IPAddress.TryParse(ipas, out IPAddress ip))
        {
          ipAddresses.Add(ip);
        }
      }

      return ipAddresses;
    }
  }

  private class AppFeatureFlagInfoIPAddressAllow : AppFeatureFlagInfo
  {
    public IReadOnlyList<IPAddress> Default;
    public AppFeatureFlagIPAddressAllow AppFeature;
    new public IReadOnlyList<IPAddress> Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Shares the parser and the reference-based change check of the plain IP record.
      this.Value = AppFeatureFlagInfoIPAddress.GetIPAddressesFromString(value) ?? this.Default ?? [];


      if (old != this.Value)
        await this.AppFeature.OnValueChangedAsync(old, this.Value);
    }
  }

  private class AppFeatureFlagInfoJson : AppFeatureFlagInfo
  {
    public string Default;
    public AppFeatureFlagJson AppFeature;
    public new string Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Stored as raw text with no parsing; null falls back to Default.
      var v = this.Value = value ?? this.Default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoPercentage : AppFeatureFlagInfo
  {
    public int Default;
    public AppFeatureFlagPercentage AppFeature;
    public new int Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // Holds the enabled percentage as an integer; parsing and fallback match the int record.
      var v = this.Value = value?.ParseToInt32(this.Default) ?? this.Default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }

  private class AppFeatureFlagInfoTrigger : AppFeatureFlagInfo
  {
    public AppFeatureFlagTrigger AppFeature;
    public new DateTimeOffset Value { get => this.AppFeature._Value; set => this.AppFeature._Value = value; }

    public async override ValueTask SetValue(string value)
    {
      var old = this.Value;
      // No Default exists; a null parse gives default(DateTimeOffset), and DateTimeOffset equality
      // compares instants, so the same moment in another offset raises no callback.
      var v = this.Value = value.ParseToDateTimeOffset(null) ?? default;
      if (old != v)
        await this.AppFeature.OnValueChangedAsync(old, v);
    }
  }
}
