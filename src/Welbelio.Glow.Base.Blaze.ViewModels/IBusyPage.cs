/*
 * Describes what a page must offer view models: a busy indicator with a status text, an icon and a
 * cancellation source, started and ended with the StartOperation and EndOperation calls. It also
 * covers result and confirmation prompts, navigation and running work through the page's
 * dispatcher.
 */
using System.ComponentModel;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IBusyPage
{
    string BusyStatusMsg { get; set; }

    OperationIcons BusyOperationIcon { get; set; }

    CancellationTokenSource BusyCancellationTokenSource { get; set; }

    Task Initialized { get; }

    Task StartOperation();

    Task StartOperation(string Title);

    Task StartOperation(string Title, string Message);

    Task StartOperation(string Title, string Message, OperationIcons? Icon);

    Task EndOperation();

    Task ShowOperationSuccess(string Message);

    Task ShowOperationSuccess(string Title, string Message);

    Task ShowOperationWarning(string Message);

    Task ShowOperationError(string Message);

    Task ShowOperationError(Exception ex);

    Task ShowOperationError(string Title, string Message);

    Task ShowOperationCancelled();

    Task ShowOperationCancelled(OperationCanceledException ex);

    Task ShowOperationCancelled(string Message);

    void SetOperationIcon(OperationIcons icon);

    Task<bool> ShowOperationOkCancel(string message, OperationIcons operationIcon, string CancelButton = "Cancel", string OKButton = "OK", bool focusOk = true);

    /// <summary>
    /// By overload resolution, a non-null OperationIcons argument binds here over the nullable
    /// overload, and a null literal binds to the nullable one.
    /// </summary>
    Task StartOperation(string Title, string Message, OperationIcons Icon);

    IDisposable SetupOperationCustomControl(object control);

    Task NavigateTo(string uri, bool forceReload = false, bool replace = false);

    Task DispatchedInvokeAsync(Action workItem);

    Task DispatchedInvokeAsync(Func<Task> workItem);
}
