/*
 * Counts the distributed jobs in one queue that pass a set of request filters. The scope decides
 * whether the queue is looked up under the caller's service name or space-wide. The queue metadata
 * supplies the slot and queue id that bound the database query. Each filter then narrows that
 * query with another Where before a briefly cached count runs. Failures inside the lookup or the
 * query come back as IsSuccess false rather than as exceptions.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.SubSystems.App.DistributedJobs;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using JobMessages = Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;

namespace Welbelio.Glow.Lighthouse.FiberBusses.AppBusHandlers.DistributedJobs;

public static class CountJobs
{
    public static async Task<JobMessages.CountJobs.Response> Handle
    (
		IFiber fiber,

		JobMessages.CountJobs.Request? req,
		CancellationToken cancellationToken
    )
    {
		_ = req!.GetEntityId();
		_ = req!.GetEntityType();
		long quantumSpaceFence = req!.GetQuantumSpaceFence();
		string? serviceName = req!.GetServiceName();

		// An unknown scope throws here, outside the try block, so it reaches the caller as an
		// exception instead of an IsSuccess false response.
		switch (req.Scope)
		{
			case GlowAppScope.SERVICE:
				{
					break;
				}
			case GlowAppScope.GLOBAL:
				{
					// As in Add/RequestJob: only the space-wide (GLOBAL) scope clears the service name
					// before the queue lookup; SERVICE keeps the one taken from the request.
					serviceName = null;
					break;
				}
			default:
				{
					throw new Exception("Unknown scope");
				}
		}

		try
		{
			await using dbAppDataSchemaContext db = Registry.DB_AppData.GetDB();

			DistributedJobManager.QueueMetadataDesc? queue =
				await Registry
				.AppDistributedJobs
				.GetQueueMetadata(quantumSpaceFence, serviceName, req.Queue, cancellationToken);

			if (queue is null)
			{
				throw new Exception("Could not find or create queue");
			}

			// Jobs are read from the table set for the queue's slot and limited to this queue's
			// id, and every filter below only removes rows from this set.
			IQueryable<AppJob> query =
				db
				.GetAppJobs(queue.SlotId)
				.Where(j => j.QueueId == queue.Id);

			// Each state and job type flag removes its rows only when it is false; any other value
			// leaves those rows counted.
			if (req.Filter_Completed is false)
			{
				query = query.Where(c => c.State != AppJobStates.Completed);
			}
			if (req.Filter_Pending is false)
			{
				query = query.Where(c => c.State != AppJobStates.Pending);
			}
			if (req.Filter_Scheduled is false)
			{
				query = query.Where(c => c.State != AppJobStates.Scheduled);
			}
			if (req.Filter_Running is false)
			{
				query = query.Where(c => c.State != AppJobStates.Running);
			}
			if (req.Filter_Failed is false)
			{
				query = query.Where(c => c.State != AppJobStates.Failed);
			}
			if (req.Filter_Faulted is false)
			{
				query = query.Where(c => c.State != AppJobStates.Faulted);
			}
			if (req.Filter_Canceled is false)
			{
				query = query.Where(c => c.State != AppJobStates.Canceled);
			}

			if (req.Filter_OneTime is false)
			{
				query = query.Where(c => c.JobType != AppJobTypes.OneTime);
			}
			if (req.Filter_Recurring is false)
			{
				query = query.Where(c => c.JobType != AppJobTypes.Recurring);
			}

			// Both bounds are inclusive and compared as ticks against AddedAtTicks, so a from and
			// to set to the same instant still count a job added at exactly that tick.
			if (req.Filter_TimestampFrom != null)
			{
				DateTime tsf = req.Filter_TimestampFrom.Value;
				query = query.Where(f => f.AddedAtTicks >= tsf.Ticks);
			}
			if (req.Filter_TimestampTo != null)
			{
				DateTime tst = req.Filter_TimestampTo.Value;
				query = query.Where(f => f.AddedAtTicks <= tst.Ticks);
			}

			// Every usable tag filter adds its own Where, so a job must satisfy all of them, each
			// through at least one of its tags; entries with a null or empty key are skipped.
			if (req.Filter_Tags is not null && req.Filter_Tags.Count > 0)
			{
				foreach (var tagFilter in req.Filter_Tags)
				{
					if (tagFilter is null || string.IsNullOrEmpty(tagFilter.Key))
					{
						continue;
					}

					// The key is trimmed and lowercased so it can be compared with NameNormalized.
					string? key = tagFilter.Key.Trim()?.ToLowerInvariant();
					string? value = tagFilter.Value?.TrimOrNull();

					if (value is not null)
					{
						// Asterisks at the ends turn the value into a pattern: *abc* matches
						// values containing abc, abc* those starting with it, and *abc those
						// ending with it; a lone * is too short for any pattern and is compared
						// literally.
						if (value.Length > 2 && value.StartsWith('*') && value.EndsWith('*'))
						{
							string searchString = value[1..^1];
							query = query.Where(c => c.Tags
								.Any(t => t.Tag.NameNormalized == key && t.Value.Contains(searchString))
							);
						}
						else if (value.Length > 1 && value.EndsWith('*'))
						{
							string searchString = value[0..^1];
							query = query.Where(c => c.Tags
								.Any(t => t.Tag.NameNormalized == key && t.Value.StartsWith(searchString))
							);
						}
						else if (value.Length > 1 && value.StartsWith('*'))
						{
							string searchString = value[1..];
							query = query.Where(c => c.Tags
								.Any(t => t.Tag.NameNormalized == key && t.Value.EndsWith(searchString))
							);
						}
						else
						{
							query = query.Where(c => c.Tags
								.Any(t => t.Tag.NameNormalized == key && t.Value == value)
							);
						}
					}
					else // KEY-ONLY filter
					{
						// Without a value, the same asterisk rules apply to the tag name itself,
						// so *err* counts jobs having any tag whose normalized name contains err.
						if (key!.Length > 2 && key.StartsWith('*') && key.EndsWith('*'))
						{
							string searchString = key[1..^1];
							query = query.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.Contains(searchString)));
						}
						else if (key.Length > 1 && key.EndsWith('*'))
						{
							string searchString = key[0..^1];
							query = query.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.StartsWith(searchString)));
						}
						else if (key.Length > 1 && key.StartsWith('*'))
						{
							string searchString = key[1..];
							query = query.Where(c => c.Tags.Any(t => t.Tag.NameNormalized.EndsWith(searchString)));
						}
						else
						{
							query = query.Where(c => c.Tags.Any(t => t.Tag.NameNormalized == key));
						}
					}
				}
			}

			// The count is cached for 25 milliseconds with absolute expiry, so identical requests
			// within that window can receive the same number.
			long count =
				await query
				.Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
				.LongCountAsync(cancellationToken);

			return new JobMessages.CountJobs.Response
			{
				IsSuccess = true,

				Count = count
			};
		}
		catch
		{
			return new JobMessages.CountJobs.Response()
			{
				IsSuccess = false
			};
		}
    }
}
