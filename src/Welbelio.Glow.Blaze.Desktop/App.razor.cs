/*
 * Builds the application's root component tree. A cascading authentication state wraps a router
 * that looks for routable pages in this assembly and in four more assemblies. A matched route
 * renders through an authorization-aware route view with MainLayout as its default layout. An
 * unmatched address shows a plain alert message inside NoLayout. The sequence numbers passed to
 * the builder label fixed positions that Blazor uses to diff renders, so each one must stay unique
 * within this method.
 */
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This is the outermost component so that the authentication state reaches
            // AuthorizeRouteView further down the tree.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.CascadingAuthenticationState>(0);
            __builder.AddAttribute(1, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.Router>(2);
                __builder2.AddComponentParameter(3, "AppAssembly", typeof(App).Assembly);
                __builder2.AddComponentParameter(4, "PreferExactMatches", true);
                // The array length of 4 must equal the number of entries. Pages declared in these
                // assemblies become routable alongside the ones in App's own assembly.
                __builder2.AddComponentParameter(5, "AdditionalAssemblies", new System.Reflection.Assembly[4] {
typeof(AssemblyMarker).Assembly,
typeof (Welbelio.Glow.Base.GUI.Desktop.AssemblyMarker).Assembly,
typeof (Registry).Assembly,
typeof (RegistryEx).Assembly});
                __builder2.AddAttribute(6, "Found", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RouteData>)((routeData) => (__builder3) => {
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeRouteView>(7);
                    __builder3.AddComponentParameter(8, "RouteData", routeData);
                    // This layout applies only to pages that declare no layout of their own. The
                    // Tools pages set NoLayout with an attribute, so they bypass it.
                    __builder3.AddComponentParameter(9, "DefaultLayout", typeof(Shared.MainLayout));
                    __builder3.CloseComponent();
                }
));
                // Unknown addresses render the alert inside NoLayout rather than MainLayout.
                __builder2.AddAttribute(10, "NotFound", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<Microsoft.AspNetCore.Components.LayoutView>(11);
                    __builder3.AddComponentParameter(12, "Layout", typeof(Base.GUI.Layouts.NoLayout));
                    __builder3.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(14, "<p role=\"alert\">Sorry, there\'s nothing at this address.</p>");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
