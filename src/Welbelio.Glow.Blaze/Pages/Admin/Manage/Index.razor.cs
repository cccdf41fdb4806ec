using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Manage;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Admin.Manage;

[Authorize]
[Route("/Admin/Manage")]
public class Index : PageBase<MainViewModel>
{
    public static string BuildURI()
        => BlazorHelpers.BuildUri(new object[] { "Admin", "Manage" });

    [Inject] private ILogger<Index> logger { get; set; } = null!;

    protected override MainViewModel ConstructViewModel() => new MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation();
        try
        {
            PushBreadcrumb("Manage", "/img/gear.png");
            await ViewModel.LoadAsync();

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

    private async Task btn_Refresh_Click()
        => await ViewModel.LoadAsync();

    private string? newBlockedKeyId, newBlockedKeyComment;

    private void btn_AddBlockedKey_Click()
    {
        var keyId = newBlockedKeyId?.Trim();
        if (string.IsNullOrEmpty(keyId))
            return;
        if (!ViewModel.BlockedEntityAuthKeys.Keys.Any(k => k.KeyId == keyId))
            ViewModel.BlockedEntityAuthKeys.Keys.Add(new() { KeyId = keyId, Comment = newBlockedKeyComment?.Trim() ?? "" });
        newBlockedKeyId = newBlockedKeyComment = null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/gear.png");
        builder.AddComponentParameter(2, "Title", "Manage");
        builder.AddComponentParameter(3, "HasRefresh", true);
        builder.AddComponentParameter(4, "OnRefreshClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Refresh_Click));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(5);
        builder.AddComponentParameter(6, "Variant", Variant.Outlined);
        builder.AddComponentParameter(7, "Class", "ma-2");
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.btn_Actions_CompactMemory_Click));
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Compact Memory")));
        builder.CloseComponent();

        // One plain section per group of Lighthouse settings the view model loads, each saved on its own.
        var vm = ViewModel;
        section(builder, 10, "General", b =>
        {
            text(b, 0, "Lighthouse Name", vm.General.LighthouseName, v => vm.General.LighthouseName = v);
            text(b, 1, "Lighthouse Description", vm.General.LighthouseDescription, v => vm.General.LighthouseDescription = v);
            text(b, 2, "Main database engine", vm.General.Main_DBEngine, null);
            text(b, 3, "AppData database engine", vm.General.AppData_DBEngine, null);
            text(b, 4, "Logging database engine", vm.General.Logging_DBEngine, null);
            text(b, 5, "Metrics database engine", vm.General.Metrics_DBEngine, null);
        }, vm.Save_General);
        section(builder, 11, "Security", b =>
        {
            check(b, 0, "Accept only localhost Prism", vm.Security.AcceptOnlyLocalhostPrism, v => vm.Security.AcceptOnlyLocalhostPrism = v);
        }, vm.Save_Security);
        section(builder, 12, "Web UI", b =>
        {
            check(b, 0, "Enabled", vm.WebUI.IsEnabled, v => vm.WebUI.IsEnabled = v);
            text(b, 1, "System certificate name" + (vm.WebUI.AvailableCertificates is { Count: > 0 } certificates ? " (" + string.Join(", ", certificates) + ")" : ""), vm.WebUI.SystemCertificateName, v => vm.WebUI.SystemCertificateName = v);
            text(b, 2, "HTTP ports", vm.WebUI.HttpPorts, v => vm.WebUI.HttpPorts = v);
            text(b, 3, "HTTPS ports", vm.WebUI.HttpsPorts, v => vm.WebUI.HttpsPorts = v);
            text(b, 4, "Allowed IPs", vm.WebUI.AllowedIPs, v => vm.WebUI.AllowedIPs = v);
            check(b, 5, "Redirect to HTTPS", vm.WebUI.RedirectToHTTPS, v => vm.WebUI.RedirectToHTTPS = v);
        }, vm.Save_WebUI);
        section(builder, 13, "MaLi anomaly detector", b =>
        {
            number(b, 0, "CPU threshold", vm.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold, v => vm.MaLi.UI_MaLi_AnomalyDetector_CPU_Threshold = v);
            number(b, 1, "CPU sensitivity", vm.MaLi.UI_MaLi_AnomalyDetector_CPU_Sensitivity, v => vm.MaLi.UI_MaLi_AnomalyDetector_CPU_Sensitivity = v);
            number(b, 2, "Memory threshold", vm.MaLi.UI_MaLi_AnomalyDetector_Memory_Threshold, v => vm.MaLi.UI_MaLi_AnomalyDetector_Memory_Threshold = v);
            number(b, 3, "Memory sensitivity", vm.MaLi.UI_MaLi_AnomalyDetector_Memory_Sensitivity, v => vm.MaLi.UI_MaLi_AnomalyDetector_Memory_Sensitivity = v);
        }, vm.Save_MaLi);
        section(builder, 14, "E-mail", b =>
        {
            text(b, 0, "Sender e-mail", vm.Email.Sender_Email, v => vm.Email.Sender_Email = v);
            text(b, 1, "SendGrid API key", vm.Email.Sendgrid_ApiKey, v => vm.Email.Sendgrid_ApiKey = v);
            text(b, 2, "SMTP host", vm.Email.Email_SMTP_Host, v => vm.Email.Email_SMTP_Host = v);
            text(b, 3, "SMTP port", vm.Email.Email_SMTP_Port, v => vm.Email.Email_SMTP_Port = v);
            text(b, 4, "SMTP username", vm.Email.Email_SMTP_Username, v => vm.Email.Email_SMTP_Username = v);
            text(b, 5, "SMTP password", vm.Email.Email_SMTP_Password, v => vm.Email.Email_SMTP_Password = v, InputType.Password);
        }, vm.Save_Email);
        section(builder, 15, "Blocked entity AuthKeys", b =>
        {
            foreach (var key in vm.BlockedEntityAuthKeys.Keys)
            {
                b.OpenElement(0, "div");
                b.SetKey(key);
                b.AddContent(1, key.KeyId + (string.IsNullOrEmpty(key.Comment) ? "" : " : " + key.Comment));
                b.OpenComponent<MudButton>(2);
                b.AddComponentParameter(3, "Size", Size.Small);
                b.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => vm.BlockedEntityAuthKeys.Keys.Remove(key)));
                b.AddComponentParameter(5, "ChildContent", (RenderFragment)(t => t.AddContent(0, "Remove")));
                b.CloseComponent();
                b.CloseElement();
            }
            if (vm.BlockedEntityAuthKeys.Keys.Count == 0)
                b.AddMarkupContent(6, "<div>No blocked keys.</div>");
            // a new entry is added to the list here and stored with the section's Save
            text(b, 7, "AuthKey id to block", newBlockedKeyId, v => newBlockedKeyId = v);
            text(b, 8, "Comment", newBlockedKeyComment, v => newBlockedKeyComment = v);
            b.OpenComponent<MudButton>(9);
            b.AddComponentParameter(10, "Variant", Variant.Outlined);
            b.AddComponentParameter(11, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_AddBlockedKey_Click));
            b.AddComponentParameter(12, "ChildContent", (RenderFragment)(t => t.AddContent(0, "Add")));
            b.CloseComponent();
        }, vm.Save_BlockedEntityAuthKeys);
    }

    void section(RenderTreeBuilder builder, int sequence, string title, Action<RenderTreeBuilder> content, Func<Task> save)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-4 ma-2");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudText>(0);
            b.AddComponentParameter(1, "Typo", Typo.h6);
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, title)));
            b.CloseComponent();
            b.OpenRegion(3);
            content(b);
            b.CloseRegion();
            b.OpenComponent<MudButton>(4);
            b.AddComponentParameter(5, "Variant", Variant.Filled);
            b.AddComponentParameter(6, "Color", Color.Primary);
            b.AddComponentParameter(7, "Class", "mt-2");
            b.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, save));
            b.AddComponentParameter(9, "ChildContent", (RenderFragment)(t => t.AddContent(0, "Save " + title)));
            b.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>A text field; without a setter it is read-only.</summary>
    void text(RenderTreeBuilder b, int sequence, string label, string value, Action<string>? set, InputType inputType = InputType.Text)
    {
        b.OpenRegion(sequence);
        b.OpenComponent<MudTextField<string>>(0);
        b.AddComponentParameter(1, "Label", label);
        b.AddComponentParameter(2, "Value", value);
        b.AddComponentParameter(3, "ReadOnly", set == null);
        b.AddComponentParameter(4, "InputType", inputType);
        if (set != null)
            b.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, set));
        b.CloseComponent();
        b.CloseRegion();
    }

    void check(RenderTreeBuilder b, int sequence, string label, bool value, Action<bool> set)
    {
        b.OpenRegion(sequence);
        b.OpenComponent<MudCheckBox<bool>>(0);
        b.AddComponentParameter(1, "Label", label);
        b.AddComponentParameter(2, "Value", value);
        b.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, set));
        b.CloseComponent();
        b.CloseRegion();
    }

    void number(RenderTreeBuilder b, int sequence, string label, float value, Action<float> set)
    {
        b.OpenRegion(sequence);
        b.OpenComponent<MudNumericField<float>>(0);
        b.AddComponentParameter(1, "Label", label);
        b.AddComponentParameter(2, "Value", value);
        b.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<float>(this, set));
        b.CloseComponent();
        b.CloseRegion();
    }
}
