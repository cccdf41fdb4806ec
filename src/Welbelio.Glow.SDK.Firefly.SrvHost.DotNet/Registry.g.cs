using System;
using Welbelio;
using System.Reflection;
using Microsoft.AspNetCore.Hosting;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

[HideApiDocumentation]
internal static class Registry
{
    public    const string                                  ProductName             = "Welbelio Glow Firefly SrvHost";
    public    const int                                     ProductID               = 11;
    public    static Configs                                Configs                 ;
    public    static string                                 EntityId                => Configs?.EntityId;

    public    static string                                 ServiceName             => Program.ServiceName;
    public    static string                                 ServiceNameLower        => Program.ServiceNameLower;
    public    static string                                 EntityID_ServiceHost    => EntityId + " (" + ServiceName + ")";
    public    static string                                 EntityID_ServiceHost_RoutingKey => EntityId + "::" + ServiceName;

    public    static readonly string                        AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";
    public    static readonly string                        VersionStr              = AssemblyInformationalVersion.LeftOf("+");
    public    static readonly System.Version                Version                 = new System.Version(VersionStr.LeftOf("-"));
    public    static readonly string                        EntityType              = "Firefly";
    public    static readonly EntityTypes                   EntityTypeSdk           = EntityTypes.FireflySrvHostDotNet;
    public    static readonly Type[]                        FiberProtocol           = Welbelio.Glow.API.Internal.Fiber.FiberProtocol.Types.ToArrayOrNull();
    public    static readonly StrongObjectRecycler<PhotonActionRequest> cached_PhotonRestRequest;
    public    static bool                                   IsRunningInReactorDebugger = false;
    public    static bool                                   IsRunningInContainer    = System.Environment.GetEnvironmentVariable("DOTNET_RUNNING_IN_CONTAINER") == "true";
    public    static Welbelio.Glow.Fiber.Kaleidoscope.Fiber SystemFiberMQ;
    public    static Welbelio.Glow.Fiber.Kaleidoscope.Fiber FiberMQ;
    public    static Welbelio.Glow.Base.Logging.EntityLoggingService                      EntityLoggingService    ;
    public    static Welbelio.Glow.Base.Entities.AnomalyDetection_CPU                     AnomalyDetection_CPU    ;
    public    static Welbelio.Glow.Base.Entities.AnomalyDetection_Memory                  AnomalyDetection_Memory ;

    public    const string                                  IncidentCategory        = "Firefly.SrvHost.DotNet";
    public static float LastMetric_CPUUsage;
    
    static Registry()
    {
        cached_PhotonRestRequest = StrongObjectRecycler.Create<PhotonActionRequest>(
            static v => v.Reset(),
            allocateInitialRecycled: 24
        );
    }
}
