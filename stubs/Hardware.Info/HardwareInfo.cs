// Stand-in for the Hardware.Info package (not served by NuGet here): HardwareInfo with only the
// refresh calls and lists the tree uses (HardwareInformation.cs). On Linux it reads
// /etc/os-release, /proc/meminfo, /proc/cpuinfo, /sys/devices/system/cpu and /sys/block; network
// adapters come from System.Net.NetworkInformation; elsewhere only what the runtime tells is filled.
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Hardware.Info;

public class HardwareInfo
{
    public OS OperatingSystem { get; private set; } = new OS();
    public MemoryStatus MemoryStatus { get; private set; } = new MemoryStatus();
    public List<CPU> CpuList { get; private set; } = new List<CPU>();
    public List<Drive> DriveList { get; private set; } = new List<Drive>();
    public List<NetworkAdapter> NetworkAdapterList { get; private set; } = new List<NetworkAdapter>();

    public void RefreshOperatingSystem()
    {
        var os = new OS
        {
            Name = RuntimeInformation.OSDescription,
            VersionString = Environment.OSVersion.VersionString,
            Version = Environment.OSVersion.Version,
        };

        var release = ReadKeyValues("/etc/os-release", '=');
        if (release.TryGetValue("NAME", out var name) && name.Length > 0) os.Name = name;
        if (release.TryGetValue("VERSION", out var version) && version.Length > 0) os.VersionString = version;

        OperatingSystem = os;
    }

    public void RefreshMemoryStatus()
    {
        var mem = new MemoryStatus();
        var info = ReadKeyValues("/proc/meminfo", ':');
        if (info.Count > 0)
        {
            mem.TotalPhysical = KiloBytes(info, "MemTotal");
            mem.AvailablePhysical = KiloBytes(info, "MemAvailable");
            mem.TotalPageFile = KiloBytes(info, "SwapTotal");
            mem.AvailablePageFile = KiloBytes(info, "SwapFree");
        }
        else
        {
            var gc = GC.GetGCMemoryInfo();
            mem.TotalPhysical = (ulong)gc.TotalAvailableMemoryBytes;
            mem.AvailablePhysical = (ulong)Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
        }
        MemoryStatus = mem;
    }

    public void RefreshCPUList()
    {
        var list = new List<CPU>();
        var processors = ReadCpuInfo();
        if (processors.Count == 0)
        {
            list.Add(new CPU
            {
                Name = RuntimeInformation.ProcessArchitecture.ToString(),
                Caption = RuntimeInformation.ProcessArchitecture.ToString(),
                Description = RuntimeInformation.ProcessArchitecture.ToString(),
                NumberOfCores = (uint)Environment.ProcessorCount,
                NumberOfLogicalProcessors = (uint)Environment.ProcessorCount,
            });
            CpuList = list;
            return;
        }

        // one entry per physical package
        foreach (var package in processors.GroupBy(p => p.GetValueOrDefault("physical id") ?? "0"))
        {
            var first = package.First();
            string get(string key) => first.GetValueOrDefault(key) ?? string.Empty;

            var cpu = new CPU
            {
                Name = get("model name"),
                Manufacturer = get("vendor_id"),
                Caption = $"{RuntimeInformation.OSArchitecture} Family {get("cpu family")} Model {get("model")} Stepping {get("stepping")}",
                NumberOfLogicalProcessors = (uint)package.Count(),
            };
            cpu.Description = cpu.Caption;
            cpu.NumberOfCores = uint.TryParse(get("cpu cores"), out var cores) ? cores : cpu.NumberOfLogicalProcessors;

            var cpuDir = "/sys/devices/system/cpu/cpu" + get("processor");
            if (ulong.TryParse(ReadText(Path.Combine(cpuDir, "cpufreq", "cpuinfo_max_freq")), out var maxKHz))
                cpu.MaxClockSpeed = (uint)(maxKHz / 1000);
            else if (double.TryParse(get("cpu MHz"), NumberStyles.Float, CultureInfo.InvariantCulture, out var mhz))
                cpu.MaxClockSpeed = (uint)Math.Round(mhz);

            var cacheDir = Path.Combine(cpuDir, "cache");
            if (Directory.Exists(cacheDir))
            {
                foreach (var index in Directory.GetDirectories(cacheDir, "index*"))
                {
                    var level = ReadText(Path.Combine(index, "level"));
                    var type = ReadText(Path.Combine(index, "type"));
                    var size = ParseSize(ReadText(Path.Combine(index, "size")));
                    switch (level)
                    {
                        case "1" when type == "Data": cpu.L1DataCacheSize = size; break;
                        case "1" when type == "Instruction": cpu.L1InstructionCacheSize = size; break;
                        case "2": cpu.L2CacheSize = size; break;
                        case "3": cpu.L3CacheSize = size; break;
                    }
                }
            }
            list.Add(cpu);
        }
        CpuList = list;
    }

