/*
 * Describes one job as it travels inside the add, get, list and request-job messages, holding its
 * identity and settings together with the request and result payloads as raw bytes. MessagePack
 * keys here are positional, so reordering or renumbering them breaks messages that were already
 * written.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppJobDesc
    {
        [Key(0)]
        public Guid Id { get; set; }
        [Key(1)]
        public eFlags Flags { get; set; }
        [Key(2)]
        public AppJobTypes JobType { get; set; }
        [Key(3)]
        public AppDataSerializer Serializer { get; set; }
        [Key(4)]
        public long DeploymentId { get; set; }
        [Key(5)]
        public string RayId { get; set; }
        [Key(6)]
        public string ParentRayId { get; set; }
        [Key(7)]
        public int MaxRetries { get; set; }
        [Key(8)]
        public int RunCount { get; set; }
        [Key(9)]
        public string CronExpression { get; set; }
        [Key(10)]
        public string Description { get; set; }
        [Key(11)]
        public Dictionary<string, string> Tags { get; set; }
        [Key(12)]
        public byte[] RequestData { get; set; }
        [Key(13)]
        public byte[] ResultData { get; set; }


        /// <summary>
        /// Size counts only the RequestData bytes: a null payload gives 0, a 512-byte request gives
        /// 512, and ResultData is never included.
        /// </summary>
        public int ComputeEntrySize()
        {
            return ((this.RequestData != null) ? this.RequestData.Length : 0);
        }

        /// <summary>
        /// These are bit flags and can be combined, so SuppressIncidents | AutoDelete is 3.
        /// </summary>
        [Flags, EditorBrowsable(EditorBrowsableState.Never)]
        public enum eFlags
        {
            None = 0,

            SuppressIncidents = 1,
            AutoDelete = 2,
        }
    }
}
