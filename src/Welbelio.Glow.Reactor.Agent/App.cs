/*
 * Builds the root component by hand with RenderTreeBuilder. Authentication state cascades around a
 * Router that scans this assembly plus four extra assemblies for routable pages. Matched routes
 * render through AuthorizeRouteView with MainLayout as the default layout, and unmatched addresses
 * render a plain alert inside NoLayout. The nested fragments are declared inner-first so that each
 * one can be captured by the fragment that contains it.
 */
using System.Reflection;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace Welbelio.Glow.Reactor.Agent;

public class App : ComponentBase
{
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // Sequence numbers (2–6 and 10 for the router, 7–9 here, 11–14 for not-found) identify fixed
    // positions the renderer diffs against. They must stay constant and unique within each
    // builder.
    RenderFragment<RouteData> found = routeData => foundBuilder =>
    {
      foundBuilder.OpenComponent<AuthorizeRouteView>(7);
      foundBuilder.AddComponentParameter(8, "RouteData", routeData);
      foundBuilder.AddComponentParameter(9, "DefaultLayout", typeof(Welbelio.Glow.Reactor.Agent.Layouts.MainLayout));
      foundBuilder.CloseComponent();
    };

    RenderFragment notFoundContent = contentBuilder =>
    {
      contentBuilder.AddMarkupContent(14, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
    };

    RenderFragment notFound = notFoundBuilder =>
    {
      notFoundBuilder.OpenComponent<LayoutView>(11);
      notFoundBuilder.AddComponentParameter(12, "Layout", typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout));
      notFoundBuilder.AddAttribute(13, "ChildContent", notFoundContent);
      notFoundBuilder.CloseComponent();
    };

    RenderFragment routerContent = routerBuilder =>
    {
      routerBuilder.OpenComponent<Router>(2);
      routerBuilder.AddComponentParameter(3, "AppAssembly", typeof(App).Assembly);
      routerBuilder.AddComponentParameter(4, "PreferExactMatches", true);
      // Pages in these assemblies become routable too, so a route template repeated across them
      // makes the routes ambiguous.
      routerBuilder.AddComponentParameter(5, "AdditionalAssemblies", new Assembly[]
      {
        typeof(Welbelio.Glow.Base.GUI.AssemblyMarker).Assembly,
        typeof(Welbelio.Glow.Base.GUI.Desktop.AssemblyMarker).Assembly,
        typeof(Welbelio.Glow.Blaze.Registry).Assembly,
        typeof(Welbelio.Glow.Blaze.RegistryEx).Assembly
      });
      routerBuilder.AddAttribute(6, "Found", found);
      routerBuilder.AddAttribute(10, "NotFound", notFound);
      routerBuilder.CloseComponent();
    };

    // Wrapping everything in CascadingAuthenticationState is what gives AuthorizeRouteView and the
    // pages the authentication state.
    builder.OpenComponent<CascadingAuthenticationState>(0);
    builder.AddAttribute(1, "ChildContent", routerContent);
    builder.CloseComponent();
  }
}
