/*
 * Shared static state: a pending version-report task, error reporting and the last update-check
 * time.
 */
using Welbelio.Services.Glow.Report.v1.API.DataModels;
using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze;


public static class RegistryEx
{
    public static Task<VersionReport>? VersionUpdateTask;

    public static Base.ErrorReporting? ErrorReporting;

    public static DateTime LastUpdateCheck;
}
