/*
 * A full-screen page, rendered without the shared layout, that shows a title bar with a robot icon
 * and below it an iframe embedding an external page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Pages
{
	using Glow.Blaze.Shared;
	using Glow.Blaze.Components;
	using GUI = Glow.Base.GUI;
	using Glow.Base.GUI.Layouts;

	[Route("/MaLiChat")]
	[Layout(typeof(NoLayout))]
    public class MaLiChat : GUI.PageBase
    {
		public static string BuildURI() => GUI.BlazorHelpers.BuildUri("MaLiChat");

		protected override void OnInitialized()
		{
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitleEx>(0);
			builder.AddComponentParameter(1, "Icon", "/img/robot.png");
			builder.AddComponentParameter(2, "NoInfo", true);
			builder.AddComponentParameter(3, "Title", "MaLi chat/support");
			builder.CloseComponent();
			// The iframe height is the viewport height minus 60px, so the frame and a 60px band
			// above it together fit in one screen.
			builder.AddMarkupContent(4, "\r\n\r\n<iframe src=\"https://docs.example/\" style=\"width: 100%; height: calc(100vh - 60px);\"></iframe>");
		}
	}
}
