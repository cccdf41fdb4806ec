// A step-by-step wizard for the Blaze pages: the steps (WizardStep children) are shown one at a
// time under a header naming them all, with Back/Next buttons. Written from its callers
// (SeparatorSize, AutoScrollToTop, Steps, SetActive and the steps' OnExit handlers).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Welbelio.Glow.Base.GUI.Components.Wizard;

public class Wizard : ComponentBase
{
    [Inject] IJSRuntime JS { get; set; }

    /// <summary>Gap in pixels between the header, the step and the buttons.</summary>
    [Parameter] public int SeparatorSize { get; set; }
    /// <summary>Scroll the window to its top each time another step is shown.</summary>
    [Parameter] public bool AutoScrollToTop { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    readonly List<WizardStep> steps = new();
    public IReadOnlyList<WizardStep> Steps => steps;
    public WizardStep ActiveStep { get; private set; }

    internal void Register(WizardStep step)
    {
        if (steps.Contains(step))
            return;
        steps.Add(step);
        if (ActiveStep == null)
            ActiveStep = step;
        StateHasChanged();
    }

    internal void Unregister(WizardStep step)
    {
        steps.Remove(step);
        if (ActiveStep == step)
            ActiveStep = steps.FirstOrDefault();
    }

    /// <summary>
    /// Shows <paramref name="step"/>. Unless <paramref name="force"/> is set, the step being left
    /// is asked first through its OnExit handler, which can keep the wizard where it is.
    /// </summary>
    public async Task<bool> SetActive(WizardStep step, bool force = false)
    {
        if (step == null || step == ActiveStep)
            return false;
        var prev = ActiveStep;
        bool forward = steps.IndexOf(step) > steps.IndexOf(prev);
        if (!force && prev?.OnExit != null && !await prev.OnExit(prev, step, forward))
            return false;
        ActiveStep = step;
        await InvokeAsync(StateHasChanged);
        if (AutoScrollToTop)
            await JS.InvokeVoidAsync("window.scrollTo", 0, 0);
        return true;
    }

    /// <summary>
    /// Moves to the next step. On the last step there is none; its OnExit handler (the finishing
    /// action, e.g. a "Save" button) is run with a null next step.
    /// </summary>
    public async Task<bool> GoForward()
    {
        int i = steps.IndexOf(ActiveStep);
        if (i >= 0 && i + 1 < steps.Count)
            return await SetActive(steps[i + 1]);
        if (ActiveStep?.OnExit != null)
            return await ActiveStep.OnExit(ActiveStep, null, true);
        return false;
    }

    public Task<bool> GoBack()
    {
        int i = steps.IndexOf(ActiveStep);
        return i > 0 ? SetActive(steps[i - 1]) : Task.FromResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "wizard");

        // Header: the names of the steps, the active one highlighted.
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "wizard_header");
        builder.AddAttribute(4, "style", $"display:flex; gap:16px; margin-bottom:{SeparatorSize}px;");
        int n = 0;
        foreach (var step in steps)
        {
            bool active = step == ActiveStep;
            builder.OpenElement(5, "div");
            builder.SetKey(step);
            builder.AddAttribute(6, "class", active ? "wizard_step_header active" : "wizard_step_header");
            builder.AddAttribute(7, "style", "display:flex; align-items:center; gap:4px;" + (active ? " font-weight:bold;" : " opacity:0.6;"));
            if (!string.IsNullOrEmpty(step.Icon))
                builder.AddMarkupContent(8, $"<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" width=\"24\" height=\"24\" fill=\"currentColor\">{step.Icon}</svg>");
            builder.AddContent(9, $"{++n}. {step.Name}");
            builder.CloseElement();
        }
        builder.CloseElement();

        // The steps themselves; each renders its content only while it is the active one.
        builder.OpenComponent<CascadingValue<Wizard>>(10);
        builder.AddComponentParameter(11, "Value", this);
        builder.AddComponentParameter(12, "IsFixed", true);
        builder.AddComponentParameter(13, "ChildContent", ChildContent);
        builder.CloseComponent();

        if (ActiveStep != null)
        {
            int i = steps.IndexOf(ActiveStep);
            bool hasBack = ActiveStep.HasGoBack ?? i > 0;
            bool hasForward = ActiveStep.HasGoForward ?? (i + 1 < steps.Count || ActiveStep.OnExit != null);
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "wizard_buttons");
            builder.AddAttribute(16, "style", $"display:flex; justify-content:space-between; margin-top:{SeparatorSize}px;");
            builder.OpenElement(17, "div");
            if (hasBack)
            {
                builder.OpenComponent<MudButton>(18);
                builder.AddComponentParameter(19, "Variant", Variant.Outlined);
                builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, GoBack));
                builder.AddComponentParameter(21, "ChildContent", (RenderFragment)(b => b.AddContent(0, ActiveStep.BackText ?? "< Back")));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.OpenElement(22, "div");
            if (hasForward)
            {
                builder.OpenComponent<MudButton>(23);
                builder.AddComponentParameter(24, "Variant", Variant.Filled);
                builder.AddComponentParameter(25, "Color", Color.Primary);
                builder.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, GoForward));
                builder.AddComponentParameter(27, "ChildContent", (RenderFragment)(b => b.AddContent(0, ActiveStep.NextText ?? "Next >")));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
