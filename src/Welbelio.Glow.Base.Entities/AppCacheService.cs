/*
 * A sealed cache service that adds no behaviour of its own: its constructor passes the entity
 * type, quantum space id, JSON and MessagePack serializers and fiber unchanged to
 * AppCacheServiceBase.
 */
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Entities;
using Fiber = Welbelio.Glow.Fiber.Kaleidoscope.Fiber;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AppCacheService:AppCacheServiceBase
{
    public AppCacheService(EntityTypes EntityType, long QuantumSpaceId, IJsonSerializer serializer_json, IMsgPackSerializer serializer_msgPack, Fiber fiber) : base(EntityType, QuantumSpaceId, serializer_json, serializer_msgPack, fiber)
    {

    }
}
