// Body formatters of actions: the input formatter reads a body parameter (JSON or MessagePack by
// content type; text and bytes as they are), the output formatter writes the action's result in
// the format the request accepts (FireflyAbstractionsExtensions.AsSerialized).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

internal sealed class InputFormatter<T>(IJsonSerializer json, IMsgPackSerializer msgPack) : IInputFormatter<T>
{
    public async ValueTask<object?> ReadAsync(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues contentType, ReadOnlyMemory<byte> payload, Stream? body, CancellationToken cancellationToken)
    {
        var data = payload;
        if (body is not null)
        {
            using var ms = new MemoryStream();
            await body.CopyToAsync(ms, cancellationToken);
            data = ms.ToArray();
        }

        if (typeof(T) == typeof(byte[]))
            return data.ToArray();
        if (typeof(T) == typeof(string))
            return Encoding.UTF8.GetString(data.Span);
        if (data.IsEmpty)
            return null;

        var type = contentType.ToString();
        if (type.Contains("msgpack", StringComparison.OrdinalIgnoreCase) || type.Contains("messagepack", StringComparison.OrdinalIgnoreCase))
            return msgPack.Deserialize<T>(data);
        return json.Deserialize<T>(data);
    }
}

public static partial class Program
{
    internal sealed class OutputFormatter<T> : IOutputFormatter<T>
    {
        public async ValueTask WriteAsync(IActionContext context, IPhotonActionResponse rsp, object model, string requestContentType, List<string> acceptSet, CancellationToken cancellationToken)
        {
            var result = await rsp.AsSerialized(requestContentType, acceptSet, model, cancellationToken);
            if (!ReferenceEquals(result, rsp))
                merge((PhotonActionResponse)rsp, (PhotonActionResponse)result);
        }
    }
}
