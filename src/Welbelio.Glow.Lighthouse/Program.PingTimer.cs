/*
 * Builds and sends a periodic heartbeat. Each run collects process and host metrics, per-space
 * request counts and network byte totals into one ping request. On the primary Lighthouse the ping
 * goes straight to the local registry; on any other it is sent over the fiber message bus to the
 * primary. The primary also checks the database with a write and read-back, gated by a next-due
 * timestamp. A shared flag makes a call return at once while an earlier run is still in progress,
 * and the CPU figure depends on a timestamp and CPU-time total kept between runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.SDK;

using FPing = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using PingBusConstants = Welbelio.Glow.API.Internal.Fiber.PingBus.Constants;
using FiberCommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using LighthouseConstants = Welbelio.Glow.API.Internal.Lighthouse.Constants;

namespace Welbelio.Glow.Lighthouse;

public static partial class Program
{
    /// <summary>
    /// Being async void, nothing can observe an exception from here, so the body catches everything
    /// and the running flag is cleared in finally.
    /// </summary>
    private static async void _pingTimerHandler()
    {
        if (__pingTimerHandlerRunning)
            return;
        __pingTimerHandlerRunning = true;
        try
        {
            // Yields after setting the flag, so the caller regains control before any measurement
            // or I/O starts.
            await Task.Yield();

            // DATABASE healthcheck
            if (Registry.LighthouseMode == LighthouseMode.Primary && TimespanEx.GetTimeStamp() > _dbCheckLastTimestamp)
            {
                var exception = (Exception?)null;
                try
                {
                    // A random value is written and read back; any mismatch is thrown, so it takes
                    // the same failure path as an I/O error.
                    int testVal = Welbelio.MathTools.GetRandomNumber(0, 1000000);
                    await Registry.WriteConfig("pingCheck", testVal);
                    int testValReadBack = await Registry.ReadConfig("pingCheck", 0);
                    if (testValReadBack != testVal)
                        throw new Exception("Invalid read-back");
                    // After success the next check is due in one minute.
                    _dbCheckLastTimestamp = TimespanEx.GetTimeStamp() + TimespanEx.FromMinutes(1.0);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    // After failure the next check is pushed back fifteen minutes.
                    _dbCheckLastTimestamp = TimespanEx.GetTimeStamp() + TimespanEx.FromMinutes(15.0);
                }
                // The incident is reported outside the check's try, and its own failure is
                // swallowed, so the back-off timestamp is already set either way.
                if (exception != null)
                    try
                    {
                        await Helpers.ReportIncident(IncidentTypes.Entity_InternalError, null, "Lighthouse database health-check failed", "Lighthouse cannot read/write to Main database (health-check failed).", "Lighthouse.HealthCheck.Database.Main", null, null, exception);
                    }
                    catch { }
            }

            var myFiberMQ = Registry.SystemFiberMQ;
            // Without a bus no ping is built at all, even in primary mode where the bus is not
            // used for delivery.
            if (myFiberMQ == null)
                return;

            float cpuLoad = 0;
            try
            {
                var currentTimestamp = TimespanEx.GetTimeStamp();
                var timeDiffMs = Math.Max(0, (currentTimestamp - _cpuMeasureLastTimestamp).MillisecondsI);

                double currentCpuTotalTime = myProcess?.TotalProcessorTime.TotalMilliseconds ?? 0.0;
                var timeOffsetMs = (currentCpuTotalTime - _cpuLastCpuTotalTimeMs).ClampFloor(0d);
                // Load is CPU time used divided by wall time across all cores. For example, with 4
                // cores and 1000 ms elapsed, a 2000 ms growth gives 2000/(4*1000) = 0.5. Saturate
                // keeps the result within 0 to 1.
                cpuLoad = (float)((timeOffsetMs / ((double)Environment.ProcessorCount * timeDiffMs)).Saturate());

                // The baselines are only advanced when the measurement got this far.
                _cpuMeasureLastTimestamp = currentTimestamp;
                _cpuLastCpuTotalTimeMs = currentCpuTotalTime;
            }
            catch { }


            var spaces = Registry.QuantumSpaces.Values;
            // Interlocked.Exchange reads each space's counter and resets it to zero in one step,
            // so each ping carries the requests counted since the previous one.
            var spacesMsg = spaces.Select(q =>
                new FPing.Request.QuantumSpaceDescriptor() {
                    Id = q.Id,
                    Health = 0xFF,
                    DeploymentId = q.DeploymentId ?? 0,
                    RequestCount = Interlocked.Exchange(ref q.Metrics_RequestCounter, 0u),
                }).ToList();

            // SYSTEM MEMORY USAGE
            uint memTotal = 0;
            uint memUsed = 0;
            try
            {
                // Bytes are converted to MiB; 16 GiB becomes 16384.
                memTotal = (uint)(EnvironmentEx.TotalPhysicalMemory / 1048576.0f).Clamp(0f, uint.MaxValue);
                var usedMem = (EnvironmentEx.TotalPhysicalMemory - EnvironmentEx.TotalAvailableMemory).ClampFloor(0UL);
                memUsed = (uint)(usedMem / 1048576UL).Clamp(0UL, uint.MaxValue);
            }
            catch { }

            // PROC MEMORY USAGE
            uint procMemUsed = 0;
            try
            {
                ulong usage = (ulong)await EnvironmentEx.GetProcessMemoryUsageAsync();
                procMemUsed = (uint)(usage / 1048576UL).Clamp(0UL, uint.MaxValue);
            }
            catch { }

            // DISK INFO
            byte diskFree = 0;
            try
            {
                DriveInfo driveInfo = new DriveInfo(Registry.Configs.DataPath);
                // The free fraction is scaled to a byte; 40% free gives 0.4*255 = 102.
                diskFree = (byte)((((double)driveInfo.TotalFreeSpace / driveInfo.TotalSize)).Saturate() * 255);
            }
            catch { }

            uint reportedNetTxKb = 0;
            uint reportedNetRxKb = 0;
            try
            {
                var metrics = myFiberMQ.GetMetrics(true);
                ulong txBytes = metrics.Item1;
                ulong rxBytes = metrics.Item2;

                // Byte totals are reported in whole KiB, so remainders under 1024 bytes are
                // dropped.
                reportedNetTxKb = (uint)(txBytes / 1024UL);
                reportedNetRxKb = (uint)(rxBytes / 1024UL);
            }
            catch { }

            // Build message
            var msg = new FPing.Request() {
                Timestamp = DateTime.UtcNow,
                Flags = Registry.Configs.IsEphemeral ? FPing.Request.eFlags.IsEphemeral : FPing.Request.eFlags.NONE,
                QuantumSpaces = spacesMsg,
                Health = 0xFF,
                Entity_CPU_Usage = (byte)((cpuLoad * 255f).Clamp(0f, 255f)),
                Entity_MemoryUsed_MB = procMemUsed,
                Entity_Disk_Free = diskFree,
                Entity_Disk_Usage = 0,
                HostMachine_CPU_Usage = 0,
                HostMachine_MemoryUsed_MB = memUsed,
                HostMachine_TotalPhysicalMemory_MB = memTotal,
                RequestCount = 0,
                NetworkTx = reportedNetTxKb,
                NetworkRx = reportedNetRxKb,
            };

            // Send local message
            if (Registry.LighthouseMode == LighthouseMode.Primary)
            {
                // The ping is stamped with this entity's type and id and handed to the registry on
                // the thread pool without awaiting.
                msg.SetEntityType(Registry.EntityType);
                msg.SetEntityId(Registry.EntityId);
                Task.Run(() => Registry.ReceiveMessage(msg)).IgnoreWarning();
                return; // if this Lighthouse is the master Lighthouse, exit here
            }

            // Send ping to master Lighthouse
            string exchangeName = PingBusConstants.ExchangeName;
            string routingKey = myFiberMQ.BuildRoutingKey(FiberCommonConstants.LighthousePrimary, true);
            // The send waits up to 1.75 ping intervals.
            var timeout = LighthouseConstants.PingInterval * 1.75f;
            ushort responseCode = 0;
            bool expectResponse = true;
            var success = await myFiberMQ.SendMessage(exchangeName, routingKey, msg, timeout, responseCode, expectResponse, false);
            if (!success)
            {
                // Counter values 0 to 4 each log a warning and value 5 logs a pause notice. Later
                // failures are silent until a success logs recovery and resets the counter.
                if (__pingErrorsCounter < 5)
                    Console.WriteLine("WARN ** failed to send ping to primary lighthouse."); // error message
                else if (__pingErrorsCounter == 5)
                    Console.WriteLine("WARN ** Ping to primary lighthouse failure reporting paused. ");
                ++__pingErrorsCounter;
            }
            else
            {
                if (__pingErrorsCounter != 0)
                    Console.WriteLine("INFO ** Ping to primary lighthouse succeeded!"); // success message
                __pingErrorsCounter = 0; // Reset error counter
            }
        }
        catch
        {
        }
        finally
        {
            // Runs on every exit, including the early returns, so the next timer tick is not
            // blocked.
            __pingTimerHandlerRunning = false;
        }
    }
}
