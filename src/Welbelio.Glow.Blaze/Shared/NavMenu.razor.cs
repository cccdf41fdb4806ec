/*
 * Renders the side navigation as a full-height flex column with a Home link at the top, a spacer,
 * then the version text. The spacer keeps the version pinned to the bottom of the column.
 */
namespace Welbelio.Glow.Blaze.Shared;

public class NavMenu : Microsoft.AspNetCore.Components.ComponentBase
{
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<MudBlazor.MudNavMenu>(0);
		__builder.AddComponentParameter(1, "Style", "display: flex; flex-direction: column; height: 100%;");
		__builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
		{
			__builder2.OpenComponent<MudBlazor.MudNavLink>(3);
			// An empty Href with NavLinkMatch.All marks the link active only on the base route
			// itself, not on every page beneath it.
			__builder2.AddComponentParameter(4, "Href", "");
			__builder2.AddComponentParameter(5, "Match", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
			__builder2.AddComponentParameter(6, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 20v-6h4v6h5v-8h3L12 3 2 12h3v8z\"/>"));
			__builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
			{
				__builder3.AddContent(8, "Home");
			});
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(9, "\r\n\r\n    ");
			// The spacer grows inside the flex column set on the menu and pushes the version text
			// to the bottom edge.
			__builder2.OpenComponent<MudBlazor.MudSpacer>(10);
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(11, "\r\n\r\n\t");
			__builder2.OpenComponent<MudBlazor.MudText>(12);
			__builder2.AddComponentParameter(13, "Align", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(MudBlazor.Align.Center));
			__builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)delegate (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3)
			{
				__builder3.AddContent(15, "Version ");
				// The version string is read from Registry on every render.
				__builder3.AddContent(16, Registry.VersionStr);
			});
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
