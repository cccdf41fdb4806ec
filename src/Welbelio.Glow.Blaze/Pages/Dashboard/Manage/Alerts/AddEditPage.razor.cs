/*
 * Renders and drives a Blazor form that creates or edits an alert inside a quantum space. The form
 * is built by hand in BuildRenderTree rather than in Razor markup. Field edits write straight into
 * the AddEditViewModel through setter lambdas, and a valid form submit calls the view model's save
 * routine before navigating to the alert index. Three test panels let the user evaluate the
 * activation rule, the deactivation rule and the action expressions against JSON test data held in
 * ValidationContextJson. Each test run parses that JSON, wires it, hands it to a static evaluator
 * and stores the outcome in page fields that the next render displays.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.ExpressionParser;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Alerts;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components;
using Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation;
using Welbelio.Glow.Blaze.Components;
using static Welbelio.Glow.Base.GUI.PageBase;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Alerts/Add")]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Alerts/{AlertId:long}/Edit")]
public class AddEditPage : PageBase<AddEditViewModel>
{
    /// <summary>
    /// These two overloads build paths that match the two Route attributes, for adding and for
    /// editing. For example, QuantumSpace 7 and AlertId 3 give the segments QuantumSpace, 7,
    /// Dashboard, Manage, Alerts, 3, Edit, so a change to a route template must be mirrored here.
    /// </summary>
    public static String BuildURI(long QuantumSpace) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Alerts", "Add");
    public static String BuildURI(long QuantumSpace, long AlertId) => BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage", "Alerts", AlertId, "Edit");

    const string HelpIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>";
    const string EvaluateIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M8 5v14l11-7z\"/>";
    const string EditDataIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M4,7v2c0,0.55-0.45,1-1,1H2v4h1c0.55,0,1,0.45,1,1v2c0,1.65,1.35,3,3,3h3v-2H7c-0.55,0-1-0.45-1-1v-2 c0-1.3-0.84-2.42-2-2.83v-0.34C5.16,11.42,6,10.3,6,9V7c0-0.55,0.45-1,1-1h3V4H7C5.35,4,4,5.35,4,7z\"/><path d=\"M21,10c-0.55,0-1-0.45-1-1V7c0-1.65-1.35-3-3-3h-3v2h3c0.55,0,1,0.45,1,1v2c0,1.3,0.84,2.42,2,2.83v0.34 c-1.16,0.41-2,1.52-2,2.83v2c0,0.55-0.45,1-1,1h-3v2h3c1.65,0,3-1.35,3-3v-2c0-0.55,0.45-1,1-1h1v-4H21z\"/></g></g>";
    /// <summary>
    /// Style passed to every expression text field that RenderExpressionField draws.
    /// </summary>
    const string ExpressionFieldStyle = "--mud-typography-default-size:13px; font-family: Consolas;";
    /// <summary>
    /// Markup shown beside a test result: ValidImage when evaluation ran without throwing,
    /// InvalidImage when parsing the test data or evaluating the expression failed.
    /// </summary>
    const string ValidImage = "<img src=\"/img/GreenTick.png\" width=\"24\" height=\"24\">";
    const string InvalidImage = "<img src=\"/img/Close.png\" width=\"24\" height=\"24\">";

    [Inject]
    private ILogger<AddEditPage> logger { get; set; }
    [Inject]
    private IDialogService DialogService { get; set; }

    [Parameter]
    public long QuantumSpace { get; set; }

    [Parameter]
    public long? AlertId { get; set; }

    /// <summary>
    /// True only on the Edit route, because only that route binds AlertId; it selects the title and
    /// the breadcrumb text.
    /// </summary>
    public bool isEditing => AlertId is not null;

    /// <summary>
    /// Outcome of the last activation test. The Result stays null until the first run, and
    /// RenderSingleResult draws nothing while it is null or blank.
    /// </summary>
    bool ActivationValidation_IsValid { get; set; } = false;
    string ActivationValidation_Result { get; set; } = null;

    bool DeactivationValidation_IsValid { get; set; } = false;
    string DeactivationValidation_Result { get; set; } = null;

    /// <summary>
    /// Outcome of the last actions test. On success the list holds the collected result actions; on
    /// failure it holds a single error message.
    /// </summary>
    bool ActionValidation_IsValid { get; set; } = false;
    List<String> ActionValidation_Results { get; } = new List<string>();

    /// <summary>
    /// Built once for the type by ValidationContextBuilder and serialized to JSON. Every page
    /// instance starts with this text as its test data, and editData replaces it only for that
    /// instance.
    /// </summary>
    static string DefaultValidationContextJson = Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.ValidationContextBuilder.Build().ToJSON(false, true, true, false);
    public string ValidationContextJson { get; set; } = DefaultValidationContextJson;

    /// <summary>
    /// AlertId is passed through as-is, so it is null on the Add route.
    /// </summary>
    protected override AddEditViewModel ConstructViewModel() => new AddEditViewModel(this, ConnectionManager, AlertId);

    protected override async Task OnInitializedAsync()
    {
        // Initialization is bracketed by StartOperation and EndOperation; EndOperation sits in
        // finally, so it runs whether loading succeeds or fails.
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            // The quantum space from the route is set up first, and the breadcrumb and view model
            // load follow it.
            await EnsureQuantumSpace(QuantumSpace);

            PushBreadcrumb(isEditing ? "Edit" : "Add");

            // A null view model is skipped, but the page is still marked initialized.
            if (ViewModel is not null) await ViewModel.LoadAsync();

            // Reached only when every step above succeeded. On any exception the error is shown
            // and the user is sent back instead, so MarkInitialized is never called.
            MarkInitialized();
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Tests the activation rule in two stages, so that bad test-data JSON and a bad expression
    /// produce different messages.
    /// </summary>
    async Task runValidation_Activation()
    {
        try
        {
            // Parsing, wiring and assigning happen together. If any of them throws, the previous
            // result is replaced by the JSON error and evaluation is not attempted.
            var vc = ValidationContextJson.FromJSONUnsafe<ValidationContext>();
            Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.ValidationContextBuilder.Wire(vc);
            // The parsed context is stored on the static evaluator before Evaluate is called
            // below.
            ActivationRuleEvaluator.validationContext = vc;
        }
        catch (Exception ex) 
        {
            ActivationValidation_IsValid = false;
            ActivationValidation_Result = "Invalid evaluation data json : " + ex.Message;
            return;
        }

        try
        {
            var evaluator = ActivationRuleEvaluator.evaluator;
            // The test alert always carries QuantumSpaceId 1, whatever QuantumSpace the page route
            // holds, and reaches the evaluator as the context Tag.
            var alert = new Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.Alert() { QuantumSpaceId = 1 };
            var ctx = new EvaluationContext() { Tag = alert };

            object res = evaluator.Evaluate(ctx, ViewModel.ActivationRule, true);
            // A null result makes ToString throw, and the catch below then reports it as an
            // invalid expression.
            string res_str = res.ToString();

            // The result counts as true unless its text is exactly "0", "false" or empty. For
            // example, 0 gives "0" and therefore false, while 5 gives "5" and therefore true.
            bool res_b = res_str != "0" && res_str != "false" && res_str != "";

            // Valid means only that the expression evaluated without throwing, whether it came out
            // true or false.
            ActivationValidation_IsValid = true;
            ActivationValidation_Result = "Evaluation Result : " + res_b.ToString();
        }
        catch (Exception ex)
        {
            ActivationValidation_IsValid = false;
            ActivationValidation_Result = "Invalid expression : " + ex.Message;
        }
    }

    /// <summary>
    /// Same two-stage flow as the activation test, applied to DeactivationRule, with the outcome
    /// written to the deactivation fields.
    /// </summary>
    async Task runValidation_Deactivation()
    {
        try
        {
            var vc = ValidationContextJson.FromJSONUnsafe<ValidationContext>();
            Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.ValidationContextBuilder.Wire(vc);
            ActivationRuleEvaluator.validationContext = vc;
        }
        catch (Exception ex) 
        {
            DeactivationValidation_IsValid = false;
            DeactivationValidation_Result = "Invalid evaluation data json : " + ex.Message;
            return;
        }

        try
        {
            var evaluator = ActivationRuleEvaluator.evaluator;
            var alert = new Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.Alert() { QuantumSpaceId = 1 };
            var ctx = new EvaluationContext() { Tag = alert };

            object res = evaluator.Evaluate(ctx, ViewModel.DeactivationRule, true);
            string res_str = res.ToString();

            bool res_b = res_str != "0" && res_str != "false" && res_str != "";

            DeactivationValidation_IsValid = true;
            DeactivationValidation_Result = "Evaluation Result : " + res_b.ToString();
        }
        catch (Exception ex)
        {
            DeactivationValidation_IsValid = false;
            DeactivationValidation_Result = "Invalid expression : " + ex.Message;
        }
    }

    /// <summary>
    /// Tests every action expression against the same test alert and collects what they produce
    /// through ActionRuleEvaluator.ResultActions.
    /// </summary>
    async Task runValidation_Actions()
    {
        // Clearing first means each failure path below leaves exactly one message in the list,
        // which RenderActionResults shows through FirstOrDefault.
        ActionValidation_Results.Clear();

        try
        {
            var vc = ValidationContextJson.FromJSONUnsafe<ValidationContext>();
            Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.ValidationContextBuilder.Wire(vc);
            ActionRuleEvaluator.validationContext = vc;
        }
        catch (Exception ex) 
        {
            ActionValidation_IsValid = false;
            ActionValidation_Results.Add("Invalid evaluation data json : " + ex.Message);
            return;
        }

        try
        {
            var evaluator = ActionRuleEvaluator.evaluator;
            var alert = new Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation.Alert() { QuantumSpaceId = 1 };

            // Cleared so that what is copied into the page's list below comes from this run's
            // evaluations only.
            ActionRuleEvaluator.ResultActions.Clear();
            
            // Each action gets a fresh EvaluationContext but shares the same alert as Tag. The
            // first action that throws ends the loop, so later actions are not evaluated and no
            // results are copied.
            foreach (var action in ViewModel.Actions)
            {
                var ctx = new EvaluationContext() { Tag = alert };
                evaluator.Evaluate(ctx, action.Value, true);
            }

            // On success the list receives the ResultActions entries. With no actions it stays
            // empty, and no results section is drawn.
            ActionValidation_IsValid = true;
            ActionValidation_Results.AddFromSource(ActionRuleEvaluator.ResultActions);
        }
        catch (Exception ex)
        {
            ActionValidation_IsValid = false;
            ActionValidation_Results.Add("Invalid expression : " + ex.Message);
        }
    }

    /// <summary>
    /// Appends an empty action. The EventCallback that runs this handler re-renders the page, which
    /// draws one more expression field.
    /// </summary>
    async Task AddAction()
    {
        ViewModel.Actions.Add(new AddEditViewModel.ActionVM());
    }

    async Task Save()
    {
        // A null view model counts as a failed save, so the page stays put. On success, the
        // breadcrumb pushed during initialization is popped before navigating to the alert index.
        if (await (ViewModel?.btn_Save_Click() ?? Task.FromResult(false)))
        {
            PopBreadcrumb();
            // With forceLoad and replace both false, NavigateTo stays client-side and adds a
            // history entry.
            NavigationManager.NavigateTo(Index.BuildURI(QuantumSpace), false, false);
        }
    }

    /// <summary>
    /// Opens the external help guide; it is wired to the help icon in every section header.
    /// </summary>
    async Task btn_Help_Click()
    {
        await PlatformServices.LaunchUrl("https://docs.vendor.example/articles/Guides_Alerts.html");
    }

    /// <summary>
    /// Opens the JSON editor on the current test data, and a null return leaves
    /// ValidationContextJson unchanged. The new text is parsed only at the next test run, where bad
    /// JSON shows up as an evaluation data error.
    /// </summary>
    async Task editData()
    {
        var new_json = await JsonEditorDialog.ShowEditor(DialogService, "Evaluation Test Data", this.ValidationContextJson);
        if (new_json != null)
        {
            this.ValidationContextJson = new_json;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Title", isEditing ? "Edit Alert" : "Add new Alert");
        builder.CloseComponent();

        builder.AddMarkupContent(2, "<div class=\"page_toolbar_w_padding\"></div>");

        builder.OpenElement(3, "div");
        // EditForm validates ViewModel and calls Save only through OnValidSubmit, so Save runs
        // only when the validator inside RenderForm reports no errors.
        builder.OpenComponent<EditForm>(4);
        builder.AddComponentParameter(5, "Model", ViewModel);
        builder.AddComponentParameter(6, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
        // The EditContext passed to the child content is not used; the form body comes entirely
        // from RenderForm.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => RenderForm));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(8, "<br><br>");
    }

    void RenderForm(RenderTreeBuilder builder)
    {
        // Sits inside the EditForm so that it attaches to the form's EditContext and checks the
        // view model's data annotations.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenComponent<MudCard>(1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardContent>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)RenderCardContent);
            card.CloseComponent();

            card.OpenComponent<MudCardActions>(2);
            card.AddAttribute(3, "ChildContent", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(0);
                // A submit button, so a click goes through EditForm validation and OnValidSubmit
                // rather than calling Save directly.
                actions.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
                actions.AddComponentParameter(2, "Variant", Variant.Filled);
                actions.AddComponentParameter(3, "Color", Color.Primary);
                actions.AddComponentParameter(4, "Class", "ml-2");
                actions.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Save")));
                actions.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    void RenderCardContent(RenderTreeBuilder builder)
    {
        // Each field shows the current view model value and writes edits back through its setter
        // lambda.
        RenderTextField(builder, 0, "Name", ViewModel.Name, value => ViewModel.Name = value);
        RenderTextField(builder, 1, "Description", ViewModel.Description, value => ViewModel.Description = value);

        builder.OpenComponent<MudCheckBox<bool>>(2);
        builder.AddComponentParameter(3, "Label", "Enabled");
        builder.AddComponentParameter(4, "Value", ViewModel.IsEnabled);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.IsEnabled = value));
        builder.CloseComponent();

        builder.AddMarkupContent(6, "<br><br>");

        // activation
        RenderSectionHeader(builder, 7, "Activation :");
        RenderExpressionField(builder, 8, "Activation Rule", "The rules/expression to run for activating the Alert ( when is evaluates to 'True' )", "qspace(this)->...", 3, ViewModel.ActivationRule, value => ViewModel.ActivationRule = value);
        RenderSecondsField(builder, 9, "Activation Warmup Time", "Time (in seconds) that the rule must evaluate to 'True' before activating the Alert", ViewModel.WarmupTime, value => ViewModel.WarmupTime = value);
        builder.AddMarkupContent(10, "<br>");
        // The panel receives a result fragment built from the current validation fields, so the
        // re-render after an evaluate click shows the new outcome.
        RenderTestPanel(builder, 11, " ⛏ Test activation expression", runValidation_Activation, RenderSingleResult(ActivationValidation_IsValid, ActivationValidation_Result));

        builder.AddMarkupContent(12, "<br><br><br>");

        // deactivation
        RenderSectionHeader(builder, 13, "Deactivation :");
        RenderExpressionField(builder, 14, "Deactivation Rule (optional)", "Optional rule to evaluate for deactivating Alert. Leave empty to deactivate when 'Activation Rule' becomes 'False'", "qspace(this)->...", 3, ViewModel.DeactivationRule, value => ViewModel.DeactivationRule = value);
        RenderSecondsField(builder, 15, "Cool-down Time", "Time (in seconds) that the Alert will be suspended after deactivation. After this time passes Alert will be automatically re-enabled.", ViewModel.CoolDownTime, value => ViewModel.CoolDownTime = value);
        builder.AddMarkupContent(16, "<br>");
        RenderTestPanel(builder, 17, " ⛏ Test deactivation expression", runValidation_Deactivation, RenderSingleResult(DeactivationValidation_IsValid, DeactivationValidation_Result));

        builder.AddMarkupContent(18, "<br><br><br>");

        // actions
        RenderSectionHeader(builder, 19, "Actions :");

        builder.OpenComponent<MudButton>(20);
        builder.AddComponentParameter(21, "Variant", Variant.Filled);
        builder.AddComponentParameter(22, "Color", Color.Primary);
        builder.AddComponentParameter(23, "Class", "ml-2");
        builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAction));
        builder.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Add Action")));
        builder.CloseComponent();

        // Each action is drawn as a region with the same sequence number. Without keys, the
        // renderer matches these regions by position, and each setter closes over its own action
        // object.
        foreach (var action in ViewModel.Actions)
        {
            RenderExpressionField(builder, 26, "Action", null, "incidents.create(title,description)", 4, action.Value, value => action.Value = value);
        }

        builder.AddMarkupContent(27, "<br>");
        // Uses RenderActionResults, which reads the action result fields itself at render time.
        RenderTestPanel(builder, 28, " ⛏ Test actions expression", runValidation_Actions, RenderActionResults);

        builder.AddMarkupContent(29, "<br><br>");
    }

    void RenderTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setter)
    {
        // The region gives each helper its own sequence-number space, so a helper can start
        // numbering at 0 and be called several times from one parent.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "Variant", Variant.Filled);
        // Immediate makes the field report every keystroke instead of waiting for the field to
        // lose focus.
        builder.AddComponentParameter(3, "Immediate", true);
        builder.AddComponentParameter(4, "Text", value);
        builder.AddComponentParameter(5, "TextChanged", EventCallback.Factory.Create<string>(this, setter));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    void RenderExpressionField(RenderTreeBuilder builder, int sequence, string label, string helperText, string placeholder, int lines, string value, Action<string> setter)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        // When helperText is null the parameter is left out entirely, as it is for the action
        // fields.
        if (helperText != null)
            builder.AddComponentParameter(2, "HelperText", helperText);
        builder.AddComponentParameter(3, "Variant", Variant.Filled);
        builder.AddComponentParameter(4, "Style", ExpressionFieldStyle);
        builder.AddComponentParameter(5, "Placeholder", placeholder);
        builder.AddComponentParameter(6, "Immediate", true);
        builder.AddComponentParameter(7, "Lines", lines);
        builder.AddComponentParameter(8, "Text", value);
        builder.AddComponentParameter(9, "TextChanged", EventCallback.Factory.Create<string>(this, setter));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    void RenderSecondsField(RenderTreeBuilder builder, int sequence, string label, string helperText, int value, Action<int> setter)
    {
        builder.OpenRegion(sequence);
        // Binds a whole number of seconds; it is used for both the warmup time and the cool-down
        // time.
        builder.OpenComponent<MudNumericField<int>>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "HelperText", helperText);
        builder.AddComponentParameter(3, "Variant", Variant.Filled);
        builder.AddComponentParameter(4, "Immediate", true);
        builder.AddComponentParameter(5, "Value", value);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int>(this, setter));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    void RenderSectionHeader(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "Class", "mx-2 my-4");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "span");
            content.AddAttribute(1, "style", "font-size:16px; opacity:0.75; margin:auto 0px;");
            content.AddContent(2, title);
            content.CloseElement();

            content.OpenComponent<MudIconButton>(3);
            content.AddComponentParameter(4, "Icon", HelpIcon);
            content.AddComponentParameter(5, "Size", Size.Small);
            // Every section header's help button goes to the same handler.
            content.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Help_Click));
            content.AddComponentParameter(7, "Title", "Help");
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    void RenderTestPanel(RenderTreeBuilder builder, int sequence, string title, Func<Task> evaluate, RenderFragment results)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudExpansionPanel>(0);
        builder.AddComponentParameter(1, "Text", title);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<MudStack>(0);
            panel.AddComponentParameter(1, "AlignItems", (AlignItems?)AlignItems.Start);
            panel.AddComponentParameter(2, "Spacing", 3);
            panel.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
            {
                stack.OpenComponent<MudButton>(0);
                // The evaluate callback is the run method passed in by the caller. The edit-data
                // button always calls editData, so all three panels edit the same shared test-data
                // JSON.
                stack.AddComponentParameter(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, evaluate));
                stack.AddComponentParameter(2, "Variant", Variant.Filled);
                stack.AddComponentParameter(3, "StartIcon", EvaluateIcon);
                stack.AddComponentParameter(4, "IconColor", Color.Success);
                stack.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Evaluate expression")));
                stack.CloseComponent();

                stack.OpenComponent<MudButton>(6);
                stack.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, editData));
                stack.AddComponentParameter(8, "Variant", Variant.Text);
                stack.AddComponentParameter(9, "StartIcon", EditDataIcon);
                stack.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Edit evaluation test data")));
                stack.CloseComponent();

                // The caller's results fragment is placed after the two buttons.
                stack.AddContent(11, results);
            }));
            panel.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a fragment that captures isValid and result as they were when RenderCardContent ran.
    /// With a null or blank result nothing is drawn, which is the state before the first test.
    /// </summary>
    RenderFragment RenderSingleResult(bool isValid, string result) => builder =>
    {
        if (string.IsNullOrWhiteSpace(result))
            return;

        builder.AddMarkupContent(0, "<span style=\"font-size:16px;\">Results :</span>");
        builder.OpenComponent<MudStack>(1);
        builder.AddComponentParameter(2, "Row", true);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(row =>
        {
            // The two images use different sequence numbers, so the renderer treats a switch
            // between valid and invalid as replacing one frame with another.
            if (isValid)
                row.AddMarkupContent(0, ValidImage);
            else
                row.AddMarkupContent(1, InvalidImage);

            row.OpenElement(2, "span");
            row.AddAttribute(3, "style", "font-size:14px; margin:auto;");
            row.AddContent(4, result);
            row.CloseElement();
        }));
        builder.CloseComponent();
    };

    void RenderActionResults(RenderTreeBuilder builder)
    {
        // The header row appears whenever the list has entries. On failure it shows the invalid
        // image and the single error message.
        if (ActionValidation_Results.Count > 0)
        {
            builder.AddMarkupContent(0, "<span style=\"font-size:16px;\">Results :</span>");
            builder.OpenComponent<MudStack>(1);
            builder.AddComponentParameter(2, "Row", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(row =>
            {
                // On success this row shows only the valid image and a caption; the items
                // themselves are listed after the row.
                if (ActionValidation_IsValid)
                {
                    row.AddMarkupContent(0, ValidImage);
                    row.AddMarkupContent(1, "<span style=\"font-size:14px; margin:auto;\">Evaluation Results :</span>");
                    return;
                }

                row.AddMarkupContent(2, InvalidImage);
                row.OpenElement(3, "span");
                row.AddAttribute(4, "style", "font-size:14px; margin:auto;");
                row.AddContent(5, ActionValidation_Results.FirstOrDefault());
                row.CloseElement();
            }));
            builder.CloseComponent();
        }

        // Lists every collected result action as its own span, reusing the same sequence numbers
        // on each pass, which a loop permits. For example, two results give two spans, "- first"
        // and "- second".
        if (ActionValidation_IsValid && ActionValidation_Results.Count > 0)
        {
            foreach (var result in ActionValidation_Results)
            {
                builder.OpenElement(4, "span");
                builder.AddAttribute(5, "style", "font-size:14px; margin-left: 50px;");
                builder.AddContent(6, "- ");
                builder.AddContent(7, result);
                builder.CloseElement();
            }
        }
    }
}
