/*
 * Presents an action context to ASP.NET Core code as endpoint, routing, items and request-services
 * features. Endpoint builds a new Endpoint on each read from the context's attributes and action
 * name, and its setter discards the value. RouteData is built on first read, with "action" set
 * from the action name and "controller" from the module name, and then cached until it is
 * replaced. Items and RequestServices read and write straight through to the context.
 */
#nullable enable

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Routing;
using Welbelio.Glow.SDK.Firefly;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet
{

    internal sealed class AspCommonFeatureContainer : IEndpointFeature, IRoutingFeature, IItemsFeature, IServiceProvidersFeature
    {
        public IActionContext ctx;

        public AspCommonFeatureContainer(IActionContext ctx)
        {
            this.ctx = ctx;
        }

        public Endpoint? Endpoint { get => GetEndpoint(); set { } }

        /// <summary>
        /// The endpoint's request delegate returns a completed task, so invoking the endpoint does
        /// nothing.
        /// </summary>
        System.Threading.Tasks.Task _del(HttpContext httpCtx)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        Endpoint? GetEndpoint() =>
            new Endpoint(_del, new EndpointMetadataCollection(ctx.EndpointAttributes), ctx.ActionName);

        RouteData? _routeData;

        public RouteData RouteData
        {
            get
            {
                if (_routeData != null)
                    return _routeData;

                var routeValuesDictionary = new RouteValueDictionary();
                routeValuesDictionary.Add("action", ctx?.ActionName);
                routeValuesDictionary.Add("controller", ctx?.Module?.ModuleName);

                _routeData = new RouteData(routeValuesDictionary);

                return _routeData;
            }
            set
            {
                _routeData = value;
            }
        }

        public IDictionary<object, object?>? Items { get => ctx.Items; set => ctx.Items = value; }

        public IServiceProvider? RequestServices { get => ctx.Services; set => ctx.Services = value; }
    }
}
