/*
 * Keeps a service's membership in a discovery group whose keys are hashed from a server public key
 * and a salt. It registers the service periodically with a cloud REST discovery API and announces
 * itself on the LAN through a LANDiscoverer that shares the _lanDiscoveryMsg object. Queries merge
 * cloud results with LAN endpoints whose announcements carry the same LAN group key. The
 * constructor starts LAN receiving only. RegisterSelf, once it supplies a port, starts the
 * heartbeat and LAN sending. SetServerPublicKey recomputes both keys and updates the announcement.
 */
using MessagePack;
using Welbelio.Cryptography;
using Welbelio.Glow.Kaleidoscope.Client;
using Welbelio.Glow.SDK.Client.REST;
using Welbelio.Services.Glow.Discovery.v1.API.Modules;
using Welbelio.SPChannel.Transport.Sockets;
using Welbelio.Tools;
using System.ComponentModel;
using System.Linq;

namespace Welbelio.Glow.Base.Discovery
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DiscoveryService : IDisposable, IDiscoveryService, SPChannel.IDiscoveryService
    {

        /// <summary>
        /// Null when the key or salt is missing or blank; Query then skips the cloud call.
        /// </summary>
        public string              GroupKey      { get; private set; } 
        /// <summary>
        /// Carried in every announcement and compared against peers' announcements to decide group
        /// membership.
        /// </summary>
        public string              LANGroupKey   { get; private set; } 

        public string              EntityType;
        public string              EntityId;
        /// <summary>
        /// Zero means not registered yet; RegisterSelf treats the first non-zero assignment as the
        /// start signal.
        /// </summary>
        public int                 Port;

        public const int           LANDiscoveryPort = 12782;

        public readonly LANDiscoverer LANDiscoverer = null;

        public          bool              IsDisposed { get; private set; } = false;

        /// <summary>
        /// Stays null unless a key was given and cloud use was enabled; heartbeat and Query then
        /// skip every cloud call.
        /// </summary>
        private readonly GlowRestClient client = null;

        /// <summary>
        /// Entity type used by Query when its argument is null.
        /// </summary>
        public string QueryFilter_EntityType = null;

        // The id tells this instance's own announcements apart from others' (LANDiscoverer skips its own).
        private readonly LANDiscoveryMsg _lanDiscoveryMsg = new()
        {
            Id = (uint)System.Security.Cryptography.RandomNumberGenerator.GetInt32(1, int.MaxValue),
        };

        #region DiscoveryService_Constructors
        /// <summary>
        /// Both keys are double SHA-256 hashes of the trimmed key plus the salt. The LAN key adds
        /// the argument 32 and the LANDISCOVERY suffix, so the LAN announcements never carry the
        /// cloud GroupKey itself.
        /// </summary>
        public DiscoveryService(string ServerPublicKey, string Salt, string EntityType, string EntityId, bool UseCloudServices)
        {

            var trimmedKey = ServerPublicKey?.TrimOrNull();
            var trimmedSalt = Salt?.TrimOrNull();

            GroupKey = (trimmedKey == null ||
                        trimmedSalt == null) ? null : 
                            Hashing.ComputeSha256(
                                Hashing.ComputeSha256(trimmedKey) + Salt
                            ); 

            this.EntityType = EntityType;
            this.EntityId   = EntityId  ;

            if (ServerPublicKey != null && UseCloudServices)
            {
                client = GlowRestClient.FromBaseUri("https://discovery-services.example");
            }

            LANGroupKey = (trimmedKey == null ||
                           trimmedSalt == null) ? null :
                              Hashing.ComputeSha256(
                                  Hashing.ComputeSha256(trimmedKey, 32) + Salt + "LANDISCOVERY",
                                  bytesToConsume: 32
                              );

            _lanDiscoveryMsg.EntityType  = EntityType;
            _lanDiscoveryMsg.LANGroupKey = LANGroupKey;

            // Created even when LANGroupKey is null, so SetServerPublicKey can start it later.
            LANDiscoverer = new(
                    LANDiscoveryMsg: _lanDiscoveryMsg,
                    4096,
                    LANDiscoveryPort,
                    null
            );

            // Admits only endpoints whose announcement carries this instance's LANGroupKey.
            LANDiscoverer.NewEndpointFilter = LANDiscoverer_NewEndpointFilter;

            if (LANGroupKey != null)
            {
                try
                {
                     // Receive only: nothing is announced until RegisterSelf supplies a port.
                     _ = Task.Run(() => LANDiscoverer.Start(startReceiving: true, startSending: false));
                }
                catch { }
            }
        }
        #endregion

        #region Public_Methods
        /// <summary>
        /// Only a call made while Port is 0 starts the heartbeat and LAN sending. Later calls only
        /// change Port, which the next heartbeat registration reads; the LAN announcement keeps the
        /// port from the first call.
        /// </summary>
        public void RegisterSelf(int port) 
        {
            lock (this) 
            {
                var startHeartbeat = Port == 0;

                Port = port;

                if (startHeartbeat)
                {
                    // Blocks for at most one second while the first registration runs; the loop
                    // continues in the background.
                    _ = Task.Run(heartbeat).Wait(1000);
                }

                /* If LAN discovery was enabled (Key was loaded) and
                 * was disabled due to Port==0 (noone was listening)
                 * then enable it now and send discovery message
                 */
                if (LANDiscoverer != null && 
                    LANGroupKey != null &&
                    startHeartbeat)
                {
                    _lanDiscoveryMsg.Port = port;
                    LANDiscoverer.UpdateDiscoveryMessage(_lanDiscoveryMsg);
                    // Stopping and restarting is how the discoverer switches from receive-only to
                    // sending as well.
                    if (LANDiscoverer.IsRunning) { LANDiscoverer.Stop(); }
                    LANDiscoverer.Start(startReceiving: true, startSending: true);
                }
            }
        }

        /// <summary>
        /// Every ten minutes, re-registers with the cloud using up to ten distinct local IP
        /// strings. A failed pass is traced and the loop carries on. After Dispose the loop ends at
        /// its next check, which can be up to one delay later.
        /// </summary>
        private async Task heartbeat()
        {
            while (!IsDisposed)
            {
                try 
                { 
                    var localIPs = Network.FindIPAddressesFromNetworkInterfaces()
                                           .Select(ip => ip.ToString())
                                           .GetUnique()
                                           .Take(10)
                                           .ToList();

                    if (client != null) {
                        await client.Call<Services.Glow.Discovery.v1.API.DataModels.Registration.Register.Request, string>(
                            Services.Glow.Discovery.v1.API.Modules.Registration.Register,
                            new()
                            {
                                GroupKey  = GroupKey,
                                EntityID   = EntityId,
                                EntityType = EntityType,
                                Port       = Port,
                                PrivateIP  = localIPs,
                            }).InvokeAsync()
                             .ConfigureAwait(false);
                    }
                }
                catch (Exception ex) { ex.TraceError("Discovery heartbeat failed"); }
                
                await Task.Delay(TimespanEx.FromMinutes(10).MillisecondsI)
                          .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A missing key or salt clears both keys, and the cleared key is pushed into the
        /// announcement, but a running discoverer is not stopped. A new key starts receiving only
        /// if the discoverer is idle; sending still waits for RegisterSelf.
        /// </summary>
        public void SetServerPublicKey(string publicKey, string Salt) {

            var trimmedKey = publicKey?.TrimOrNull();
            var trimmedSalt = Salt?.TrimOrNull();
            
            if (trimmedKey == null ||
                trimmedSalt == null)
            {
                GroupKey = null;
                LANGroupKey = null;
            }
            else
            {
                GroupKey = Hashing.ComputeSha256(
                                Hashing.ComputeSha256(trimmedKey) + trimmedSalt
                            );
            
                LANGroupKey = (trimmedKey == null ||
                               trimmedSalt == null) ? null :
                                  Hashing.ComputeSha256(
                                      Hashing.ComputeSha256(trimmedKey, 32) + Salt + "LANDISCOVERY",
                                      bytesToConsume: 32
                                  );
            }
        
            _lanDiscoveryMsg.LANGroupKey = LANGroupKey;
            LANDiscoverer.UpdateDiscoveryMessage(_lanDiscoveryMsg);
            if (LANGroupKey != null && !LANDiscoverer.IsRunning)
            {
                LANDiscoverer.Start(startReceiving: true, startSending: false);
            }
        }

        /// <summary>
        /// Returns null when there is no GroupKey, no client, after disposal, or on any exception.
        /// A null argument falls back to QueryFilter_EntityType.
        /// </summary>
        public async Task<IEnumerable<Services.Glow.Discovery.v1.API.DataModels.Query.Discovered.EntityInfo>> Query(string EntityType = null)
        {                     
            try 
            { 
                var rsp = GroupKey == null || IsDisposed || client == null ? null : 
                             await client.Call<string, string, Services.Glow.Discovery.v1.API.DataModels.Query.Discovered>(
                                 Services.Glow.Discovery.v1.API.Modules.Query.Discover,
                                 GroupKey,
                                 EntityType ?? QueryFilter_EntityType)
                             .InvokeAsync()
                             .ConfigureAwait(false);

                return rsp?.Entities;
            }
            catch {                     }

            return null;
        }

        /// <summary>
        /// Polls every 200 ms until a same-group LAN peer is seen or the wait ends. If SendInterval
        /// were 5 s, the wait would end after at most about 6 s. It then merges cloud entities,
        /// minus this EntityId, with LAN endpoints into a set, so duplicates collapse. It returns
        /// null when neither source yields anything.
        /// </summary>
        async Task<IEnumerable<(string ip, int port)>> SPChannel.IDiscoveryService.Query()
        {
            try
            {
                // A receiver just started has heard no announcement yet: one comes every SendInterval.
                var waitUntil = DateTime.UtcNow + (TimeSpan)LANDiscoverer.SendInterval + TimeSpan.FromSeconds(1);
                while (LANGroupKey != null && LANDiscoverer.IsRunning && DateTime.UtcNow < waitUntil &&
                       !LANDiscoverer.DiscoveredEndpoints.Values.Any(e => e.LastDiscoveryMessage is LANDiscoveryMsg m && m.LANGroupKey == LANGroupKey))
                    await Task.Delay(200).ConfigureAwait(false);

                var publicQuery =
                    (await Query().ConfigureAwait(false)) // returns IEnumerable<EntityInfo> or null
                    ?.Where(e => e.EntityID != EntityId) // keep only entities that are not the caller
                    ?.Select(e => (ip: e.PublicIP, port: e.Port))// project to tuple (ip, port)
                    .ToHashSet();

                foreach (var entity in LANDiscoverer.DiscoveredEndpoints.Values)
                {
                    if (entity.LastDiscoveryMessage is LANDiscoveryMsg msg && 
                        msg.LANGroupKey == LANGroupKey)
                    {
                        // A null cloud result still lets LAN endpoints be returned.
                        publicQuery ??= [];

                        publicQuery.Add((entity.IPAddress, msg.Port));
                    }
                }

                return publicQuery;
            }
            catch { return null; }
        }

        /// <summary>
        /// Messages of any other type are rejected.
        /// </summary>
        private bool LANDiscoverer_NewEndpointFilter(string ip, LANDiscoverer.IDiscoveryMessage _msg)
        {
            if (_msg is LANDiscoveryMsg msg) return msg.LANGroupKey == LANGroupKey;

            return false;
        }

        #endregion

        #region Disposable
        /// <summary>
        /// Repeat calls return early. Setting IsDisposed also stops the heartbeat loop and makes
        /// Query return null.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;
        
            IsDisposed = true; GC.SuppressFinalize(this);
        
            try 
            { 
                LANDiscoverer?.Stop();
            }
            catch { }
        }
        #endregion
    }
}
