/*
 * Lets a user view and edit a single app cache entry over an SPChannel connection. Load sends a
 * GetEntry request for CacheEntryId and copies the reply into the editable properties. SaveChanges
 * packs those properties into a CacheEntry and sends an AddEditEntry request for CacheId. The
 * Converter properties present Value_Number and Value_Buffer in other text forms and write edits
 * back into them. CacheEntryId must be set before Load, and SaveChanges relies on the CacheId that
 * Load fills in.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using AddEditEntry = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.AddEditEntry;
using GetEntry = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.GetEntry;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;


namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppCaches
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppCacheEntryInspectorViewModel : ViewModelBase
    {
        private const string msgBoxTitle = "AppCache";

        /// <summary>
        /// BusyPage and Channel go to the base class, and both requests are sent through its
        /// Channel.
        /// </summary>
        public AppCacheEntryInspectorViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) : base(BusyPage, Channel)
        {
            this.QuantumSpaceId = QuantumSpaceId;
        }

        public async Task Load()
        {
            // Cleared first, so if the request throws, the view stays marked invalid and is set
            // valid only at the end.
            IsValid = false;

            var req = new GetEntry.Request()
            {
                CacheEntryId = CacheEntryId
            };

            var res = await Channel.SendRequestAsync<GetEntry.Response>(req);
            // A null or unsuccessful reply throws, with the server message appended when there is
            // one, and no fields are overwritten.
            if (res == null || !res.IsSuccess)
            {
                throw new Exception("Could not get cache entry value" + Environment.NewLine + res?.Message?.WrapWithParenthesis());
            }

            CacheId = res.CacheId;
            Key = res.Key;
            Flags = res.Flags;
            Scope = res.Scope;
            Serializer = res.Serializer;
            Timestamp = res.Timestamp;
            Value_String = res.Value_String;
            Value_Buffer = res.Value_Buffer;
            Value_Number = res.Value_Number;
            // Zero or negative seconds mean no expiration and become null here. For example, 0
            // becomes null and 300 stays 300, which SaveChanges later sends as a five-minute
            // TimeSpan.
            AbsoluteExpirationSeconds = res.AbsoluteExpirationSeconds <= 0 ? null : res.AbsoluteExpirationSeconds;
            SlidingExpirationSeconds = res.SlidingExpirationSeconds <= 0 ? null : res.SlidingExpirationSeconds;
            AbsoluteExpirationAt = res.AbsoluteExpirationAt;
            SlidingExpirationAt = res.SlidingExpirationAt;
            DeploymentId = res.DeploymentId;
            AddedAt = res.AddedAt;
            EditAt = res.EditAt;
            // Clearing first keeps a reload from adding the same tags twice.
            Tags.Clear();
            Tags.AddFromSource(res?.Tags);

            IsValid = true;
        }

        public long QuantumSpaceId { get; set; }
        public long CacheEntryId { get; set; }
        public long CacheId { get; set; }

        public string? Key { get; set; }
        public CacheEntry.eFlags Flags { get; set; }
        public GlowAppScope Scope { get; set; }
        public AppDataSerializer Serializer { get; set; }
        public long Timestamp { get; set; }
        public string? Value_String { get; set; }
        public byte[]? Value_Buffer { get; set; }
        public long? Value_Number { get; set; }
        public int? AbsoluteExpirationSeconds { get; set; }
        public int? SlidingExpirationSeconds { get; set; }
        public long? AbsoluteExpirationAt { get; set; }
        public long? SlidingExpirationAt { get; set; }
        public DateTime AddedAt { get; set; }
        public DateTime EditAt { get; set; }
        public long DeploymentId { get; set; }

        public double? Converter_Value_Number_To_Double
        {
            get
            {
                if (Value_Number == null) { return null; }
                // The stored long is written into Int64Value and read back as DoubleValue, and the
                // setter does the reverse through the same BitcastNumber.
                var vBC = new BitcastNumber() { Int64Value = Value_Number.Value };
                return vBC.DoubleValue;
            }
            set
            {
                Value_Number = value == null ? null : new BitcastNumber() { DoubleValue = value.Value }.Int64Value;
            }
        }

        public string? Converter_Value_Buffer
        {
            get
            {
                // A null buffer reads as an empty string, and bytes are shown as hex separated by
                // ", ".
                return Value_Buffer == null ? string.Empty : Value_Buffer.ToHexString(", ");
            }
            set
            {
                // Empty text clears the buffer.
                if (string.IsNullOrEmpty(value)) { Value_Buffer = null; return; }
                try
                {
                    // Commas are removed and the trimmed, non-empty parts joined, so "0A, 1B"
                    // becomes "0A1B" before HexToBytes. If parsing throws, the exception is
                    // swallowed and Value_Buffer keeps its earlier bytes.
                    Value_Buffer = string.Join(string.Empty, value.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)).HexToBytes();
                }
                catch { }
            }
        }

        public string? Converter_Value_Buffer_MessagePack_To_Json
        {
            get
            {
                // Presents the same buffer as JSON converted from MessagePack, and a null buffer
                // reads as an empty string.
                return Value_Buffer == null ? string.Empty : Value_Buffer.FromMsgPackToJson(false);
            }
            set
            {
                Value_Buffer = value == null ? null : value.ToMsgPackFromJson();
            }
        }

        public bool IsValid { get; set; }

        public List<string> Tags { get; } = [];

        public async Task SaveChanges()
        {
            // Expiration seconds are turned back into TimeSpans, with null sent as null.
            // Timestamp, DeploymentId and the date fields are not part of the request.
            var entry = new CacheEntry()
            {
                Key = Key,
                Flags = Flags,
                Scope = Scope,
                Serializer = Serializer,
                AbsoluteExpiration = AbsoluteExpirationSeconds == null ? null : TimeSpan.FromSeconds(AbsoluteExpirationSeconds.Value),
                SlidingExpiration = SlidingExpirationSeconds == null ? null : TimeSpan.FromSeconds(SlidingExpirationSeconds.Value),
                Value_Number = Value_Number,
                Value_String = Value_String,
                Value_Buffer = Value_Buffer,
                Tags = Tags
            };
            // CacheId comes from the last Load and picks the cache that receives the entry.
            var req = new AddEditEntry.Request()
            {
                CacheId = CacheId,
                CacheEntry = entry,
            };

            var res = await Channel.SendRequestAsync<AddEditEntry.Response>(req);
            // Failure is handled as in Load: a null or unsuccessful reply throws with the server
            // message.
            if (res == null || !res.IsSuccess)
            {
                throw new Exception("Could not save changes." + Environment.NewLine + res?.Message?.WrapWithParenthesis());
            }
        }
    }
}
