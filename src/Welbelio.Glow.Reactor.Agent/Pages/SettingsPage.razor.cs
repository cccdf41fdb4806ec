/*
 * Renders a settings page for the agent's connection to the reactor service and for two
 * reactor-debugger options, and writes them back when the form is submitted. On initialization the
 * page copies the stored application settings into one editable model, falling back to fixed
 * defaults. The form fields bind to that model through Value/ValueChanged pairs. On valid submit,
 * Save persists the model to the application settings and mirrors the two debugger options as
 * marker files in the debugger's data folder. It then navigates back through the browser history.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using ViewModels = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services;

namespace Welbelio.Glow.Reactor.Agent.Pages;

/// <summary>
/// Reachable without authentication and rendered without the shared layout. The route segments
/// match those joined by BuildURI.
/// </summary>
[Route("/Agent/Settings")]
[Layout(typeof(Welbelio.Glow.Base.GUI.Layouts.NoLayout))]
[AllowAnonymous]
public class SettingsPage : PageBase<ViewModels.MainViewModel>
{
    /// <summary>
    /// Attribute added to every element this page emits, including raw markup strings, so that
    /// scoped style rules match them; the literal repeated in the markup strings must stay equal to
    /// it.
    /// </summary>
    private const string CssScope = "b-22x5qd2um4";
    private const string SectionStyle = "border-width:1px; border-color:#888; border-radius:10px; padding:10px; margin:6px 0px;";

    public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Agent", "Settings" });

    /// <summary>
    /// The view model receives this page and the base class's ConnectionManager.
    /// </summary>
    protected override ViewModels.MainViewModel ConstructViewModel() => new ViewModels.MainViewModel(this, ConnectionManager);

    /// <summary>
    /// Any exception while reading settings is swallowed. Properties assigned before the failure
    /// keep their values, and the rest stay null or false, so the page still renders.
    /// </summary>
    protected override void OnInitialized()
    {
        try
        {
            // Each text value falls back to a fixed default whenever the stored value, or the
            // result of TrimOrNull on it, is null.
            this.EditModel.ReactorIP   = Properties.Settings.Default.ReactorIP?.TrimOrNull()       ?? "127.0.0.1";
            this.EditModel.ReactorUser = Properties.Settings.Default.ReactorUser?.TrimOrNull()     ?? "root";
            this.EditModel.ReactorPass = Properties.Settings.Default.ReactorPassword?.TrimOrNull() ?? "root";

            this.EditModel.AutoLaunchAgent    = Properties.Settings.Default.AutoLaunchAgent;
            this.EditModel.HideDebuggerWindow = Properties.Settings.Default.HideDebuggerWindow;
        }
        catch
        { }
    }

    /// <summary>
    /// Runs only from EditForm's OnValidSubmit. cEditModel carries no validation attributes, so
    /// submission always reaches here.
    /// </summary>
    private async Task Save()
    {
        // Paired with EndOperation in the finally block, so the operation is ended on success and
        // on failure alike.
        await this.StartOperation("SAVE");

        try
        {
            // The same fallbacks as OnInitialized are applied, so a field cleared to null or to
            // what TrimOrNull maps to null is stored as the default rather than empty.
            Properties.Settings.Default.ReactorIP       = this.EditModel.ReactorIP?.TrimOrNull()   ?? "127.0.0.1";
            Properties.Settings.Default.ReactorUser     = this.EditModel.ReactorUser?.TrimOrNull() ?? "root";
            Properties.Settings.Default.ReactorPassword = this.EditModel.ReactorPass?.TrimOrNull() ?? "root";

            Properties.Settings.Default.HideDebuggerWindow = this.EditModel.HideDebuggerWindow;
            Properties.Settings.Default.AutoLaunchAgent    = this.EditModel.AutoLaunchAgent;

            // Settings are persisted before any marker file is touched. If a file step throws, the
            // settings stay saved, the error is shown, and GoBack is skipped.
            Properties.Settings.Default.Save();

            // the launch options are marker files in the debugger's folder, which may not exist yet
            Directory.CreateDirectory(AgentRegistry.DebuggerAppDataPath);
            // Inverted marker: the file's presence turns auto-launch off. A file is created or
            // deleted only when its state disagrees with the option, so Delete never targets a
            // file already found missing.
            if (this.EditModel.AutoLaunchAgent && CheckConfigFileExists("reactor-debugger-suppress-agent.txt"))
            { File.Delete(Path.Combine(AgentRegistry.DebuggerAppDataPath, "reactor-debugger-suppress-agent.txt")); }
            else if (!this.EditModel.AutoLaunchAgent && !CheckConfigFileExists("reactor-debugger-suppress-agent.txt"))
            { File.Create(Path.Combine(AgentRegistry.DebuggerAppDataPath, "reactor-debugger-suppress-agent.txt")).Dispose(); }

            // Direct marker: the file's presence means the window is hidden.
            if (this.EditModel.HideDebuggerWindow && !CheckConfigFileExists("reactor-debugger-hide-window.txt"))
            { File.Create(Path.Combine(AgentRegistry.DebuggerAppDataPath, "reactor-debugger-hide-window.txt")).Dispose(); }
            else if (!this.EditModel.HideDebuggerWindow && CheckConfigFileExists("reactor-debugger-hide-window.txt"))
            { File.Delete(Path.Combine(AgentRegistry.DebuggerAppDataPath, "reactor-debugger-hide-window.txt")); }

            await this.ShowOperationSuccess("SAVE", "Settings saved successfully");

            // Only reached when every step above succeeded.
            await GoBack();
        }
        catch (Exception exc)
        {
            await this.ShowOperationError(exc);
        }
        finally
        {
            await this.EndOperation();
        }
    }

    /// <summary>
    /// Goes back one browser history entry through JS interop; any failure from the call is ignored
    /// so navigation never surfaces an error.
    /// </summary>
    protected override async Task GoBack()
    {
        try
        { await this.JSRuntime.InvokeVoidAsync("history.back"); }
        catch
        { }
    }

    /// <summary>
    /// Any exception, for example from path combination or file access, is reported as "absent".
    /// Save then treats the marker as missing and may try to create or delete it.
    /// </summary>
    private static bool CheckConfigFileExists(string filename)
    {
        try
        { return File.Exists(Path.Combine(AgentRegistry.DebuggerAppDataPath, filename)); }
        catch
        { return false; }
    }

    /// <summary>
    /// Sequence numbers are fixed per call site so the diffing stays stable across renders. The
    /// title's child content is a separate fragment and uses its own sequence range.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "padding:10px;");
        builder.AddAttribute(2, CssScope);

        // page header
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "page_title");
        builder.AddAttribute(5, CssScope);
        builder.OpenComponent<MudStack>(6);
        builder.AddComponentParameter(7, "Row", true);
        builder.AddComponentParameter(8, "Spacing", 2);
        builder.AddComponentParameter(9, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddComponentParameter(10, "Justify", (Justify?)Justify.FlexStart);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)RenderTitle);
        builder.CloseComponent();
        builder.CloseElement();

        // settings form
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "style", "max-width:650px; padding:4px; margin-top:20px;");
        builder.AddAttribute(21, CssScope);
        builder.OpenComponent<EditForm>(22);
        builder.AddComponentParameter(23, "Model", EditModel);
        // The callback is created with this page as receiver, so the page re-renders after Save
        // completes.
        builder.AddComponentParameter(24, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        builder.AddAttribute(25, "ChildContent", (RenderFragment<EditContext>)RenderForm);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudIconButton>(12);
        // Inline SVG path data given as the icon.
        builder.AddComponentParameter(13, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 11H7.83l5.59-5.59L12 4l-8 8 8 8 1.41-1.41L7.83 13H20v-2z\"/>");
        builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoBack));
        builder.AddComponentParameter(15, "Style", "padding: 0px 4px 0px 0px;");
        builder.CloseComponent();
        // Raw markup must carry the scope attribute by hand because it bypasses AddAttribute.
        builder.AddMarkupContent(16, "<img src=\"/img/gear.png\" width=\"30\" height=\"30\" b-22x5qd2um4>");
        builder.AddMarkupContent(17, "<h1 class=\"page_title\" b-22x5qd2um4>Settings</h1>");
    }

    private RenderFragment RenderForm(EditContext context) => builder =>
    {
        // Validates the model against its data annotations before OnValidSubmit fires.
        builder.OpenComponent<DataAnnotationsValidator>(26);
        builder.CloseComponent();

        builder.OpenComponent<MudCard>(28);
        builder.AddAttribute(29, "ChildContent", (RenderFragment)RenderCard);
        builder.CloseComponent();
    };

    private void RenderCard(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCardContent>(30);
        builder.AddAttribute(31, "ChildContent", (RenderFragment)RenderSettingsFields);
        builder.CloseComponent();

        builder.OpenComponent<MudCardActions>(76);
        builder.AddAttribute(77, "ChildContent", (RenderFragment)RenderSaveButton);
        builder.CloseComponent();
    }

    /// <summary>
    /// Each helper consumes a block of sequence numbers starting at its base. OpenSection uses base
    /// to base+3 and AddTextField base to base+6. For example, Password at 50 uses 51 Label, 52
    /// For, 53 InputType, 54 HelperText, 55 Value and 56 ValueChanged, and the br then takes 57.
    /// </summary>
    private void RenderSettingsFields(RenderTreeBuilder builder)
    {
        // connection to the reactor service
        OpenSection(builder, 32, "Reactor connection");
        AddTextField(builder, 36, "Hostname", () => EditModel.ReactorIP,
                     "The IP/hostname, agent should use for connecting to reactor service",
                     EditModel.ReactorIP, value => EditModel.ReactorIP = value);
        AddTextField(builder, 43, "User", () => EditModel.ReactorUser,
                     "The reactor User, agent should use for connecting to reactor service",
                     EditModel.ReactorUser, value => EditModel.ReactorUser = value);
        AddTextField(builder, 50, "Password", () => EditModel.ReactorPass,
                     "The reactor password, agent should use for connecting to reactor service",
                     EditModel.ReactorPass, value => EditModel.ReactorPass = value, InputType.Password);
        // Closes the div that OpenSection left open; every OpenSection call needs exactly one
        // matching CloseElement here.
        builder.CloseElement();

        builder.AddMarkupContent(57, "<br b-22x5qd2um4>");

        // reactor-debugger options
        OpenSection(builder, 58, "Reactor debugger");
        // Checkbox blocks span six numbers (62 to 67, 69 to 74), leaving 68 and 75 unused before
        // MudCardActions at 76.
        AddCheckBox(builder, 62, "Auto launch agent when starting reactor-debugger service", () => EditModel.AutoLaunchAgent,
                    "When enabled, the reactor-debugger will launch the agent(this app) when starting up.",
                    EditModel.AutoLaunchAgent, value => EditModel.AutoLaunchAgent = value);
        AddCheckBox(builder, 69, "Hide reactor-debugger console/terminal window", () => EditModel.HideDebuggerWindow,
                    "When enabled, console window for service reactor-debugger will not be visible (windows only)",
                    EditModel.HideDebuggerWindow, value => EditModel.HideDebuggerWindow = value);
        builder.CloseElement();
    }

    private void RenderSaveButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(78);
        // Submit type makes the button trigger the enclosing EditForm, which runs validation and
        // then Save.
        builder.AddComponentParameter(79, "ButtonType", ButtonType.Submit);
        builder.AddComponentParameter(80, "Variant", Variant.Filled);
        builder.AddComponentParameter(81, "Color", Color.Primary);
        builder.AddComponentParameter(82, "Class", "ml-auto");
        builder.AddComponentParameter(83, "Style", "padding: 10px 50px;");
        builder.AddAttribute(84, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(85, "<img src=\"/img/Save.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\" b-22x5qd2um4>Save")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Opens a styled div with a title span and intentionally leaves it open so the caller can add
    /// fields inside. The title is concatenated into markup unescaped.
    /// </summary>
    private static void OpenSection(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "style", SectionStyle);
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddMarkupContent(sequence + 3, "<span style=\"color: #d5daff;\" b-22x5qd2um4> " + title + " : </span>");
    }

    /// <summary>
    /// When inputType is null, base+3 is simply skipped; the other offsets stay fixed so positions
    /// do not shift between renders.
    /// </summary>
    private void AddTextField(RenderTreeBuilder builder, int sequence, string label, Expression<Func<string>> field, string helperText, string value, Action<string> setValue, InputType? inputType = null)
    {
        builder.OpenComponent<MudTextField<string>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Label", label);
        // The For expression ties the field to the model property so validation messages attach to
        // it.
        builder.AddComponentParameter(sequence + 2, "For", field);
        if (inputType.HasValue)
            builder.AddComponentParameter(sequence + 3, "InputType", inputType.Value);
        builder.AddComponentParameter(sequence + 4, "HelperText", helperText);
        builder.AddComponentParameter(sequence + 5, "Value", value);
        // Writes the new value straight into EditModel through the setter lambda; nothing is
        // persisted until Save.
        builder.AddComponentParameter(sequence + 6, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    }

    private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, Expression<Func<bool>> field, string helperText, bool value, Action<bool> setValue)
    {
        builder.OpenComponent<MudCheckBox<bool>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Label", label);
        builder.AddComponentParameter(sequence + 2, "For", field);
        builder.AddComponentParameter(sequence + 3, "HelperText", helperText);
        builder.AddComponentParameter(sequence + 4, "Value", value);
        builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Holds the form's working values. The values reach Properties.Settings only through Save.
    /// </summary>
    public sealed class cEditModel
    {
        public string ReactorIP              { get; set; }
        public string ReactorUser            { get; set; }
        public string ReactorPass            { get; set; }
        public bool   AutoLaunchAgent        { get; set; }
        public bool   HideDebuggerWindow     { get; set; }
    }

    /// <summary>
    /// One instance for the page's lifetime. It is passed to EditForm as its Model and mutated by
    /// every field callback.
    /// </summary>
    private cEditModel EditModel { get; } = new cEditModel();
}
