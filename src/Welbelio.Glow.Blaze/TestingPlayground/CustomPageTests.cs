/*
 * Test page at /TestingPlayground/CustomPageTests, shown without layout, that renders a fixed HTML
 * sample inside an iframe. The render tree is built by hand in code rather than from markup.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Shared;

namespace Welbelio.Glow.Blaze.TestingPlayground;

[Route("/TestingPlayground/CustomPageTests")]
[Layout(typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout))]
public class CustomPageTests : ComponentBase
{
    [Inject] protected IAlertService AlertService { get; set; }
    [Inject] protected IPlatformServices PlatformServices { get; set; }

    /// <summary>
    /// Inner quotes are doubled because this is a verbatim string, and the markup is handed
    /// unchanged to srcdoc.
    /// </summary>
    private string SampleHtml = @"<Html>  
<Head>
<title>
Example of anchor or hyperlink
</title>
</Head>
<Body> 
<!-- In this example we use the anchor tag for linking one page to another by using the href attribute 
which specify the url of the second page which you want to link.-->  
<center> Click on <a href=""https://www.javatpoint.com/html-favicon""> this link </a> for reading about HTML favicon in JavaTpoint. 
</center>
</Body>
</Html>";

    protected override async Task OnInitializedAsync()
    {
    
    }

    /// <summary>
    /// srcdoc makes the browser render the string as the frame's own document without fetching it.
    /// 0 to 2 are fixed sequence numbers that Blazor uses to diff renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "iframe");
        builder.AddAttribute(1, "srcdoc", SampleHtml);
        builder.AddAttribute(2, "style", "width:100%; height:800px; color:white;");
        builder.CloseElement();
    }
}
