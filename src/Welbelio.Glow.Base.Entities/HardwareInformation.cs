/*
 * Gathers a one-time hardware snapshot in the background and publishes it as a JSON string in a
 * static field. The static constructor starts the collection on the thread pool, so
 * HardwareInfoJson stays null until that work finishes, and it also stays null if building the
 * snapshot throws. The Hardware.Info probes run one by one, and memory and drive sizes are turned
 * into gigabyte strings.
 */
using System.ComponentModel;
using Hardware.Info;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.Entities;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class HardwareInformation
{
    /// <summary>
    /// Null until the background collection finishes; readers must handle null, because a failed
    /// collection never sets it.
    /// </summary>
    public static string? HardwareInfoJson;

    static HardwareInformation()
    {
        // Fire-and-forget: the task is not awaited, so type initialization returns at once and any
        // exception is swallowed inside getInfo.
        Task.Run(getInfo);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static string toGBstring(ulong value)
    {
        // Divides by 1024³. For example, 8589934592 bytes gives 8 and formats as "8 GB", and
        // 1610612736 bytes gives "1.5 GB". A zero value formats as " GB", because the '#'
        // placeholders drop a lone zero.
        double conversion = 1024.0 * 1024.0 * 1024.0;
        double convertedValue = value / conversion;

        return $"{convertedValue:#.##} GB";
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    private static async Task getInfo()
    {
        try
        {
            HardwareInfo hardwareInfo = new();
            // Each refresh has its own try/catch, so a probe that fails on this platform leaves
            // its section at whatever the library holds and the later probes still run.
            try
            {
                hardwareInfo.RefreshOperatingSystem();
            }
            catch
            {
            }

            try
            {
                hardwareInfo.RefreshMemoryStatus();
            }
            catch
            {
            }

            try
            {
                hardwareInfo.RefreshCPUList();
            }
            catch
            {
            }

            try
            {
                hardwareInfo.RefreshDriveList();
            }
            catch
            {
            }

            try
            {
                hardwareInfo.RefreshNetworkAdapterList();
            }
            catch
            {
            }

            var os   = hardwareInfo.OperatingSystem;
            var hmem = hardwareInfo.MemoryStatus;

            // Anonymous object serialized to JSON and then trimmed. Network speed is divided by
            // 10⁹, so 1000000000 becomes "1 Gbps". Each IP list is turned into strings through
            // ToListOrNull.
            var json = new
            {
                   OS = new { os.Name, os.Version, os.VersionString },

                   Memory = new
                   {
                       Total = HardwareInformation.toGBstring(hmem.TotalPhysical),
                       Available = HardwareInformation.toGBstring(hmem.AvailablePhysical),
                       PagefileTotal = HardwareInformation.toGBstring(hmem.TotalPageFile),
                       PagefileAvailable = HardwareInformation.toGBstring(hmem.AvailablePageFile),
                   },

                   CPU = hardwareInfo.CpuList.Select(x=>new { x.Name, x.Caption, x.Description, x.Manufacturer, x.ProcessorId, x.MaxClockSpeed, x.NumberOfCores, x.NumberOfLogicalProcessors, x.L3CacheSize, x.L2CacheSize, x.L1DataCacheSize, x.L1InstructionCacheSize }),
                   Drive = hardwareInfo.DriveList.Select(x=>new { x.Name, x.Caption, x.Description, x.Manufacturer, x.Model, x.SerialNumber, x.Partitions, Size=HardwareInformation.toGBstring(x.Size) }),
                   Network = hardwareInfo.NetworkAdapterList.Select(x => new
                   {
   x.Name, x.Caption, x.Description, x.Manufacturer, x.ProductName, x.NetConnectionID,
                       x.AdapterType, Speed = $"{x.Speed / 1000.0 / 1000.0 / 1000.0:#.##} Gbps",
                       x.MACAddress,
                       IPAddressList = x.IPAddressList.Select(ip => ip.ToString()).ToListOrNull(), IPSubnetList = x.IPSubnetList.Select(ip => ip.ToString()).ToListOrNull(),
                       DHCPServer = x.DHCPServer.ToString(), DefaultIPGatewayList = x.DefaultIPGatewayList.Select(ip => ip.ToString()).ToListOrNull(), DNSServerSearchOrderList = x.DNSServerSearchOrderList.Select(ip => ip.ToString()).ToListOrNull(),
                   }),
               }.ToJSONUnsafe()?.TrimOrNull();

                HardwareInfoJson = json;
        }
        catch
        {
        }
    }
}
