/*
 * Local network helpers: choosing a local IPv4 address, collecting interface addresses, loopback
 * tests, parsing "host:port" text, probing ports by binding sockets, finding the docker0 bridge
 * address and asking the docker CLI for a container's address. IsLoopbackAsync, IsLoopback and
 * IsDocker0InterfaceAddress read the docker0 address through GetDocker0InterfaceAddressAndMask,
 * whose three static fields act as a two-second cache. Most methods swallow exceptions and return
 * a fallback value instead of throwing.
 */
using System.Collections.Frozen;
using System.Text.RegularExpressions;

namespace Welbelio.Tools;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Network
{
	/// <summary>
	/// Returns the local ip address defined as the non-loopback adapter with connection to its gateway.
	/// </summary>
	/// <returns>local ip address or null if none found.</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static string? FindLocalIpAddress()
	{
		try
		{
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				return null;
			}

			// First pass considers only Ethernet adapters that are up and have a gateway, taking
			// the first IPv4 unicast address found.
			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				// A per-adapter try lets one adapter that throws be skipped without ending the
				// whole scan.
				try
				{
					if (networkInterface.OperationalStatus == OperationalStatus.Up &&
					    networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet &&
					    networkInterface.GetIPProperties().GatewayAddresses.Count > 0)
					{
						UnicastIPAddressInformationCollection? addresses = networkInterface.GetIPProperties().UnicastAddresses;
						if (addresses != null)
						{
							foreach (UnicastIPAddressInformation address in addresses)
							{
								if (address.Address.AddressFamily == AddressFamily.InterNetwork)
								{
									return address.Address.ToStringInvariant();
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			// The same test repeated for Wi-Fi adapters, so a wired address is always preferred
			// over a wireless one.
			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				try
				{
					if (networkInterface.OperationalStatus == OperationalStatus.Up &&
					    networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 &&
					    networkInterface.GetIPProperties().GatewayAddresses.Count > 0)
					{
						UnicastIPAddressInformationCollection? addresses = networkInterface.GetIPProperties().UnicastAddresses;
						if (addresses != null)
						{
							foreach (UnicastIPAddressInformation address in addresses)
							{
								if (address.Address.AddressFamily == AddressFamily.InterNetwork)
								{
									return address.Address.ToStringInvariant();
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			// Last resort: the first IPv4 address that DNS reports for the host name, which is not
			// filtered for loopback.
			foreach (IPAddress item in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
			{
				if (item.AddressFamily == AddressFamily.InterNetwork)
				{
					return item.ToStringEx();
				}
			}
		}
		catch (Exception ex) // nosonar
		{
			DebugEx.TraceWarning($"Could not find internal ip ({ex.Message})");
		}
		// Reached when nothing matched or an exception was logged.
		return "127.0.0.1";
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static HashSet<IPAddress> FindIPAddressesFromNetworkInterfaces(bool ignoreLoopback = false, bool ignorePrivate = false)
	{
		// A set, so an address reported by several interfaces is returned once.
		var l = new HashSet<IPAddress>();
		try
		{
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				return l;
			}

			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				try
				{
					// Unlike FindLocalIpAddress, any adapter type qualifies here; only the up
					// state and a gateway are required, and only IPv4 addresses are collected.
					if (networkInterface.OperationalStatus == OperationalStatus.Up &&
					    networkInterface.GetIPProperties().GatewayAddresses.Count > 0)
					{
						UnicastIPAddressInformationCollection? addresses = networkInterface.GetIPProperties()?.UnicastAddresses;
						if (addresses != null)
						{
							foreach (UnicastIPAddressInformation address in addresses)
							{
								try
								{
									if (address.Address.AddressFamily == AddressFamily.InterNetwork)
									{
										IPAddress? ip = address.Address;
										// As written, a loopback address is kept only when
										// ignoreLoopback is true, and a private one below only
										// when ignorePrivate is true.
										if (!ignoreLoopback && ip.IsLoopbackEx(false))
										{
											continue;
										}
										if (!ignorePrivate && ip.IsPrivate())
										{
											continue;
										}
										l.Add(ip);
									}
								}
								catch
								{
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		}
		catch (Exception ex)
		{
			DebugEx.TraceWarning($"Could not find IPs ({ex.Message})");
		}
		return l;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<bool> IsLoopbackAsync(string hostname, bool FullDNSCheck = false, bool allowDocker0 = false)
	{
		try
		{
			// Trimming and lower-casing let inputs such as " LocalHost" match the literal checks
			// below.
			hostname = hostname?.Trim()?.ToLowerInvariant();

			if (String.IsNullOrWhiteSpace(hostname))
			{
				return false;
			}

			if (hostname == "localhost")
			{
				return true;
			}

			if (hostname == "127.0.0.1" || hostname == "::1")
			{
				return true;
			}

			if (hostname.IsCharacterSet<FrozenSet<char>>(Extensions.CharacterSet_IPv4))
			{
				if (hostname.Count(c => c == '.') == 3 && hostname.StartsWith("127."))
				{
					return true;
				}
			}

			// Without FullDNSCheck a host name that is not an IP leaves address null, so
			// IsLoopback returns false; with it, only the first resolved address is tested.
			if (!IPAddress.TryParse(hostname, out IPAddress? address) && FullDNSCheck)
			{
				address = (await Dns.GetHostAddressesAsync(hostname).ConfigureAwait(false)).FirstOrDefault();
			}

			return IsLoopback(address,allowDocker0);
		}
		catch
		{
			// A failed DNS lookup or any other exception reports "not loopback".
			return false;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool IsLoopback(IPAddress? address,bool allowDocker0 = false)
	{
		if (address == null)
			return false;

		// The docker0 bridge counts as loopback only when allowDocker0 is set.
		if (IPAddress.IsLoopback(address) || (allowDocker0 && IsDocker0InterfaceAddress(address)))
		{
			return true;
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static (string host, int port)? GetHostAndPort(string str, int defaultPort)
	{
		try
		{
			str = str.Trim();
			// Strings of two characters or fewer are rejected.
			if (str is null || str.Length <= 2)
			{
				return null;
			}
			if (str[0] == '[')
			{
				// IPv6 [::1]:1234
				var host = str.RightOf('[', 1).LeftOf(']', 1);
				// Port 0 is not rejected on this bracketed path, unlike the colon-split paths
				// below.
				var port = str.RightOf(']', 1).RightOf(':', 1).ParseToInt32(defaultPort);
				return (host, port);
			}
			// A whole-string IP match runs before any colon splitting, so bare IPv6 such as "::1"
			// gets defaultPort, and "fe80::1:443" also parses as a full IPv6 address and gets
			// defaultPort rather than port 443.
			if (IPAddress.TryParse(str, out var addr))
			{
				// IP
				return (addr.ToStringEx(), defaultPort);
			}
			var a = str.Split(':');
			// No colon at all: the whole string is a host name with the default port.
			if (a.Length <= 1)
			{
				return (str, defaultPort);
			}
			// Exactly one colon, e.g. "example:8080" gives ("example", 8080); ":8080" has an empty
			// host and returns null, and a port of 0 returns null.
			if (a.Length == 2)
			{
				// IPv4 or hostname
				var host = a[0].TrimOrNull();
				if (host is null)
				{
					return null;
				}
				var port = (a[1]?.ParseToInt32(defaultPort) ?? defaultPort);
				if (port == 0) return null;
				return (host, port);
			}
			// Four parts mean three leading parts plus a port, nine mean a full IPv6 address plus
			// a port: "1:2:3:4:5:6:7:8:80" fails the whole-string parse above, "1:2:3:4:5:6:7:8"
			// parses here, and the result is that host with port 80.
			if (a.Length == 4 || a.Length == 9)
			{
				var ip4 = a.Length == 4;
				var ip4or6 = string.Join(":", a.Take(ip4 ? 3 : 8));
				if (IPAddress.TryParse(ip4or6, out _))
				{
					var port = a.Last().ParseToInt32(defaultPort);
					if (port == 0)
					{
						return null;
					}

					return (ip4or6, port);
				}
				return null;
			}
			// Any other part count, such as 3 or 5 to 8, is reported and yields null.
			DebugEx.Assert($"Could not extract host,port from string '{str}'");
		}
		catch (Exception ex) // nosonar
		{
			DebugEx.Assert(ex, $"Unhandled exception while trying to extract host,port from string '{str}'");
		}
		return null;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool SocketPortTest(int port, AsyncRef<string?>? Errors = null, bool addDelay = true)
	{
		// Blocks the calling thread on the async version.
		return SocketPortTestAsync(port, Errors, addDelay).Result;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<bool> SocketPortTestAsync(int port, AsyncRef<string?>? Errors = null, bool addDelay = true)
	{
		// Test IPV4
		using (var tsock = new Socket(SocketType.Stream, ProtocolType.Tcp))
		{
			try
			{
				tsock.Bind(new IPEndPoint(IPAddress.Any, port));
			}
			catch (Exception ex)
			{
				// Appends to the text already held, so messages from several calls accumulate in
				// Errors.
				Errors?.SetValue($"{Errors?.Value}Failed to bind port {port} (IPv4), {ex.Message}{Environment.NewLine}");
				return false;
			}
			finally
			{
				try
				{
					if (tsock.Connected)
					{
						// The finally block releases the probe socket whether or not the bind
						// worked, so the port is left free for the real listener.
						tsock.Disconnect(false);
					}
				}
				catch
				{
				}

				try
				{
					tsock.Close();
				}
				catch
				{
				}
			}
		}

		// Test IPV6
		using (var tsock = new Socket(SocketType.Stream, ProtocolType.Tcp))
		{
			try
			{
				tsock.Bind(new IPEndPoint(IPAddress.IPv6Any, port));
			}
			catch (Exception ex)
			{
				Errors?.SetValue($"{Errors?.Value}Failed to bind port {port} (IPv6), {ex.Message}{Environment.NewLine}");
				return false;
			}
			finally
			{
				try
				{
					if (tsock.Connected)
					{
						tsock.Disconnect(false);
					}
				}
				catch
				{
				}

				try
				{
					tsock.Close();
				}
				catch
				{
				}
			}
		}

		// An optional 250 ms pause after the probe sockets are closed, before reporting success.
		if (addDelay)
		{
			await Task.Delay(250);
		}

		return true;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool IsTCPPortAvailableForListen(int port)
	{
		var ipGlobalProps = IPGlobalProperties.GetIPGlobalProperties();
		// Only consults the operating system's table of active TCP listeners, matching the port on
		// any address; nothing is bound.
		IPEndPoint[] endPoints = ipGlobalProps.GetActiveTcpListeners();

		foreach (IPEndPoint endPoint in endPoints)
		{
			if (endPoint.Port == port)
			{
				return false;
			}
		}
		return true;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<Socket?> TryGetListenerSocketOnPortAsync(int start_port, int end_port, bool ipv4 = true, bool ipv6 = true, AsyncRef<int>? selectedPort = null, SocketType socketType = SocketType.Stream, ProtocolType protocolType = ProtocolType.Tcp)
	{
		// Snapshot of ports already listening; if it cannot be read the set stays empty and every
		// port in the range is tried by binding.
		HashSet<int> inuse_ports = new();
		try
		{
			var ipGlobalProps = IPGlobalProperties.GetIPGlobalProperties();
			var endPoints = ipGlobalProps.GetActiveTcpListeners();

			foreach (IPEndPoint endPoint in endPoints)
			{
				inuse_ports.Add(endPoint.Port);
			}
		}
		catch
		{
		}

		if (ipv4)
		{
			// Inclusive range tried in ascending order, with the whole range tried for IPv4 before
			// IPv6 is considered; a start above the end tries nothing.
			for (var port = start_port; port <= end_port; port++)
			{
				if (inuse_ports.Contains(port)) continue;

				var socket = new Socket(socketType, protocolType);
				try
				{
					socket.Bind(new IPEndPoint(IPAddress.Any, port));
					selectedPort?.SetValue(port);
					// The socket is bound but not listening, and it now belongs to the caller, who
					// must call Listen and dispose it.
					return socket;
				}
				catch
				{
					// A port that fails to bind has its socket closed and disposed before the next
					// port is tried.
					try
					{
						if (socket.Connected)
						{
							socket.Disconnect(false);
						}
					}
					catch
					{
					}

					try
					{
						socket.Close();
					}
					catch
					{
					}

					try
					{
						socket.Dispose();
					}
					catch
					{
					}
				}
			}
		}

		if (ipv6)
		{
			for (var port = start_port; port <= end_port; port++)
			{
				if (inuse_ports.Contains(port)) continue;

				var socket = new Socket(socketType, protocolType);
				try
				{
					socket.Bind(new IPEndPoint(IPAddress.IPv6Any, port));
					selectedPort?.SetValue(port);
					return socket;
				}
				catch
				{
					try
					{
						if (socket.Connected)
						{
							socket.Disconnect(false);
						}
					}
					catch
					{
					}

					try
					{
						socket.Close();
					}
					catch
					{
					}

					try
					{
						socket.Dispose();
					}
					catch
					{
					}
				}
			}
		}

		// Neither address family yielded a bindable port in the range.
		return null;
	}

	/// <summary>
	/// Time of the last full docker0 scan; it is set together with the two cached fields below.
	/// </summary>
	static TimespanEx _last_docker0_attempt = TimespanEx.CacheTimestampInit;

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static IPAddress? GetDocker0InterfaceAddress() => GetDocker0InterfaceAddressAndMask().Item1;

	static IPAddress? _cached_docker0_addr = null;
	static IPAddress? _cached_docker0_mask = null;
	/// <summary>
	/// Searches for a local interface named docker0 and returns the address assigned to it.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static (IPAddress? address, IPAddress? subnet_mask) GetDocker0InterfaceAddressAndMask()
	{
		var now = TimespanEx.GetTimeStamp();
		// At most one run every 2 seconds
		if (now < _last_docker0_attempt + TimespanEx.Seconds_2)
		{
			return (_cached_docker0_addr, _cached_docker0_mask);
		}

		IPAddress? found_addr = null;
		IPAddress? found_netmask = null;

		try
		{
			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				try
				{
					if (networkInterface.OperationalStatus == OperationalStatus.Up)
					{
						// Both interface names are accepted; break leaves only the address loop,
						// so a later matching interface overwrites an earlier result.
						if (networkInterface.Name == "docker0" || networkInterface.Name == "docker_glow")
						{
							UnicastIPAddressInformationCollection? addresses = networkInterface.GetIPProperties().UnicastAddresses;
							if (addresses != null)
							{
								foreach (UnicastIPAddressInformation address in addresses)
								{
									if (address.Address.AddressFamily == AddressFamily.InterNetwork)
									{
										found_addr = address.Address.MapToIPv4();
										found_netmask = address.IPv4Mask;
										break;
									}
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		}
		catch
		{
		}

		if (found_addr == null)
		{
			try
			{
				// Fallback used only when no interface matched; the variable must hold a plain IP,
				// since any other text fails TryParse and leaves found_addr null.
				var r = Environment.GetEnvironmentVariable("DOCKER_HOST");
				if (!String.IsNullOrWhiteSpace(r))
				{
					_ = IPAddress.TryParse(r, out found_addr);
				}
			}
			catch
			{
			}
		}

		if (found_netmask == null && found_addr != null)
		{
			try
			{
				var found_addr_v4 = found_addr.MapToIPv4();
				if (found_addr_v4 != null)
				{
					var parts = found_addr_v4.ToString().Split('.');
					found_netmask = IPAddress.Parse(parts[0] + "." + parts[1] + ".255.255");
				}
			}
			catch
			{
			}
		}

		// Results are cached even when nothing is found, so a failed lookup is not repeated for
		// two seconds.
		_cached_docker0_addr = found_addr;
		_cached_docker0_mask = found_netmask;
		_last_docker0_attempt = now;

		return (found_addr, found_netmask);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool IsDocker0InterfaceAddress(IPAddress? addr)
	{
		var (ifaceaddr,ifacemask) = GetDocker0InterfaceAddressAndMask();
		if (ifaceaddr is null || addr is null) return false;
		// Without a mask only an exact address match counts; with one, the subnet comparison
		// decides.
		if (ifacemask is null) return ifaceaddr.Equals(addr);
		return addr.IsInSameSubnet(ifaceaddr,ifacemask);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<IPAddress?> GetDockerContainerIPAddressAsync(string containerId)
	{
		try
		{
			// The id must start with a letter or digit and contain only letters, digits, '_', '.'
			// and '-', so quotes and spaces never reach the shell command.
			if (containerId is null || !Regex.IsMatch(containerId, "^[a-zA-Z0-9][a-zA-Z0-9_.-]*$"))
			{
				return null;
			}

			// The doubled braces in the interpolated string produce the literal Go template "{{
			// .NetworkSettings.IPAddress }}"; the command is bounded to 15 seconds, and a non-zero
			// exit returns null.
			var (exit_code, sr) = await VFTools.RunShellCommandAsync("docker", $"inspect --format=\"{{{{ .NetworkSettings.IPAddress }}}}\" \"{containerId}\"").TimeoutAfter(TimespanEx.Seconds_15);
			if (exit_code != 0)
			{
				return null;
			}

			// The first non-blank trimmed output line is taken as the address; empty output gives
			// null.
			var l = sr?.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)?.Select(l => l.TrimOrNull()).WhereNotNullOrWhitespace()?.ToList();
			if (l == null || l.Count < 1)
			{
				return null;
			}

			if (IPAddress.TryParse(l[0], out var addr))
			{
				return addr;
			}
			return null;
		}
		catch (Exception ex)
		{
			// Any exception is logged with the container id and null is returned.
			DebugEx.TraceError(ex, "Unable to extract the IP for docker container id: " + containerId);
			return null;
		}
	}
}
