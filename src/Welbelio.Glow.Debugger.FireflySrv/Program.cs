/*
 * Static properties shared by Main: the assembly path, the chosen connection profile, the quantum
 * space, the service directory and the service name, each path or name with lowercase copies.
 */
using Welbelio.Glow.Base.Blaze;

namespace Welbelio.Glow.Debugger.FireflySrv;

public partial class Program
{
    private static string AssemblyFilePath { get; set; }
    private static string AssemblyFilePathLower { get; set; }
    private static ConnectionDescriptor ConnectionDescriptor { get; set; }
    private static string QuantumSpace { get; set; }
    private static string ServiceDirectory { get; set; }
    private static string ServiceName { get; set; }
    private static string ServiceNameLower { get; set; }
}
