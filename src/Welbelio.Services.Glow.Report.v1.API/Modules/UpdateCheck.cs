/*
 * Declares a POST action that takes a ReportRequest and answers with a VersionReport.
 */
using System;

namespace Welbelio.Services.Glow.Report.v1.API.Modules
{
    using DataModels;
    using Welbelio.Glow.SDK;

    public abstract class UpdateCheck
    {
        [Action(Methods.POST)]
        public static VersionReport GetLatestVersion(ReportRequest Report)
        {
            return null;
        }
    }
}
