/*
 * Shows a four-step wizard (Configure, Confirm, Purge, Finished) for deleting logs in one quantum
 * space, with the whole tree built by hand in BuildRenderTree. Every input reads from and writes
 * straight back to view-model properties through EventCallbacks. Two nullable-bool properties fold
 * pairs of view-model radio flags into one three-state value. Leaving Configure forward asks the
 * view model's configure handler whether to proceed. Leaving Confirm forward asks the user, then
 * queues startPurge, which runs the view model's confirm handler and jumps to the last step; the
 * wizard reference it uses is captured during rendering.
 */
#pragma warning disable CS4014

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Blaze.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI.Components.Wizard;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Logs;



[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Logs/Purge")]
public class LogPurgePage : Glow.Base.GUI.PageBase<LogPurgeViewModel>
{
	/// <summary>
	/// Passes the route segments in order, with the space id after "QuantumSpace", so other pages
	/// can link here; for id 42 the segments are QuantumSpace, 42, Dashboard, Logs, Purge.
	/// </summary>
	public static string	BuildURI(long QuantumSpace) 
		=> Glow.Base.GUI.BlazorHelpers.BuildUri(
				new object[] { "QuantumSpace", QuantumSpace, 
				"Dashboard", "Logs", "Purge" }
				);	 

	[Inject]	ILogger<LogPurgePage>	logger 
		{ get; set; } = null!;

	/// <summary>
	/// Bound from the route; the :long constraint means a non-numeric segment does not match this
	/// page at all.
	/// </summary>
	[Parameter]
	public			long	QuantumSpace 
		{ get; set; }

	/// <summary>
	/// Assigned by the reference capture in BuildRenderTree, so it stays null until the first
	/// render; startPurge dereferences it.
	/// </summary>
	Wizard	wizard 
		{ get; set; } = null!;

	protected override LogPurgeViewModel ConstructViewModel()
		=> new(this, ConnectionManager);

	/// <summary>
	/// StartOperation runs before the try so that the finally closes the busy operation on both the
	/// success and the failure path.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		await StartOperation("LOGS", "");
		try
		{
			BusyStatusMsg = "Setting up Quantum Space...";
			// Must finish before the breadcrumb is pushed and MarkInitialized runs; if it throws,
			// neither happens, the error is shown and the page navigates back.
			await EnsureQuantumSpace(QuantumSpace); 

			PushBreadcrumb("Log Purge", "/img/Trash.png");

			MarkInitialized();
		}
		catch (Exception e)
		{
			await ShowOperationError(e);
			await GoBack();
		}
		finally 
		{
			await EndOperation();
		}
	}



	/// <summary>
	/// Maps two view-model flags to one radio value: OlderThan gives true, NewerThan gives false,
	/// neither gives null ("No Filtering"). If both flags were set, the getter returns true because
	/// OlderThan is tested first. The setter clears both flags before setting at most one, so
	/// assigning null leaves both false.
	/// </summary>
	bool? rbtn_ByDate 
	{
		get 
		{
			if (ViewModel.rbtn_ByDate_OlderThan) return true;
			if (ViewModel.rbtn_ByDate_NewerThan) return false;
			return null;
		}
		set 
		{
			ViewModel.rbtn_ByDate_OlderThan = false;
			ViewModel.rbtn_ByDate_NewerThan = false;

			if (value is true) ViewModel.rbtn_ByDate_OlderThan = true;			
			if (value is false) ViewModel.rbtn_ByDate_NewerThan = true;			
		}
	}

	/// <summary>
	/// Same three-state mapping as rbtn_ByDate: KeepLatest gives true, DeleteOlder gives false,
	/// neither gives null. The setter clears both flags first, so at most one stays set.
	/// </summary>
	bool? rbtn_ByVolume 
	{
		get 
		{
			if (ViewModel.rbtn_ByVolume_KeepLatest) return true;
			if (ViewModel.rbtn_ByVolume_DeleteOlder) return false;
			return null;
		}
		set 
		{
			ViewModel.rbtn_ByVolume_DeleteOlder = false;
			ViewModel.rbtn_ByVolume_KeepLatest = false;

			if (value is true) ViewModel.rbtn_ByVolume_KeepLatest = true;			
			if (value is false) ViewModel.rbtn_ByVolume_DeleteOlder = true;			
		}
	}






	/// <summary>
	/// Moving back from Configure is always allowed; moving forward waits on the view model's
	/// handler, and a null task counts as false, which keeps the wizard on this step.
	/// </summary>
	private async Task<bool> Wizard_Configure_OnExit(WizardStep prev, WizardStep cur, bool forward)
	{
		if (!forward) return true;

		var canMove = await (ViewModel.btn_SetupTab_Configure_Click() ?? Task.FromResult(false));
		if (!canMove) return false;

		return true;
	}

	/// <summary>
	/// Only a forward move opens the confirmation and starts the purge; any backward move falls
	/// through to the final return true.
	/// </summary>
	private async Task<bool> Wizard_Confirm_OnExit(WizardStep prev, WizardStep cur, bool forward)
	{   
		if (forward)
		{
			// The new token source becomes the page's busy cancellation source and is disposed
			// when the using block ends, after the purge has been queued.
			await StartOperation("PURGE LOGS");
			using (BusyCancellationTokenSource = new CancellationTokenSource())
			{
				try
				{
					// The estimate comes from the view model and carries a leading "~" in the
					// prompt.
					var message = $"Are you sure you want to purge ~{ViewModel.Estimation} logs?";

					// "No" is the cancel button and "Delete!" the OK button, with focus on OK; the
					// call returns true only when OK is chosen.
					var ok = await ShowOperationOkCancel(message, OperationIcons.Delete,
								"No", "Delete!",
								focusOk : true);
					// Returning false keeps the wizard on Confirm; the finally still ends the
					// operation.
					if (!ok) return false;	
				}
				catch (Exception e)
				{
					// An exception from the dialog is shown to the user and the wizard stays on
					// Confirm.
					await ShowOperationError("Could not purge logs" + 
						Environment.NewLine + e.Message);
					return false;
				}
				finally
				{
					await EndOperation();
				}

				// The purge is queued rather than awaited, so this handler returns true at once
				// and the wizard advances to the Purge step, with its spinner, while the deletion
				// runs.
				_ = InvokeAsync(startPurge);
				return true;
			}
		}

		return true;
	}




	/// <summary>
	/// Runs on the renderer's dispatcher via InvokeAsync, after Wizard_Confirm_OnExit has already
	/// returned true.
	/// </summary>
	private async Task startPurge()
	{		
		// Yields 150 ms so that the move to the Purge step can take effect before the view model's
		// confirm handler starts.
		await Task.Delay(150);
		// The handler's bool result is discarded; a null task is replaced by a completed false one
		// so the await never gets null.
		await (ViewModel.btn_SetupTab_Confirm_Click() 
			?? Task.FromResult(false));
		// Steps.Last() is the Finished step because RenderWizardSteps declares it last, so this
		// jump happens whatever the purge returned.
		await wizard.SetActive(wizard.Steps.Last(), true);
		// Re-renders so the Finished step shows the ItemsDeleted value that the view model now
		// holds.
		StateHasChanged();
	}



	/// <summary>
	/// SVG markup passed as each WizardStep's Icon parameter.
	/// </summary>
	const string ConfigureIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M3,10h11v2H3V10z M3,8h11V6H3V8z M3,16h7v-2H3V16z M18.01,12.87l0.71-0.71c0.39-0.39,1.02-0.39,1.41,0l0.71,0.71 c0.39,0.39,0.39,1.02,0,1.41l-0.71,0.71L18.01,12.87z M17.3,13.58l-5.3,5.3V21h2.12l5.3-5.3L17.3,13.58z\"/>";
	const string ConfirmIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";
	const string PurgeIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zm2.46-7.12l1.41-1.41L12 12.59l2.12-2.12 1.41 1.41L13.41 14l2.12 2.12-1.41 1.41L12 15.41l-2.12 2.12-1.41-1.41L10.59 14l-2.13-2.12zM15.5 4l-1-1h-5l-1 1H5v2h14V4z\"/>";
	const string FinishedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";

	/// <summary>
	/// The bordered box frames the date and volume filter rows; the centered box is shared by the
	/// Purge and Finished steps.
	/// </summary>
	const string BorderedBoxStyle = "border-width:1px; border-color:#888; border-radius:10px; padding:10px; margin:6px 0px;";
	const string CenteredBoxStyle = "text-align:center; width: 500px; margin-top: 40px;";

	/// <summary>
	/// The array order sets the dropdown order, Trace through Critical; each tuple supplies the
	/// enum value, the image path and the label for one item.
	/// </summary>
	static readonly (LogLevel Level, string Icon, string Text)[] logLevelItems =
	{
		(LogLevel.Trace, "/img/dark/trace2.png", "Trace"),
		(LogLevel.Debug, "/img/Debug.png", "Debug"),
		(LogLevel.Information, "/img/Information.png", "Information"),
		(LogLevel.Warning, "/img/Warning.png", "Warning"),
		(LogLevel.Error, "/img/Error.png", "Error"),
		(LogLevel.Critical, "/img/Siren_On_Red.png", "Critical"),
	};



	/// <summary>
	/// Sequence numbers are fixed literals, so Blazor's diffing can match the same frames on every
	/// render.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "style", "display:flex; flex-direction:column;");

		builder.OpenComponent<PageTitleEx>(2);
		builder.AddComponentParameter(3, "Icon", "/img/Trash.png");
		builder.AddComponentParameter(4, "Title", "Log Purge");
		builder.CloseComponent();

		builder.AddMarkupContent(5, "<div class=\"page_toolbar\" style=\"overflow-y:hidden;\"></div>");

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "style", "max-width: 800px;");
		builder.OpenComponent<Wizard>(8);
		builder.AddComponentParameter(9, "SeparatorSize", 10);
		builder.AddComponentParameter(10, "AutoScrollToTop", true);
		builder.AddAttribute(11, "ChildContent", (RenderFragment)RenderWizardSteps);
		// The capture runs on every render, so wizard always points at the live Wizard instance.
		builder.AddComponentReferenceCapture(12, value => wizard = (Wizard)value);
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();
	}

	/// <summary>
	/// The order of the four steps matters: startPurge jumps to the last one. Purge and Finished
	/// turn off both navigation buttons, cast to bool? to match the parameter type, so the user
	/// cannot leave them by hand.
	/// </summary>
	void RenderWizardSteps(RenderTreeBuilder builder)
	{
		builder.OpenComponent<WizardStep>(0);
		builder.AddComponentParameter(1, "Name", "Configure");
		builder.AddComponentParameter(2, "Icon", ConfigureIcon);
		builder.AddComponentParameter(3, "OnExit", new WizardStep.OnExitDelegete(Wizard_Configure_OnExit));
		builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderConfigureStep);
		builder.CloseComponent();

		builder.OpenComponent<WizardStep>(5);
		builder.AddComponentParameter(6, "Name", "Confirm");
		builder.AddComponentParameter(7, "Icon", ConfirmIcon);
		builder.AddComponentParameter(8, "OnExit", new WizardStep.OnExitDelegete(Wizard_Confirm_OnExit));
		builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderConfirmStep);
		builder.CloseComponent();

		builder.OpenComponent<WizardStep>(10);
		builder.AddComponentParameter(11, "Name", "Purge");
		builder.AddComponentParameter(12, "Icon", PurgeIcon);
		builder.AddComponentParameter(13, "HasGoBack", (bool?)false);
		builder.AddComponentParameter(14, "HasGoForward", (bool?)false);
		builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderPurgeStep);
		builder.CloseComponent();

		builder.OpenComponent<WizardStep>(16);
		builder.AddComponentParameter(17, "Name", "Finished");
		builder.AddComponentParameter(18, "Icon", FinishedIcon);
		builder.AddComponentParameter(19, "HasGoBack", (bool?)false);
		builder.AddComponentParameter(20, "HasGoForward", (bool?)false);
		builder.AddAttribute(21, "ChildContent", (RenderFragment)RenderFinishedStep);
		builder.CloseComponent();
	}

	/// <summary>
	/// Each row goes through AddKeyRow with its own outer sequence number, so the numbering inside
	/// each lambda starts again at 0.
	/// </summary>
	void RenderConfigureStep(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h2>Configure Purge filtering rules</h2><br>");
		builder.OpenElement(1, "table");

		AddKeyRow(builder, 2, "Logging Level : ", "display:flex; width:200px; padding: 4px 0px; margin:6px 0px;", row =>
		{
			AddLogLevelSelect(row, 0, "Minimum", ViewModel.Filter_MinLogLevel, v => ViewModel.Filter_MinLogLevel = v);
			row.AddMarkupContent(1, "<div style=\"width:20px;\"></div>");
			AddLogLevelSelect(row, 2, "Maximum", ViewModel.Filter_MaxLogLevel, v => ViewModel.Filter_MaxLogLevel = v);
		});

		// The radio group's true option carries the Older Than picker and its false option the
		// Newer Than picker, matching the getter of rbtn_ByDate.
		AddKeyRow(builder, 3, "By Date : ", BorderedBoxStyle, row =>
			AddFilterRadioGroup(row, 0, rbtn_ByDate, v => rbtn_ByDate = v,
				DatePicker("Older Than", ViewModel.date_OlderThan, d => ViewModel.date_OlderThan = d),
				DatePicker("Newer Than", ViewModel.date_NewerThan, d => ViewModel.date_NewerThan = d)));

		// True selects Keep Latest and false selects Delete Older, matching rbtn_ByVolume.
		AddKeyRow(builder, 4, "By Volume : ", BorderedBoxStyle, row =>
			AddFilterRadioGroup(row, 0, rbtn_ByVolume, v => rbtn_ByVolume = v,
				LogCountField("Keep Latest :", ViewModel.txt_ByVolume_KeepLatest, n => ViewModel.txt_ByVolume_KeepLatest = n),
				LogCountField("Delete Older", ViewModel.txt_ByVolume_DeleteOlder, n => ViewModel.txt_ByVolume_DeleteOlder = n)));

		// The text filters sit in a collapsible panel with an empty key cell; each text box writes
		// to its own view-model property as the user types.
		AddKeyRow(builder, 5, "", "margin:6px 0px;", row =>
		{
			row.OpenComponent<MudExpansionPanel>(0);
			row.AddComponentParameter(1, "Text", "Advanced");
			row.AddAttribute(2, "ChildContent", (RenderFragment)(panel =>
			{
				panel.OpenElement(0, "table");
				AddTextRow(panel, 1, "Ray Tag : ", ViewModel.txt_RayTag, t => ViewModel.txt_RayTag = t);
				AddTextRow(panel, 2, "Service Name : ", ViewModel.txt_ServiceName, t => ViewModel.txt_ServiceName = t);
				AddTextRow(panel, 3, "Module Name : ", ViewModel.txt_ModuleName, t => ViewModel.txt_ModuleName = t);
				AddTextRow(panel, 4, "Action Name : ", ViewModel.txt_ActionName, t => ViewModel.txt_ActionName = t);
				AddTextRow(panel, 5, "Category : ", ViewModel.txt_Category, t => ViewModel.txt_Category = t);
				AddTextRow(panel, 6, "Log Message : ", ViewModel.txt_LogMessage, t => ViewModel.txt_LogMessage = t);
				panel.CloseElement();
			}));
			row.CloseComponent();
		});

		builder.CloseElement();
	}

	/// <summary>
	/// Shows the view model's ConfirmMessage and EstimationText, each passed through LineBreak with
	/// "&lt;br/&gt;" as the separator so multi-line text is shown line by line.
	/// </summary>
	void RenderConfirmStep(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h2>Confirm purge rules</h2><br>");
		builder.OpenElement(1, "table");

		builder.OpenElement(2, "tr");
		builder.AddMarkupContent(3, "<td class=\"key\" style=\"vertical-align: top;\">Delete logs : </td>");
		builder.OpenElement(4, "td");
		builder.AddContent(5, Glow.Base.GUI.BlazorHelpers.LineBreak(ViewModel.ConfirmMessage, StringSplitOptions.None, true, "<br/>"));
		builder.CloseElement();
		builder.CloseElement();

		builder.AddMarkupContent(6, "<br>");

		builder.OpenElement(7, "tr");
		builder.AddMarkupContent(8, "<td class=\"key\">Estimation : </td>");
		builder.OpenElement(9, "td");
		builder.AddContent(10, Glow.Base.GUI.BlazorHelpers.LineBreak(ViewModel.EstimationText, StringSplitOptions.None, true, "<br/>"));
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
	}

	/// <summary>
	/// Has no navigation buttons, so the indeterminate spinner stays until startPurge moves the
	/// wizard to the last step.
	/// </summary>
	void RenderPurgeStep(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "style", CenteredBoxStyle);

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "style", "display:block;");
		builder.OpenComponent<MudProgressCircular>(4);
		builder.AddComponentParameter(5, "Indeterminate", true);
		builder.AddComponentParameter(6, "Size", Size.Large);
		builder.CloseComponent();
		builder.CloseElement();

		builder.AddMarkupContent(7, "<span>Deleting logs...</span>");
		builder.CloseElement();
	}

	/// <summary>
	/// ItemsDeleted is read at render time, which is why startPurge calls StateHasChanged after
	/// switching steps.
	/// </summary>
	void RenderFinishedStep(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "style", CenteredBoxStyle);
		builder.OpenElement(2, "p");

		builder.OpenElement(3, "span");
		builder.AddAttribute(4, "style", "font-size:18px;");
		builder.AddContent(5, ViewModel.ItemsDeleted);
		builder.CloseElement();

		builder.AddMarkupContent(6, "<span style=\"font-size:15px;\"> logs have been successfully deleted.</span>");

		builder.CloseElement();
		builder.CloseElement();
	}



	/// <summary>
	/// Each region gives its content a private sequence space, so helpers can number from 0 without
	/// clashing with the caller. The inner region wraps the caller's fragment in the same way.
	/// </summary>
	static void AddKeyRow(RenderTreeBuilder builder, int sequence, string key, string boxStyle, RenderFragment content)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "tr");
		builder.AddMarkupContent(1, $"<td class=\"key\">{key}</td>");
		builder.OpenElement(2, "td");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "style", boxStyle);
		builder.OpenRegion(5);
		content(builder);
		builder.CloseRegion();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// The EventCallback is created with this page as receiver, so the page re-renders after
	/// setValue stores the new level.
	/// </summary>
	void AddLogLevelSelect(RenderTreeBuilder builder, int sequence, string label, LogLevel value, Action<LogLevel> setValue)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudSelect<LogLevel>>(0);
		builder.AddComponentParameter(1, "Variant", Variant.Filled);
		builder.AddComponentParameter(2, "Label", label);
		builder.AddComponentParameter(3, "Style", "flex: 0 0 auto; min-width: 150px; margin: 0px;");
		builder.AddComponentParameter(4, "Value", value);
		builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<LogLevel>(this, setValue));
		builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderLogLevelItems);
		builder.CloseComponent();
		builder.CloseRegion();
	}

	/// <summary>
	/// Each lambda captures its own item, because a foreach variable is fresh on each pass; Icon
	/// and Text are inserted into raw markup.
	/// </summary>
	static void RenderLogLevelItems(RenderTreeBuilder builder)
	{
		foreach (var item in logLevelItems)
		{
			builder.OpenComponent<MudSelectItem<LogLevel>>(0);
			builder.AddComponentParameter(1, "Value", item.Level);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
				content.AddMarkupContent(0,
					$"<div class=\"log_level_filter\"><img src=\"{item.Icon}\" width=\"24\" height=\"24\"><span class=\"log_level_filter_text\">{item.Text}</span></div>")));
			builder.CloseComponent();
		}
	}

	/// <summary>
	/// Renders three radios in a vertical stack: null labelled "No Filtering", true with the
	/// whenTrue content and false with the whenFalse content. This matches the three states of the
	/// page's paired properties.
	/// </summary>
	void AddFilterRadioGroup(RenderTreeBuilder builder, int sequence, bool? value, Action<bool?> setValue, RenderFragment whenTrue, RenderFragment whenFalse)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudRadioGroup<bool?>>(0);
		builder.AddComponentParameter(1, "Value", value);
		builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool?>(this, setValue));
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(group =>
		{
			group.OpenComponent<MudStack>(0);
			group.AddAttribute(1, "ChildContent", (RenderFragment)(stack =>
			{
				AddRadio(stack, 0, null, text => text.AddContent(0, "No Filtering"));
				AddRadio(stack, 1, true, whenTrue);
				AddRadio(stack, 2, false, whenFalse);
			}));
			group.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}

	/// <summary>
	/// Region-wrapped so that several radios can reuse the inner sequence numbers 0 to 3.
	/// </summary>
	static void AddRadio(RenderTreeBuilder builder, int sequence, bool? value, RenderFragment content)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudRadio<bool?>>(0);
		builder.AddComponentParameter(1, "Class", "vertical_radio_group");
		builder.AddComponentParameter(2, "Value", value);
		builder.AddAttribute(3, "ChildContent", content);
		builder.CloseComponent();
		builder.CloseRegion();
	}

	/// <summary>
	/// Returns a fragment that closes over the date and setter captured when the Configure step was
	/// rendered; a change goes through the setter and triggers a re-render, which builds a new
	/// fragment.
	/// </summary>
	RenderFragment DatePicker(string label, DateTime? date, Action<DateTime?> setDate) => builder =>
	{
		builder.OpenComponent<MudDatePicker>(0);
		builder.AddComponentParameter(1, "Label", label);
		builder.AddComponentParameter(2, "Placeholder", "Select date");
		builder.AddComponentParameter(3, "Editable", true);
		builder.AddComponentParameter(4, "Date", date);
		builder.AddComponentParameter(5, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, setDate));
		builder.CloseComponent();
	};

	/// <summary>
	/// Immediate makes MudBlazor raise ValueChanged while the user types instead of on blur, so the
	/// view model sees every edit; null means the field is empty.
	/// </summary>
	RenderFragment LogCountField(string label, int? value, Action<int?> setValue) => builder =>
	{
		builder.OpenComponent<MudNumericField<int?>>(0);
		builder.AddComponentParameter(1, "Label", label);
		builder.AddComponentParameter(2, "HelperText", "(number of logs)");
		builder.AddComponentParameter(3, "Variant", Variant.Filled);
		builder.AddComponentParameter(4, "Immediate", true);
		builder.AddComponentParameter(5, "Value", value);
		builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
		builder.CloseComponent();
	};

	/// <summary>
	/// Builds one key/text-box table row inside a region so that callers can number rows 1 to 6;
	/// Immediate pushes each keystroke to setText.
	/// </summary>
	void AddTextRow(RenderTreeBuilder builder, int sequence, string key, string text, Action<string> setText)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "tr");
		builder.AddMarkupContent(1, $"<td class=\"key\">{key}</td>");
		builder.OpenElement(2, "td");
		builder.OpenComponent<MudTextField<string>>(3);
		builder.AddComponentParameter(4, "Variant", Variant.Filled);
		builder.AddComponentParameter(5, "Class", "input_dense");
		builder.AddComponentParameter(6, "Immediate", true);
		builder.AddComponentParameter(7, "Text", text);
		builder.AddComponentParameter(8, "TextChanged", EventCallback.Factory.Create<string>(this, setText));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}
}
