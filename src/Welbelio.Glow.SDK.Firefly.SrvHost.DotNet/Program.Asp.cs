// ASP.NET Core hosting of a service (IsAspHosting): requests run through the ASP.NET Core request
// pipeline the service built, over the adapter HttpContext of the Glow action context.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Welbelio.Glow.SDK.AspAdapter;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

public static partial class Program
{
    /// <summary>
    /// The service's ASP.NET Core request pipeline, set when the service is hosted through
    /// ASP.NET Core.
    /// </summary>
    internal static RequestDelegate? AspRequestPipeline;

    private static Task handleASPAction(ActionContext actionCtx)
    {
        var pipeline = AspRequestPipeline ?? throw PhotonException.InternalServerError.WithMessage("ASP.NET Core pipeline not built");
        return pipeline(new AspHttpContextAccessor(actionCtx).HttpContext!);
    }
}
