/*
 * Keeps an in-memory table of named locks, keyed by quantum space id, service name and lowercased
 * mutex name, each holding its holder (entity id plus owner code) and an expiry, and mirrors every
 * accepted change into the AppMutexes table through a request queue. Start purges expired rows,
 * loads the rest as held locks, then starts a five-minute cleanup worker. Lock, Release and
 * Refresh change an entry under a lock on that entry and then enqueue it. The flush worker later
 * writes each queued entry's current state as one row.
 */
using System.Collections.Concurrent;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse.SubSystems.App.DistributedMutex
{
	internal sealed class DistributedMutexManager
	{
		/// <summary>
		/// Must stay a power of two matching LockerIndexMask: a hash of 0x12345 masks to 0x345,
		/// index 837, and any negative hash still masks into 0..4095.
		/// </summary>
		private const int LockerCount = 4096;
		private const int LockerIndexMask = 0xfff;
		private readonly RequestQueueConsumer<MutexInfo> rqc_FlushUpdatesToDatabase;
		private readonly PeriodicWorker periodicWorker_DBCleanup;

		/// <summary>
		/// Striped locks used only to serialize creation of new entries in getMutexInfo; the
		/// entries themselves are guarded by locking the MutexInfo instance.
		/// </summary>
		private readonly object[] Lockers = new object[LockerCount];

		private readonly ConcurrentDictionary<LocalMutexKey, MutexInfo> Mutexes = new ConcurrentDictionary<LocalMutexKey, MutexInfo>();

		/// <summary>
		/// Scratch set for the flush worker; MutexInfo does not override Equals, so repeats of the
		/// same instance in one batch collapse to a single database write.
		/// </summary>
		private readonly HashSet<MutexInfo> tmpSet = new HashSet<MutexInfo>(100);



		public DistributedMutexManager()
		{
			for (int i = 0; i < Lockers.Length; i++)
				Lockers[i] = new object();

			rqc_FlushUpdatesToDatabase = new RequestQueueConsumer<MutexInfo>(rqcworker_FlushUpdatesToDatabase, 500000, RequestQueueConsumer.FloodingProtectionMethods.DropOlder);
			periodicWorker_DBCleanup = new PeriodicWorker(periodicWorker_CleanupDB_Handler, TimespanEx.FromMinutes(5));
		}

		public async Task Start()
		{
			//load all mutexes
			try
			{
				await using var db = Registry.DB_AppData.GetDB();

				// Cutoff is one second before now, in milliseconds since the serialization epoch,
				// the same unit AbsoluteExpirationAt is stored in.
				var now = (long)(DateTime.UtcNow.AddSeconds(-1) - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

				await db.AppMutexes.Where(e => now > e.AbsoluteExpirationAt).ExecuteDeleteAsync();
				// Rows that survive the purge are restored as held, keeping their holder and
				// expiry, so holders from before a restart keep their locks until expiry.
				await foreach (AppMutex nextMutex in db.AppMutexes)
				{
					var key = new LocalMutexKey(nextMutex.QuantumSpaceId, nextMutex.ServiceName, nextMutex.Name);

					Mutexes[key] = new MutexInfo(key)
					{
						IsLocked = true,
						OwnerCode = nextMutex.OwnerCode,
						LockedByEntityId = nextMutex.EntityId,
						ExpiresAt = TimespanEx.TimestampSerializationEpoch.AddMilliseconds(nextMutex.AbsoluteExpirationAt)
					};
				}

			}
			catch
			{
				//we do not really need to mutexes to be loaded
			}

			//cleanup db every 5 minutes
			periodicWorker_DBCleanup.Start();
		}

		/// <summary>
		/// IsSuccess is false only on cancellation; a lock still held after all attempts gives
		/// (true, null, false).
		/// </summary>
		public async ValueTask<(bool IsSuccess, string Error, bool IsMutexObtained)> Lock(long qSpaceId, string serviceName, string mutexName, int ownerCode, string entityId, CancellationToken cancellationToken)
		{
			var key = new LocalMutexKey(qSpaceId, serviceName, mutexName?.ToLowerInvariant());

			var mutex = getMutexInfo(mutexName, ref key);
			var isSuccess = false;

			// 100 attempts with 20 ms pauses, about two seconds of waiting; the delay ignores the
			// token, so cancellation is seen at the next attempt.
			for (int i = 0; i < 100; i++)
			{
				if (cancellationToken.IsCancellationRequested)
					return (false, "Cancellation requested", false);

				// Not reentrant: the holder's own second call fails until release or expiry, while
				// an expired lock is taken over by anyone.
				if (doLock(mutex, ownerCode, entityId))
				{
					isSuccess = true;
					break;
				}

				//wait for 20 milliseconds
				await Task.Delay(20);
			}

			if (!isSuccess)
				return (true, null, false);

			// Persistence happens later in the flush worker, so the caller gets the lock before
			// the row is written.
			await rqc_FlushUpdatesToDatabase.EnqueueAsync(mutex);
			return (true, null, true);
		}

		public async ValueTask<(bool IsSuccess, string Error)> Release(long qSpaceId, string serviceName, string mutexName, int ownerCode, string entityId, CancellationToken cancellationToken)
		{
			var key = new LocalMutexKey(qSpaceId, serviceName, mutexName?.ToLowerInvariant());

			// Without creation, an unknown name counts as already released.
			MutexInfo mutex = getMutexInfo(mutexName, ref key, false);
			if (mutex == null)
				return (true, null);

			lock (mutex)
			{
				if (!mutex.IsLocked)
					return (true, null);

				// An expired but not yet retaken lock still requires the same entity and owner
				// code to release.
				if (mutex.LockedByEntityId != entityId)
					return (false, $"Mutex was locked from a different entity {mutex.LockedByEntityId}");

				if (mutex.OwnerCode != ownerCode)
					return (false, $"Mutex was locked from a different thread");

				mutex.IsLocked = false;
				mutex.LockedByEntityId = null;
				mutex.OwnerCode = 0;
				// Clearing IsLocked makes the flush worker delete the row.
				mutex.ExpiresAt = default;
			}

			await rqc_FlushUpdatesToDatabase.EnqueueAsync(mutex);
			return (true, null);
		}

		public async ValueTask<bool> Refresh(long qSpaceId, string serviceName, string mutexName, int ownerCode, string entityId, CancellationToken cancellationToken)
		{
			var key = new LocalMutexKey(qSpaceId, serviceName, mutexName?.ToLowerInvariant());

			MutexInfo mutex = getMutexInfo(mutexName, ref key, false);
			if (mutex == null)
				return false;

			lock (mutex)
			{
				if (!mutex.IsLocked)
					return false;

				if (mutex.LockedByEntityId != entityId)
					return false;

				if (mutex.OwnerCode != ownerCode)
					return false;

				// Expiry is not checked here, so a holder whose lease lapsed can still extend it
				// if nobody took the lock over.
				mutex.ExpiresAt = DateTime.UtcNow + DefaultAbsoluteExpiration;
			}

			await rqc_FlushUpdatesToDatabase.EnqueueAsync(mutex);
			return true;
		}

		private MutexInfo getMutexInfo(string mutexName, ref LocalMutexKey key, bool createIfMissing = true)
		{
			// Lock-free fast path; the second lookup under the stripe lock ensures two threads
			// racing on one key share a single instance.
			if (Mutexes.TryGetValue(key, out var mutex))
				return mutex;

			//another thread may have already created the same mutex, so we need to lock
			lock (Lockers[(key.GetHashCode() & LockerIndexMask)])
			{
				if (Mutexes.TryGetValue(key, out mutex))
					return mutex;

				if (!createIfMissing)
					return null;

				Mutexes[key] = mutex = new MutexInfo(key);
				return mutex;
			}
		}

		/// <summary>
		/// A failed batch is not re-enqueued here; the next change to a mutex writes its full
		/// current state again.
		/// </summary>
		private async ValueTask rqcworker_FlushUpdatesToDatabase(ArraySegment<MutexInfo> items)
		{
			tmpSet.Clear();
			tmpSet.AddFromSource(items);

			try
			{
				await using var db = Registry.DB_AppData.GetDB();
				foreach (var entry in tmpSet)
				{
					var key = entry.Key;
					// Looked up by the lowercased service and mutex names, so keys differing only
					// in service name case map to the same row.
					AppMutex mutexDBEntry = await db.AppMutexes.Where(
						m => m.QuantumSpaceId == key.QuantumSpaceId && m.ServiceNameNormalized == entry.ServiceNameNormalized && m.Name == entry.MutexNameNormalized
					).FirstOrDefaultAsync();

					// The state is read under the entry's lock, so a release running meanwhile cannot
					// leave a held row without its entity.
					bool isLocked;
					string lockedByEntityId;
					int ownerCode;
					DateTime expiresAt;
					lock (entry)
						(isLocked, lockedByEntityId, ownerCode, expiresAt) = (entry.IsLocked, entry.LockedByEntityId, entry.OwnerCode, entry.ExpiresAt);

					if (!isLocked)
					{
						if (mutexDBEntry != null)
							db.Remove(mutexDBEntry);
						continue;
					}

					if (mutexDBEntry == null)
					{
						mutexDBEntry = new AppMutex
						{
							Name = entry.MutexNameNormalized,
							QuantumSpaceId = key.QuantumSpaceId,
							ServiceName = key.ServiceName,
							ServiceNameNormalized = entry.ServiceNameNormalized,
							Scope = key.ServiceName == null ? GlowAppScope.Qspace : GlowAppScope.Service,
							Timestamp = DateTime.UtcNow.Ticks,
							AbsoluteExpirationAt = (long)(expiresAt - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds
						};

						db.Add(mutexDBEntry);
					}

					// Runs for new and existing rows alike, overwriting holder and expiry with the
					// snapshot.
					mutexDBEntry.Timestamp = DateTime.UtcNow.Ticks;
					mutexDBEntry.OwnerCode = ownerCode;
					mutexDBEntry.EntityId = lockedByEntityId;
					mutexDBEntry.AbsoluteExpirationAt = (long)(expiresAt - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;
				}

				// One save per batch; if it throws, no change from the batch is kept.
				await db.SaveChangesAsync();
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Error while flushing mutex updates to db");

				//we do not want to pollute the logs with this error, so we wait 150ms
				await Task.Delay(150);
			}
			finally
			{
				tmpSet.Clear();
			}
		}

		private async ValueTask periodicWorker_CleanupDB_Handler(CancellationToken cancellationToken)
		{
			try
			{
				await using var db = Registry.DB_AppData.GetDB();

				var now = (long)(DateTime.UtcNow.AddSeconds(-1) - TimespanEx.TimestampSerializationEpoch).TotalMilliseconds;

				// Only database rows are deleted; in-memory entries expire through the IsExpired
				// check in doLock.
				var deletedMutexes = await db.AppMutexes.Where(e => now > e.AbsoluteExpirationAt).ExecuteDeleteAsync(cancellationToken);
				if (deletedMutexes > 0)
					DebugEx.TraceLog("Deleted {} expired mutexes");
			}
			catch
			{
				//ignore
			}
		}

		public async Task StopAsync()
		{
			// Stops only the cleanup worker.
			periodicWorker_DBCleanup.Stop();
		}

		#region Classes
		/// <summary>
		/// Lease length set by doLock and by Refresh.
		/// </summary>
		private static readonly TimeSpan DefaultAbsoluteExpiration = TimeSpan.FromSeconds(165);

		private readonly struct LocalMutexKey : IEquatable<LocalMutexKey>
		{
			public readonly long QuantumSpaceId;
			public readonly string ServiceName;
			public readonly string MutexName;

			public LocalMutexKey(long quantumSpaceId, string serviceName, string mutexName)
			{
				QuantumSpaceId = quantumSpaceId;
				ServiceName = serviceName;
				MutexName = mutexName;
			}

			public override bool Equals(object obj)
			{
				if (obj is LocalMutexKey key)
					return Equals(ref key);
				return false;
			}

			public bool Equals(LocalMutexKey other) => Equals(ref other);

			public bool Equals(ref LocalMutexKey other)
			{
				// Ordinal string comparison: MutexName arrives lowercased from the public methods,
				// but ServiceName is compared case-sensitively as given.
				return QuantumSpaceId == other.QuantumSpaceId
					&& ServiceName == other.ServiceName
					&& MutexName == other.MutexName;
			}

			public override int GetHashCode()
			{
				return HashCode.Combine(QuantumSpaceId, ServiceName, MutexName);
			}
		}

		/// <summary>
		/// Its mutable fields are read and written only while holding a lock on the instance,
		/// except in Start.
		/// </summary>
		sealed class MutexInfo
		{
			public readonly LocalMutexKey Key;
			public readonly string ServiceNameNormalized;
			public readonly string MutexNameNormalized;

			public bool IsLocked;
			public string LockedByEntityId;
			public int OwnerCode;
			public DateTime ExpiresAt;

			/// <summary>
			/// After release ExpiresAt is default, so it counts as expired, though IsLocked is
			/// false then anyway.
			/// </summary>
			public bool IsExpired => DateTime.UtcNow > ExpiresAt;

			public MutexInfo(LocalMutexKey key)
			{
				Key = key;
				ServiceNameNormalized = key.ServiceName?.ToLowerInvariant();
				MutexNameNormalized = key.MutexName?.ToLowerInvariant();
			}

		}

		private static bool doLock(MutexInfo mutex, int ownerCode, string entityId)
		{
			lock (mutex)
			{
				if (mutex.IsLocked && !mutex.IsExpired)
					return false;

				mutex.IsLocked = true;
				mutex.LockedByEntityId = entityId;
				mutex.OwnerCode = ownerCode;
				mutex.ExpiresAt = DateTime.UtcNow + DefaultAbsoluteExpiration;
				return true;
			}
		}

		#endregion
	}

}
