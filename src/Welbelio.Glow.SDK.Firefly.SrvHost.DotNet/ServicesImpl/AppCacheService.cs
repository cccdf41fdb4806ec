/*
 * Binds the shared app-cache base to the MWA_Service entity type, this program's quantum space id,
 * both serializers and the system fiber message queue.
 */
using Welbelio.Glow.SDK.Firefly.Abstractions;
using Welbelio.Glow.Base.Entities;
using Welbelio.Glow.Base.Entities.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

internal sealed class AppCacheService : AppCacheServiceBase
{
    public AppCacheService(IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack) : base(EntityTypes.MWA_Service, Program.QuantumSpaceId, serializer_json, serializer_msgPack, Registry.SystemFiberMQ){}
}
