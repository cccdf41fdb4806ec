/*
 * Describes one health check result, written by MessagePack as a map keyed by the property names,
 * and nested under each entity in the quantum-space health response.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    [MessagePackObject]
    public class AppHealthCheckReportEntry
    {
        [Key("Name")]
        public string Name { get; set; }

        [Key("Description")]
        public string Description { get; set; }

        [Key("Health")]
        public float Health { get; set; }

        [Key("Duration")]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// A set, so a tag given twice is kept only once.
        /// </summary>
        [Key("Tags")]
        public HashSet<string> Tags { get; set; }

        [Key("Exception")]
        public string Exception { get; set; }

        [Key("Data")]
        public string Data { get; set; }
    }
}
