/*
 * Keeps one quantum space's settings, applied and intended enabled state, current hologram,
 * per-service supervisors and loggers. Save writes the settings as AES-encrypted JSON. Reload
 * requests from every RequestHologramReload overload go into one queue, and reloadHandler drains
 * them in batches under locker. Each batch applies enable and disable changes and picks the newest
 * requested hologram. It then writes that hologram to disk, filters its services and deploys them
 * through supervisors, and removes supervisors for services no longer listed.
 */
using Welbelio.Glow.Base;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.VFSharp.Common.Types.Collections;
using System.ComponentModel;

namespace Welbelio.Glow.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class QuantumSpaceInfo
{
    public long Id;
    public string Name;
    public PIIHandlingModes LoggingHandlingMode_IP, LoggingHandlingMode_Email, LoggingHandlingMode_Telephone, LoggingHandlingMode_CreditCard;
    public Microsoft.Extensions.Logging.LogLevel LogLevel;
    public uint RequestCounter;
    public bool IsEnabled => _IsEnabled;
    /// <summary>
    /// True only when the applied state and the intent are both enabled, so it turns false as soon
    /// as a disable is requested, before the reload runs.
    /// </summary>
    public bool IsEnabledAndNotIntentsToDisable => _IsEnabled && IsEnabledIntent;
    /// <summary>
    /// IsEnabledIntent is the requested state and _IsEnabled the applied one; reloadHandler brings
    /// the applied state in line with the intent.
    /// </summary>
    public bool _IsEnabled = true, IsEnabledIntent = true; //if disabled, ignore the qspace.
    public Hologram Hologram { get; private set; }
    public long DeploymentId => Hologram?.DeploymentId ?? 0;
    public bool IsProduction => Hologram is not null && Hologram.QuantumSpaceType == QuantumSpaceTypes.Production;
    public bool IsDevelopment => Hologram is not null && Hologram.QuantumSpaceType == QuantumSpaceTypes.Development;
    public AsyncLocker locker = new();
    public readonly DictionaryTS<string, ServiceSupervisor> Supervisors = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// The services Lighthouse's hail marks disabled: their hosts do not run here. A change is picked up by the next reload.
    /// </summary>
    public HashSet<string> DisabledServices = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Read and cleared by each reload; while the intent is enabled, a set flag forces a redeploy
    /// even without a new hologram.
    /// </summary>
    public bool DisabledServicesChanged;
    readonly DictionaryTS<string, ServiceLogger> ServiceLogs = new(StringComparer.OrdinalIgnoreCase);
    public readonly ServiceLogger Logger;
    /// <summary>
    /// Null until the first reload, so the first batch always takes the enable or disable branch.
    /// </summary>
    bool? wasEnabled;

    readonly RequestQueueConsumer<(TaskCompletionSource TCS, Hologram Hologram)> rqc_reloadRequests;

    public QuantumSpaceInfo()
    {
	rqc_reloadRequests = new(reloadHandler, int.MaxValue, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer);
	Logger = new(this, null);
    }







