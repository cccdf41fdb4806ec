/*
 * Describes a version answer: the version string, a message to show, and related URIs.
 */
using System;
namespace Welbelio.Services.Glow.Report.v1.API.DataModels
{
    public class VersionReport
    {
        public String   Version { get; set; }
        public String   InformMessage { get; set; }
        public String[] InformUri { get; set; }
    }
}
