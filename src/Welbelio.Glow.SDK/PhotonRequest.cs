/*
 * Adds routing fields to the photon base: routing key, service, module, operation id and action
 * name. Their MessagePack keys are numbered after the base's own, and Reset clears them so an
 * instance can be reused.
 */
namespace Welbelio.Glow.SDK;

using MessagePack;
using MessagePack.Formatters;

[Serializable]
public abstract class PhotonRequest
        : Photon, IPhotonRequest
{
    protected const int KeyBase = Photon.KeyBase + Photon.KeyCount;
    protected const int KeyCount = 5;


    /// <summary>
    /// The interning formatter makes repeated names deserialize to shared string instances;
    /// OperationID is not interned.
    /// </summary>
    [Key(KeyBase + 0)] [MessagePackFormatter(typeof(StringInterningFormatter))] public string RoutingKey { get; set; }
    [Key(KeyBase + 1)] [MessagePackFormatter(typeof(StringInterningFormatter))] public string ServiceName { get; set; }
    [Key(KeyBase + 2)] [MessagePackFormatter(typeof(StringInterningFormatter))] public string ModuleName { get; set; }
    [Key(KeyBase + 3)] public string OperationID { get; set; }
    [Key(KeyBase + 4)] [MessagePackFormatter(typeof(StringInterningFormatter))] public string ActionName { get; set; }


    public override void Reset()
    {
        base.Reset();

        RoutingKey = null;
        ServiceName = null;
        ModuleName = null;
        OperationID = null;
        ActionName = null;
    }
}