    public async Task<bool> Save()
    {
	var obj = new dbModel_QuantumSpaceInfo
	{
	    QSpaceId = Id,
	    Name = Name,

	    LoggingHandlingMode_IP = LoggingHandlingMode_IP,
	    LoggingHandlingMode_Email = LoggingHandlingMode_Email,
	    LoggingHandlingMode_Telephone = LoggingHandlingMode_Telephone,
	    LoggingHandlingMode_CreditCard = LoggingHandlingMode_CreditCard,
	    LogLevel = LogLevel,
	    IsEnabled = IsEnabledIntent,
	};
	try
	{
	    // Persists IsEnabledIntent rather than the applied state; any failure in serializing,
	    // encrypting or writing makes Save return false.
	    var encryptedBytes = Cryptography.Symmetric.EncryptBytes_AES(obj.ToJSON2(), Registry.HologramPassword);
	    await File.WriteAllBytesAsync(Registry.GetFile_QSpaceInfo(Id), encryptedBytes);
	    return true;
	}
	catch
	{
	    return false;
	}
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class dbModel_QuantumSpaceInfo
    {
	/// <summary>
	/// Save fills QSpaceId from Id and leaves this Id unset.
	/// </summary>
	public int Id { get; set; }
	public long QSpaceId { get; set; }
	public string Name { get; set; }
	public bool IsEnabled { get; set; }

	public PIIHandlingModes LoggingHandlingMode_IP { get; set; }
	public PIIHandlingModes LoggingHandlingMode_Email { get; set; }
	public PIIHandlingModes LoggingHandlingMode_Telephone { get; set; }
	public PIIHandlingModes LoggingHandlingMode_CreditCard { get; set; }
	public Microsoft.Extensions.Logging.LogLevel LogLevel { get; set; }
    }


    public ServiceLogger GetServiceLogger(string serviceName, bool GetOrCreate = true)
    {

	// Checks without the lock first; the lock and second lookup make sure two racing callers for
	// one name share a single logger. Returns null when the name is missing and GetOrCreate is
	// false.
	var sl = ServiceLogs.TryGetOrDefault(serviceName);
	if (sl is null && GetOrCreate)
	{
	    lock (ServiceLogs)
	    {
		if (!ServiceLogs.TryGetValue(serviceName, out sl))
		    ServiceLogs[serviceName] = sl = new(this, serviceName);
	    }
	}
	return sl;
    }

    /// <summary>
    /// Queues a request with no completion source, so the caller cannot wait for it.
    /// </summary>
    public void RequestHologramReload(Hologram? newHolo) =>  rqc_reloadRequests.EnqueueAsync((null, newHolo));

    public void RequestHologramReload() => rqc_reloadRequests.EnqueueAsync((null, null));
    public Task RequestHologramReloadAsync() => RequestHologramReloadAsync(null);
    /// <summary>
    /// Fires and AWAITS until next execution.
    /// If execution fails the results will be logged
    /// </summary>
    public Task RequestHologramReloadAsync(Hologram? newHolo)
    {
	// Continuations run asynchronously, so awaiting callers don't resume inline inside the
	// handler's finally block.
	var tcs = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
	rqc_reloadRequests.EnqueueAsync((tcs, newHolo));
	return tcs.Task;
    }
    /// <summary>
    /// Handles a batch of queued requests as one reload; locker keeps it from overlapping other
    /// work that takes the same lock.
    /// </summary>
    async ValueTask reloadHandler(ArraySegment<(TaskCompletionSource TCS, Hologram Hologram)> req)
    {
	await locker.GetLockAsync();
	try
	{
	    try
	    {
		var curHolo = Hologram;
		var qname = Name.ToLowerInvariant();
		var wantEnabled = IsEnabledIntent;
		var hasChanges = false;

		if (wasEnabled is null || wasEnabled != wantEnabled)
		{
		    if (!wantEnabled)
		    {
			Logger.WriteLine($"Qspace {Id} ({Name}) marked as disabled, cleaning up deployments...");
			try
			{
			    // Stops all supervisors at once but keeps them in Supervisors; a stop failure is
			    // reported and the disable still goes ahead.
			    var r = Supervisors.Values.Select(s => s.Stop()).ToArray();
			    if (r.Length > 0)
				await Task.WhenAll(r);

			}
			catch (Exception e)
			{
			    DebugEx.Assert(e);
			}
		    }
		    else
		    {
			Logger.WriteLine($"Qspace {Id} ({Name}) marked as enabled, setting up deployments...");
			hasChanges = true;
		    }
		}
		wasEnabled = wantEnabled;
		if (!wantEnabled)
		    _IsEnabled = wantEnabled;

		// Only the request whose hologram has the highest DeploymentId counts, so a batch holding
		// deployments 7 and 9 applies 9.
		var (tcs, reqHologram) = req.Where(r => r.Hologram is not null).MaxItem(r => r.Hologram.DeploymentId);
		// A schema listing 4 services while 3 supervisors exist counts as a change and forces a
		// redeploy.
		if (wantEnabled && reqHologram?.FireflySchema?.Services is not null && reqHologram.FireflySchema.Services.Count != Supervisors.Count)
		    hasChanges = true;
		hasChanges |= wantEnabled && DisabledServicesChanged;
		DisabledServicesChanged = false;

		// The file is written only when the space directory exists, with up to 10 attempts one
		// second apart; after that the new hologram stays in memory only.
		if (reqHologram is not null && curHolo != reqHologram)
		{
		    Hologram = reqHologram;
		    var content = HologramTools.Serialize(reqHologram, true, Registry.HologramPassword);
		    var dirPath = Registry.GetDirectory_QSpace(Id);
		    if (Directory.Exists(dirPath))
		    {

			var hologramPath = EnvironmentEx.PathCombineSafe(dirPath, "Hologram.pghologram");
			for (var i = 0; i < 10; ++i)
			{
			    try
			    {
				await File.WriteAllBytesAsync(hologramPath, content).ConfigureAwait(false);
				break;
			    }
			    catch (Exception e)
			    {
				DebugEx.Assert(e, $"Unhandled exception while updating hologram for qspace {Name}");
				await Task.Delay(1000).ConfigureAwait(false);
				continue;
			    }
			}
		    }
		}
		// Example: enabled, no hologram in the batch and no change flag, so the reload stops here.
		if (!hasChanges && (!wantEnabled || reqHologram is null || reqHologram.DeploymentId == curHolo?.DeploymentId))
		    return; //nothing to do, no hologram request, qspace was disabled

		var holo = Hologram;
		if (holo?.FireflySchema is null)
		    return;
		// Skips deployment only when both versions are non-zero and differ: local 3 with hologram
		// 0 deploys, local 3 with hologram 4 does not.
		if (Registry.MySdkCompatibilityVersion != 0 && holo.SDK_Compatibility_Version > 0 && Registry.MySdkCompatibilityVersion != holo.SDK_Compatibility_Version)
		    return; //Skip deployment if SDK version is not compatible


		var services = holo.FireflySchema.Services;
		if (services is not null && services.Count > 0)
		{
		    QuantumSpaceOptions qso = null;
		    var qspsFilters = Registry.QuantumSpacesFilters;
		    if (qspsFilters is not null && qspsFilters.Count > 0)
		    {
			// Options for this space's own name win over the "*" entry.
			qso ??= qspsFilters.TryGetOrDefault(Name);
			qso ??= qspsFilters.TryGetOrDefault("*");
		    }
		    var servicesOptions = qso?.Services;
		    if (servicesOptions is not null && servicesOptions.Count > 0)
		    {
			var result = new List<ServiceDescriptor>();
			var globalServiceOptions = servicesOptions.TryGetOrDefault("*");


			foreach (var sd in services)
			{
			    ServiceOptions so = default;
			    // A service with no entry of its own, when there is no "*" entry, is always kept;
			    // otherwise its own entry, or else "*", decides through IsEnabled.
			    if (!servicesOptions.TryGetValue(sd.Name, out so) && globalServiceOptions is null)
				result.Add(sd);
			    else
			    {
				so ??= globalServiceOptions;
				if (so.IsEnabled)
				    result.Add(sd);
			    }
			}
			services = result;
		    }



		}
		List<Task> tasks = null;
		if (services is not null)
		{
		    // Self-hosted services get no supervisor here.
		    if (services.Any(s => s.ServiceHost == ServiceHosts.Self_Hosted))
			services = services.WhereNot(s => s.ServiceHost == ServiceHosts.Self_Hosted).ToList();
		    // nor are disabled ones: their supervisors are removed too, and deployed again once enabled
		    services = services.WhereNot(s => DisabledServices.Contains(s.Name)).ToList();
		}

		if (services is not null)
		{
		    tasks = [];
		    foreach (var entry in services)
		    {
			if (entry is null) continue;
			if (!Supervisors.TryGetValue(entry.Name, out var supervisor))
			    Supervisors.Add(entry.Name, supervisor = new(this, entry.Name));

			// A false deploy result is only logged and does not stop the other services.
			var depTask = supervisor.Deploy(holo).ContinueWith(depResTask =>
			{
			    if (!depResTask.Result)
				Logger.WriteLine($"Failed to start service {entry.Name}");
			});
			tasks.Add(depTask);
			//Slow start to avoid overwhelming the server with simultaneous deployments
			await Task.Delay(3000);

		    }

		    var entriesToRemove = new List<KeyValuePair<string, ServiceSupervisor>>();
		    foreach (var kv in Supervisors)
		    {
			// Names are compared case-insensitively, matching the dictionary's comparer.
			if (services is null || !services.Any(sd => sd.Name?.ToLowerInvariant() == kv.Value.ServiceName?.ToLowerInvariant()))
			    entriesToRemove.Add(kv);
		    }

		    foreach (var r in entriesToRemove)
		    {
			//remove the service
			Supervisors.Remove(r.Key);
			// Each supervisor leaves the dictionary before its removal finishes; a false result is
			// only logged.
			var task = r.Value.RemoveAndDispose().ContinueWith(depResTask =>
			{
			    if (!depResTask.Result)
				Logger.WriteLine($"Failed to remove service {Name}/{r.Key}");
			});
			tasks.Add(task);
		    }
		    var taskArray = tasks?.ToArray();
		    if (taskArray?.Length > 0)
			await Task.WhenAll(taskArray).TimeoutAfter(TimespanEx.FromSeconds(300));
		}
		// Only reached when deployment went through; the early returns leave _IsEnabled as it was,
		// except that a disable already set it earlier.
		_IsEnabled = wantEnabled;
	    }
	    catch (Exception e)
	    {
		DebugEx.Assert(e, $"Failed to reload hologram for '{Name}'");
	    }
	}
	finally
	{
	    locker.ReleaseLock();
	    // Every waiting caller in the batch is released, even after an early return or an
	    // exception.
	    req.ForEach(t => t.TCS?.TrySetResult());
	}
    }

}
