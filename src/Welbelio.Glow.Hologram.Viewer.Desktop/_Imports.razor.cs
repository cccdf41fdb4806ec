/*
 * Brings shared namespaces into scope for the project's Razor components; the _Imports class
 * itself has an empty Execute method.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Welbelio.Glow.Base.GUI.Layouts;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Hologram.Viewer;

namespace Welbelio.Glow.Hologram.Viewer.Desktop;

// Ignore Spelling: Blazor app

public class _Imports
{
    protected void Execute()
    {
        
    }
}
