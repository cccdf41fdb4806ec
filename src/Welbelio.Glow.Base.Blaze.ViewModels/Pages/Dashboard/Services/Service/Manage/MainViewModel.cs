/*
 * Shows and changes one named service over a request channel. LoadServiceInfo asks for that
 * service's descriptor and copies its flags and deployment fields into bindable properties. The
 * two button handlers each ask the user to confirm, send an enable/disable or restart request, and
 * report the outcome. Each handler wraps its work between StartOperation and EndOperation and puts
 * its own cancellation source in BusyCancellationTokenSource.
 */
using System.ComponentModel;
using ListRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Request;
using ListResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List.Response;
using EnableDisableRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Request;
using EnableDisableResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable.Response;
using RestartRequest = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request;
using RestartResponse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services.Service.Manage
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {

        /// <summary>
        /// Set only at construction; every request, prompt and message uses it.
        /// </summary>
        public string ServiceName { get; init; }

        /// <summary>
        /// Only LoadServiceInfo writes these, plus IsEnabled after a successful enable or disable;
        /// a failed or mismatched load leaves the earlier values in place.
        /// </summary>
        public bool IsDefault { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsQSpaceDisabled { get; set; }

        public long DeploymentId { get; set; }
        public ulong DeploymentVersion { get; set; }

        public MainViewModel(IBusyPage BusyPage, IChannel Channel, string ServiceName) : base(BusyPage, Channel)
        {
            this.ServiceName = ServiceName;
        }

        public async Task LoadServiceInfo()
        {
            // Filters the list down to this one service name; no busy operation is started around
            // this call.
            ListResponse? response = await Channel
                .SendRequestAsync<ListResponse>
                (
                    new ListRequest()
                    {
                        Services = new string[] { ServiceName }
                    }
                );
            // A null or failed response shows an error, adds the response message on a new line
            // when there is one, and leaves the properties unchanged.
            if ((response is null) || (!response.IsSuccess))
            {
                await ShowOperationError("Could not get service info" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                return;
            }

            // Only the first descriptor is read. If there is none, or its name differs from
            // ServiceName other than in letter case ("Web" still matches "web"), the method
            // returns without showing an error.
            ListResponse.ServiceDescriptor? serviceInfo = response.Services?.FirstOrDefault();
            if ((serviceInfo is null) || (!string.Equals(serviceInfo.Name, ServiceName, StringComparison.OrdinalIgnoreCase)))
                return;

            // Each flag is tested on its own, so a service can be default, enabled and
            // qSpace-disabled all at once.
            IsDefault = serviceInfo.Flags.HasFlag(ListResponse.ServiceDescriptor.eFlags.IsDefault);
            IsEnabled = serviceInfo.Flags.HasFlag(ListResponse.ServiceDescriptor.eFlags.IsEnabled);
            IsQSpaceDisabled = serviceInfo.Flags.HasFlag(ListResponse.ServiceDescriptor.eFlags.IsQSpaceDisabled);

            DeploymentId = serviceInfo.DeploymentId;
            DeploymentVersion = serviceInfo.DeploymentVersion;
        }

        public async Task btn_EnableDisable_Click(bool enable)
        {
            // This is awaited before anything else. The finally below then makes sure EndOperation
            // runs on every path: when the user cancels the confirmation, when the response fails,
            // and when an exception is thrown.
            await StartOperation("SERVICE");

            using CancellationTokenSource cancellationTokenSource = BusyCancellationTokenSource = new();

            // The using declaration disposes the source when the method ends, which is after
            // EndOperation has run.
            try
            {
                try
                {
                    // actionName appears in three forms: lower case in the prompt and error, upper
                    // case on the OK button, and lower case plus "d" in the success message, so
                    // "Disable" becomes "disabled".
                    string actionName = enable ? "Enable" : "Disable";
                    bool answer = await ShowOperationOkCancel(
                        $"Are you sure you want to {actionName.ToLower()} service {ServiceName}?",
                        operationIcon: OperationIcons.Question,
                        CancelButton: "Cancel",
                        OKButton: actionName.ToUpper());
                    if (!answer)
                        return;

                    BusyStatusMsg = $"" +
                        $"{(enable ? "Enabling": "Disabling")} service {ServiceName} ...";
                    BusyOperationIcon = OperationIcons.Information;

                    EnableDisableRequest request = new()
                    {
                        ServiceName = ServiceName,
                        Enable = enable
                    };

                    // The token of the source stored in BusyCancellationTokenSource is passed so
                    // that cancelling that source can end the wait.
                    var response = await Channel.SendRequestAsync<EnableDisableResponse>(request, Timeout: null, cancellationToken: cancellationTokenSource.Token);

                    if ((response is null) || (!response.IsSuccess))
                    {
                        await ShowOperationError($"Could not {actionName.ToLower()} service" +
                                    $"{Environment.NewLine}" +
                                    $"{response?.Message?.WrapWithParenthesis()}");
                        return;
                    }

                    // IsEnabled is set from the requested value, not reloaded from the server.
                    IsEnabled = enable;

                    await ShowOperationSuccess($"Service '{ServiceName}' has been {actionName.ToLower()}d successfully!");
                }
                catch (Exception ex)
                {
                    // Any exception, cancellation included, is shown as an error message and does
                    // not propagate.
                    await ShowOperationError(ex.Message);
                }
            }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Follows the same confirm, send and report sequence as btn_EnableDisable_Click, but
        /// changes no local property after success.
        /// </summary>
        public async Task btn_Restart_Click()
        {
            await StartOperation("SERVICE");

            using CancellationTokenSource cancellationTokenSource = BusyCancellationTokenSource = new();

            try
            {
                try
                {
                    bool answer = await ShowOperationOkCancel(
                        $"Are you sure you want to restart service {ServiceName}?",
                        operationIcon: OperationIcons.Question,
                        CancelButton: "Cancel",
                        OKButton: "RESTART!");
                    if (!answer)
                        return;

                    BusyStatusMsg = $"" +
                        $"Restarting service {ServiceName} ...";
                    BusyOperationIcon = OperationIcons.Information;

                    RestartRequest request = new()
                    {
                        ServiceName = ServiceName
                    };

                    // This uses the same cancellation token as the enable/disable request.
                    var response = await Channel.SendRequestAsync<RestartResponse>(request, Timeout: null, cancellationToken: cancellationTokenSource.Token);

                    if ((response is null) || (!response.IsSuccess))
                    {
                        await ShowOperationError($"Could not restart service" +
                                    $"{Environment.NewLine}" +
                                    $"{response?.Message?.WrapWithParenthesis()}");
                        return;
                    }

                    await ShowOperationSuccess($"Service '{ServiceName}' has been restarted successfully!");
                }
                catch (Exception ex)
                {
                    await ShowOperationError(ex.Message);
                }
            }
            finally
            {
                await EndOperation();
            }
        }

    }
}
