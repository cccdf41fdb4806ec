/*
 * Shows a page saying the connection was lost, with the app's icon and name, a fixed graphic, a
 * status line and a button back to home. On initialization it reads and clears the logout flag in
 * Registry and completes the page-shown signal if one is set. If the flag was set and the app is
 * not running in a browser, it queues a delayed info alert and forces a full reload of the index
 * page. Otherwise the page stays and renders its markup.
 */
using System.Threading.Tasks;
using Welbelio.Glow.Base.GUI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Welbelio.Glow.Blaze.Pages;

/// <summary>
/// The page is drawn inside the layout type named here instead of the app's default layout.
/// </summary>
[Layout(typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout))]
[Route("/Disconnected")]
public class Disconnected : ComponentBase
{
    [Inject]
    private NavigationManager? NavigationManager { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    protected IAlertService AlertService { get; set; }

    [Microsoft.AspNetCore.Components.Inject]
    protected IPlatformServices PlatformServices { get; set; }


    protected override void OnInitialized()
    {
        // The flag is copied before it is cleared so the check below still sees its old value.
        // Clearing it means a later visit to this page, such as after a plain connection drop, is
        // not treated as a requested logout.
        bool wasLoginRequested = Registry.LogoutRequested;

        Registry.LogoutRequested = false;

        // The null-conditional call does nothing when no signal is registered. The Try form means
        // a signal that is already completed, as on a later visit, does not throw.
        Registry.PageDisconnectedShown?.TrySetResult();

        // In a browser the page stays on screen; elsewhere the user is sent straight to the index
        // page.
        if (wasLoginRequested && !PlatformServices.IsBrowser)
        {
            // The alert runs on the component's dispatcher and is not awaited, so NavigateTo below
            // starts without waiting out the 500 ms delay.
            InvokeAsync(async () =>
            {
                await Task.Delay(500);

                AlertService.Info("Disconnected from Lighthouse!", true, 2);
            }).IgnoreWarning();

            // Passing true forces a full page load of the index route rather than in-app routing.
            NavigationManager!.NavigateTo(Registry.IndexPage, true);
        }
    }

    /// <summary>
    /// The markup is a transparent, shadowless paper centred with flex. It holds a link to the root
    /// showing the icon and name, a fixed SVG, a status line and a home button. Sequence numbers
    /// mark fixed positions so diffing can match nodes between renders, and they must stay unique
    /// and in increasing order when markup is changed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.MudPaper>(0);
        __builder.AddComponentParameter(1, "Class", "d-flex justify-center");
        __builder.AddComponentParameter(2, "Style", "background-color:transparent; box-shadow:none;");
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(delegate (RenderTreeBuilder __builder2)
        {
            __builder2.OpenElement(4, "div");
            __builder2.AddAttribute(5, "style", "text-align: center;");
            __builder2.OpenElement(6, "a");
            __builder2.AddAttribute(7, "href", "/");
            __builder2.OpenComponent<MudBlazor.MudText>(8);
            __builder2.AddComponentParameter(9, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(MudBlazor.Typo.h5));
            __builder2.AddComponentParameter(10, "Class", "mudblazor-appbar-brand-text");
            __builder2.AddComponentParameter(11, "Style", "margin-top: 40px; margin-bottom: 40px;");
            __builder2.AddAttribute(12, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder3)
            {
                __builder3.OpenElement(13, "img");
                // The icon and name are read from Registry on every render.
                __builder3.AddAttribute(14, "src", Registry.AppIcon);
                __builder3.AddAttribute(15, "style", "width: 48px; height: 48px; vertical-align: sub;");
                __builder3.CloseElement();
                __builder3.AddMarkupContent(16, "\r\n\t\t\t\t");
                __builder3.AddContent(17, Registry.AppName);
            });
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(18, "\r\n\r\n\t\t");
            __builder2.AddMarkupContent(19, "<svg style=\"width:48px; height:48px\" viewBox=\"0 0 24 24\"><path fill=\"currentColor\" d=\"M4,1C2.89,1 2,1.89 2,3V7C2,8.11 2.89,9 4,9H1V11H13V9H10C11.11,9 12,8.11 12,7V3C12,1.89 11.11,1 10,1H4M4,3H10V7H4V3M14,13C12.89,13 12,13.89 12,15V19C12,20.11 12.89,21 14,21H11V23H23V21H20C21.11,21 22,20.11 22,19V15C22,13.89 21.11,13 20,13H14M3.88,13.46L2.46,14.88L4.59,17L2.46,19.12L3.88,20.54L6,18.41L8.12,20.54L9.54,19.12L7.41,17L9.54,14.88L8.12,13.46L6,15.59L3.88,13.46M14,15H20V19H14V15Z\"></path></svg>\r\n\t\t<br>\r\n        ");
            __builder2.OpenComponent<MudBlazor.MudText>(20);
            __builder2.AddComponentParameter(21, "Style", "margin: 15px 4px; font-size: 14px;");
            __builder2.AddAttribute(22, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder3)
            {
                __builder3.AddContent(23, "Connection to ");
                // Registry.IsInAgent picks which of the two service names completes the sentence.
                __builder3.AddContent(24, Registry.IsInAgent ? "Reactor" : "Lighthouse");
                __builder3.AddContent(25, " was lost");
            });
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(26, "\r\n\t\t<br>\r\n        ");
            __builder2.OpenComponent<MudBlazor.MudButton>(27);
            __builder2.AddComponentParameter(28, "StartIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 20v-6h4v6h5v-8h3L12 3 2 12h3v8z\"/>"));
            __builder2.AddComponentParameter(29, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(MudBlazor.Variant.Filled));
            // Unlike the ordinary link above, this button forces a full reload of the root.
            __builder2.AddComponentParameter(30, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                NavigationManager!.NavigateTo("/", true);
            })));
            __builder2.AddAttribute(31, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder3)
            {
                __builder3.AddContent(32, "Return to home");
            });
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }
}