    public void RefreshDriveList()
    {
        var list = new List<Drive>();
        if (Directory.Exists("/sys/block"))
        {
            foreach (var dir in Directory.GetDirectories("/sys/block").OrderBy(d => d, StringComparer.Ordinal))
            {
                // only disks backed by a device (skips loop, ram and zram devices)
                if (!Directory.Exists(Path.Combine(dir, "device"))) continue;

                var name = Path.GetFileName(dir);
                var drive = new Drive
                {
                    Name = "/dev/" + name,
                    Model = ReadText(Path.Combine(dir, "device", "model")),
                    Manufacturer = ReadText(Path.Combine(dir, "device", "vendor")),
                    SerialNumber = ReadText(Path.Combine(dir, "serial")) is { Length: > 0 } serial ? serial : ReadText(Path.Combine(dir, "device", "serial")),
                    Size = Sectors(dir),
                    Description = ReadText(Path.Combine(dir, "removable")) == "1" ? "Removable disk" : "Fixed disk",
                };
                drive.Caption = drive.Model.Length > 0 ? drive.Model : drive.Name;

                foreach (var part in Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.Ordinal))
                {
                    if (!File.Exists(Path.Combine(part, "partition"))) continue;
                    drive.Partitions.Add(new Partition { Name = "/dev/" + Path.GetFileName(part), Size = Sectors(part) });
                }
                list.Add(drive);
            }
        }
        else
        {
            foreach (var d in DriveInfo.GetDrives().Where(d => d.IsReady))
                list.Add(new Drive { Name = d.Name, Caption = d.Name, Description = d.DriveType.ToString(), Size = (ulong)d.TotalSize });
        }
        DriveList = list;
    }

    public void RefreshNetworkAdapterList()
    {
        var list = new List<NetworkAdapter>();
        foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;

            var adapter = new NetworkAdapter
            {
                Name = ni.Name,
                NetConnectionID = ni.Name,
                Caption = ni.Description,
                Description = ni.Description,
                ProductName = ni.Description,
                Manufacturer = ReadText($"/sys/class/net/{ni.Name}/device/vendor"),
                AdapterType = ni.NetworkInterfaceType.ToString(),
                // unknown speed: -1, or the kernel's -1 read as an unsigned count of Mbit/s
                Speed = ni.Speed > 0 && ni.Speed != uint.MaxValue * 1_000_000L ? (ulong)ni.Speed : 0,
                MACAddress = string.Join(":", ni.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))),
            };

            var props = ni.GetIPProperties();
            foreach (var ua in props.UnicastAddresses)
            {
                adapter.IPAddressList.Add(ua.Address);
                if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    try { adapter.IPSubnetList.Add(ua.IPv4Mask); } catch (PlatformNotSupportedException) { }
                }
            }
            try { adapter.DHCPServer = props.DhcpServerAddresses.FirstOrDefault() ?? IPAddress.None; } catch (PlatformNotSupportedException) { }
            try { adapter.DefaultIPGatewayList.AddRange(props.GatewayAddresses.Select(g => g.Address)); } catch (PlatformNotSupportedException) { }
            try { adapter.DNSServerSearchOrderList.AddRange(props.DnsAddresses); } catch (PlatformNotSupportedException) { }

            list.Add(adapter);
        }
        NetworkAdapterList = list;
    }

    static string ReadText(string path)
    {
        try { return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty; }
        catch (IOException) { return string.Empty; }
        catch (UnauthorizedAccessException) { return string.Empty; }
    }

    /// <summary>"KEY=value" or "Key: value" lines; quotes around values are removed.</summary>
    static Dictionary<string, string> ReadKeyValues(string path, char separator)
    {
        var ret = new Dictionary<string, string>(StringComparer.Ordinal);
        var text = ReadText(path);
        foreach (var line in text.Split('\n'))
        {
            int i = line.IndexOf(separator);
            if (i <= 0) continue;
            ret[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim().Trim('"');
        }
        return ret;
    }

    /// <summary>A /proc/meminfo value such as "16310212 kB", in bytes.</summary>
    static ulong KiloBytes(Dictionary<string, string> info, string key)
    {
        if (!info.TryGetValue(key, out var value)) return 0;
        var number = value.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        return ulong.TryParse(number, out var kb) ? kb * 1024 : 0;
    }

    /// <summary>The processor blocks of /proc/cpuinfo.</summary>
    static List<Dictionary<string, string>> ReadCpuInfo()
    {
        var ret = new List<Dictionary<string, string>>();
        Dictionary<string, string>? current = null;
        foreach (var line in ReadText("/proc/cpuinfo").Split('\n'))
        {
            int i = line.IndexOf(':');
            if (i <= 0) continue;
            var key = line.Substring(0, i).Trim();
            var value = line.Substring(i + 1).Trim();
            if (key == "processor")
            {
                current = new Dictionary<string, string>(StringComparer.Ordinal);
                ret.Add(current);
            }
            if (current != null) current[key] = value;
        }
        return ret;
    }

    /// <summary>A cache size such as "48K", "1024K" or "32M", in bytes.</summary>
    static uint ParseSize(string text)
    {
        if (text.Length == 0) return 0;
        ulong mul = char.ToUpperInvariant(text[^1]) switch { 'K' => 1024UL, 'M' => 1024UL * 1024, 'G' => 1024UL * 1024 * 1024, _ => 1 };
        var digits = mul == 1 ? text : text.Substring(0, text.Length - 1);
        return ulong.TryParse(digits, out var n) ? (uint)Math.Min(uint.MaxValue, n * mul) : 0;
    }

    /// <summary>The size of a /sys/block entry (its "size" file counts 512-byte sectors), in bytes.</summary>
    static ulong Sectors(string dir)
    {
        return ulong.TryParse(ReadText(Path.Combine(dir, "size")), out var sectors) ? sectors * 512 : 0;
    }
}
