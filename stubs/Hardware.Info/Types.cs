// Stand-in for the Hardware.Info package (not served by NuGet here): the data classes that
// HardwareInfo fills, with only the members the tree reads (HardwareInformation.cs).
// A value the machine does not expose stays at its default (empty string, 0, IPAddress.None).
using System.Net;

namespace Hardware.Info;

public class OS
{
    public string Name { get; set; } = string.Empty;
    public string VersionString { get; set; } = string.Empty;
    public Version Version { get; set; } = new Version();
}

/// <summary>Sizes in bytes. On Linux the page file is the swap space.</summary>
public class MemoryStatus
{
    public ulong TotalPhysical { get; set; }
    public ulong AvailablePhysical { get; set; }
    public ulong TotalPageFile { get; set; }
    public ulong AvailablePageFile { get; set; }
}

/// <summary>One physical processor (package). Clock speeds in MHz, cache sizes in bytes.</summary>
public class CPU
{
    public string Name { get; set; } = string.Empty;
    public string Caption { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Manufacturer { get; set; } = string.Empty;
    public string ProcessorId { get; set; } = string.Empty;
    public uint MaxClockSpeed { get; set; }
    public uint NumberOfCores { get; set; }
    public uint NumberOfLogicalProcessors { get; set; }
    public uint L1DataCacheSize { get; set; }
    public uint L1InstructionCacheSize { get; set; }
    public uint L2CacheSize { get; set; }
    public uint L3CacheSize { get; set; }
}

/// <summary>A disk. Size in bytes.</summary>
public class Drive
{
    public string Name { get; set; } = string.Empty;
    public string Caption { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Manufacturer { get; set; } = string.Empty;
    public string Model { get; set; } = string.Empty;
    public string SerialNumber { get; set; } = string.Empty;
    public ulong Size { get; set; }
    public List<Partition> Partitions { get; set; } = new List<Partition>();
}

/// <summary>A partition of a disk. Size in bytes.</summary>
public class Partition
{
    public string Name { get; set; } = string.Empty;
    public ulong Size { get; set; }
}

/// <summary>A network adapter. Speed in bits per second.</summary>
public class NetworkAdapter
{
    public string Name { get; set; } = string.Empty;
    public string Caption { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Manufacturer { get; set; } = string.Empty;
    public string ProductName { get; set; } = string.Empty;
    public string NetConnectionID { get; set; } = string.Empty;
    public string AdapterType { get; set; } = string.Empty;
    public ulong Speed { get; set; }
    public string MACAddress { get; set; } = string.Empty;
    public List<IPAddress> IPAddressList { get; set; } = new List<IPAddress>();
    public List<IPAddress> IPSubnetList { get; set; } = new List<IPAddress>();
    public IPAddress DHCPServer { get; set; } = IPAddress.None;
    public List<IPAddress> DefaultIPGatewayList { get; set; } = new List<IPAddress>();
    public List<IPAddress> DNSServerSearchOrderList { get; set; } = new List<IPAddress>();
}
