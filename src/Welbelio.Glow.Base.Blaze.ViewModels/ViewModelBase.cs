using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// Base of the console's view models. It holds the page that shows busy operations and the channel
/// to the lighthouse, and forwards the busy-panel calls to that page.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class ViewModelBase
{
    public IBusyPage BusyPage { get; }

    public IChannel Channel { get; }

    protected ViewModelBase(IBusyPage BusyPage, IChannel Channel)
    {
        this.BusyPage = BusyPage;
        this.Channel = Channel;
    }

    public string BusyStatusMsg
    {
        get => BusyPage.BusyStatusMsg;
        set => BusyPage.BusyStatusMsg = value;
    }

    public OperationIcons BusyOperationIcon
    {
        get => BusyPage.BusyOperationIcon;
        set => BusyPage.BusyOperationIcon = value;
    }

    public CancellationTokenSource BusyCancellationTokenSource
    {
        get => BusyPage.BusyCancellationTokenSource;
        set => BusyPage.BusyCancellationTokenSource = value;
    }

    public Task StartOperation() => BusyPage.StartOperation();
    public Task StartOperation(string Title) => BusyPage.StartOperation(Title);
    public Task StartOperation(string Title, string Message) => BusyPage.StartOperation(Title, Message);
    public Task StartOperation(string Title, string Message, OperationIcons Icon) => BusyPage.StartOperation(Title, Message, Icon);
    public Task EndOperation() => BusyPage.EndOperation();
    public Task ShowOperationSuccess(string Message) => BusyPage.ShowOperationSuccess(Message);
    public Task ShowOperationSuccess(string Title, string Message) => BusyPage.ShowOperationSuccess(Title, Message);
    public Task ShowOperationWarning(string Message) => BusyPage.ShowOperationWarning(Message);
    public Task ShowOperationError(string Message) => BusyPage.ShowOperationError(Message);
    public Task ShowOperationError(Exception ex) => BusyPage.ShowOperationError(ex);
    public Task ShowOperationError(string Title, string Message) => BusyPage.ShowOperationError(Title, Message);
    public Task ShowOperationCancelled() => BusyPage.ShowOperationCancelled();
    public Task ShowOperationCancelled(OperationCanceledException ex) => BusyPage.ShowOperationCancelled(ex);
    public Task ShowOperationCancelled(string Message) => BusyPage.ShowOperationCancelled(Message);

    /// <summary>
    /// Without an icon the question asks with the question icon.
    /// </summary>
    public Task<bool> ShowOperationOkCancel(string message, OperationIcons operationIcon = OperationIcons.Question, string CancelButton = "Cancel", string OKButton = "OK", bool focusOk = true)
        => BusyPage.ShowOperationOkCancel(message, operationIcon, CancelButton, OKButton, focusOk);

    public Task DispatchedInvokeAsync(Action workItem) => BusyPage.DispatchedInvokeAsync(workItem);

    public Task DispatchedInvokeAsync(Func<Task> workItem) => BusyPage.DispatchedInvokeAsync(workItem);
}
