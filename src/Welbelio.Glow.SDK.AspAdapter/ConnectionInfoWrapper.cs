using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK.Firefly;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.AspAdapter;

/// <summary>
/// Connection details taken from the host action context: the client id and the client's
/// addresses. Values set here only change this view.
/// </summary>
internal sealed class ConnectionInfoWrapper : ConnectionInfo {
	public override string Id { get; set; }
	public override IPAddress? RemoteIpAddress { get; set; }
	public override int RemotePort { get; set; }
	public override IPAddress? LocalIpAddress { get; set; }
	public override int LocalPort { get; set; }
	/// <summary>
	/// Requests reach the service through the host, so no client certificate is available.
	/// </summary>
	public override X509Certificate2? ClientCertificate { get; set; }

	public ConnectionInfoWrapper(IActionContext Context) {
		var info = Context.ConnectionInfo;
		this.Id = Context.ClientId;
		this.RemoteIpAddress = IPAddress.TryParse(info?.RemoteIpAddress ?? string.Empty, out var remoteIp) ? remoteIp : null;
		this.RemotePort = info?.RemotePort ?? 0;
		this.LocalIpAddress = IPAddress.TryParse(info?.LocalIpAddress ?? string.Empty, out var localIp) ? localIp : null;
		this.LocalPort = info?.LocalPort ?? 0;
	}

	public override Task<X509Certificate2?> GetClientCertificateAsync(CancellationToken cancellationToken = default)
		=> Task.FromResult(this.ClientCertificate);
}
