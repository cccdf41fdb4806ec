using System.Net.Http;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze {
    /// <summary>
    /// Holds the project-wide using directives. The class itself has no behavior, and Execute does
    /// nothing.
    /// </summary>
    public partial class _Imports {
    }
}
