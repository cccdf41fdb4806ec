/*
 * Handles the dashboard's restart and enable/disable buttons for one service row. Each handler
 * opens an operation with StartOperation, asks for confirmation, and sends one request over
 * Channel using a token from a new cancellation source. It then reports success or the response
 * message. EndOperation runs in the finally on every path, including a declined prompt. Only the
 * enable/disable path changes local state: it flips the IsEnabled flag on the model after a
 * successful reply.
 */
using Task = System.Threading.Tasks.Task;

// ===========================================================================
namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;
using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable;
using Restart = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart;

// ===========================================================================
public sealed partial class MainViewModel
{
    // ---------------------------------------------------
    public async Task btn_Restart_Click(ServiceMV service)
    {
        // The name is read outside the try, so a row with a null Model throws here, before
        // StartOperation is reached.
        string serviceName = service.Model!.Name!;

        await StartOperation("SERVICE", "");

        // The source is stored in BusyCancellationTokenSource and disposed by the using only at
        // method exit, after the finally has awaited EndOperation.
        using var cancellation = BusyCancellationTokenSource = new();
        try
        {
            try
            {
                bool result = await ShowOperationOkCancel($"Are you sure you want to restart service {serviceName}?"
           , OperationIcons.Question, "Cancel", "RESTART!");
                // Declining returns from inside the try, so the finally still closes the
                // operation.
                if(!result)
                    return;

                BusyStatusMsg = $"Restarting service {serviceName} ...";
                BusyOperationIcon = OperationIcons.Loading;

                //---
                Restart.Request request = new()
                {
                    ServiceName = serviceName,
                };

                var response = await Channel.SendRequestAsync<Restart.Response>(request,default,cancellation.Token);
                // A null response and a reply with IsSuccess false both end here; with a null
                // Message the error text is the first line plus a newline.
                if(response?.IsSuccess != true)
                {
                    await ShowOperationError("Could not restart service" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                    return;
                }

                await ShowOperationSuccess($"Service '{serviceName}' has been restarted successfully!");
            }
            catch(Exception ex)
            {
                await ShowOperationError(ex.Message);
            }
        }
        finally
        {
            await EndOperation();
        }
    }

    // ---------------------------------------------------
    public async Task btn_EnableDisable_Click(ServiceMV service, bool enable)
    {
        string serviceName = service.Model!.Name!;

        await StartOperation("SERVICE", "");

        using var cancellation = BusyCancellationTokenSource = new();
        try
        {
            try
            {
                string action = enable ? "Enable" : "Disable";
                // The lower-case form feeds the prompt, error and success texts, e.g. Disable
                // becomes disable and then disabled; the upper-case form labels the confirm
                // button.
                string actionLowerCase = action.ToLower();
                bool result = await ShowOperationOkCancel($"Are you sure you want to {actionLowerCase} service {serviceName}?"
                    , OperationIcons.Question, "Cancel", action.ToUpper());
                if(!result)
                    return;

                BusyStatusMsg = $"{(enable ? "Enabling" : "Disabling")} service {serviceName} ...";
                BusyOperationIcon = OperationIcons.Loading;

                //---
                EnableDisable.Request request = new()
                {
                    ServiceName = serviceName,
                    Enable = enable
                };

                // The IsEnabled bit on the local model is set or cleared only after a successful
                // reply, so the row reflects the change without reloading the list.
                var response = await Channel.SendRequestAsync<EnableDisable.Response>(request, default, cancellation.Token);
                if(response?.IsSuccess != true)
                {
                    await ShowOperationError($"Could not {actionLowerCase} service" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                    return;
                }

                // Update UI
                if(enable)
                    service.Model!.Flags |= List.Response.ServiceDescriptor.eFlags.IsEnabled;
                else
                    service.Model!.Flags &= ~List.Response.ServiceDescriptor.eFlags.IsEnabled;

                //---
                await ShowOperationSuccess($"Service '{serviceName}' has been {actionLowerCase}d successfully!");
            }
            catch(Exception ex)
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
