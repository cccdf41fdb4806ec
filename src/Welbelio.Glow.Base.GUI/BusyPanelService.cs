/*
 * Holds the state of one busy panel (title, text, icon, two buttons, cancellation source and
 * custom controls) and tells every registered listener to redraw whenever any of it changes. Each
 * property setter stores its value and then calls updatePanel, which calls OnUpdate on each
 * listener and logs, rather than rethrows, whatever they throw. StartOperation and EndOperation
 * turn the panel on and off. The ShowOperation methods either reuse a running operation or start
 * one and end it again. They then wait on tcs_HideOperationForm until it is completed with the
 * number of the pressed button. Focus requests reach the same listeners through focus.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio;

namespace Welbelio.Glow.Base.GUI
{
    public class BusyPanelService : IBusyPanelService
    {
        private readonly ILogger logger;

        /// <summary>
        /// Every setter below follows one pattern: store the backing value, then notify all
        /// listeners, so assigning several properties in a row sends one notification per
        /// assignment.
        /// </summary>
        private bool _IsBusy;
        public bool IsBusy
        {
            get => _IsBusy;
            set { _IsBusy = value; updatePanel(); }
        }

        private OperationIcons _OperationIcon;
        public OperationIcons OperationIcon
        {
            get => _OperationIcon;
            set { _OperationIcon = value; updatePanel(); }
        }

        private string _Title;
        public string Title
        {
            get => _Title;
            set { _Title = value; updatePanel(); }
        }

        private string _Text { get; set; }
        public string Text
        {
            get => _Text;
            set { _Text = value; updatePanel(); }
        }

        private CancellationTokenSource _CancellationSource;
        public CancellationTokenSource CancellationSource
        {
            get => _CancellationSource;
            set { _CancellationSource = value; updatePanel(); }
        }

        /// <summary>
        /// True whenever a CancellationSource is set; StartOperation, EndOperation and each Show
        /// method reset it to null, so a cancellable panel needs CancellationSource assigned after
        /// StartOperation.
        /// </summary>
        public bool IsCancellable => CancellationSource != null;

        private bool _IsCanceling;
        public bool IsCanceling
        {
            get => _IsCanceling;
            set { _IsCanceling = value; updatePanel(); }
        }

        private RenderFragment _CustomHeaderControl;
        public RenderFragment CustomHeaderControl
        {
            get => _CustomHeaderControl;
            set { _CustomHeaderControl = value; updatePanel(); }
        }

        private RenderFragment _CustomBodyControl;
        public RenderFragment CustomBodyControl
        {
            get => _CustomBodyControl;
            set { _CustomBodyControl = value; updatePanel(); }
        }

        private string _Button1Text;
        public string Button1Text
        {
            get => _Button1Text;
            set { _Button1Text = value; updatePanel(); }
        }

        private bool _Button1IsVisible;
        public bool Button1IsVisible
        {
            get => _Button1IsVisible;
            set { _Button1IsVisible = value; updatePanel(); }
        }

        private bool _Button1IsCancel;
        public bool Button1IsCancel
        {
            get => _Button1IsCancel;
            set { _Button1IsCancel = value; updatePanel(); }
        }

        private bool _Button1IsDefault;
        public bool Button1IsDefault
        {
            get => _Button1IsDefault;
            set { _Button1IsDefault = value; updatePanel(); }
        }

        private string _Button2Text;
        public string Button2Text
        {
            get => _Button2Text;
            set { _Button2Text = value; updatePanel(); }
        }

        private bool _Button2IsVisible;
        public bool Button2IsVisible
        {
            get => _Button2IsVisible;
            set { _Button2IsVisible = value; updatePanel(); }
        }

        private bool _Button2IsCancel;
        public bool Button2IsCancel
        {
            get => _Button2IsCancel;
            set { _Button2IsCancel = value; updatePanel(); }
        }

        private bool _Button2IsDefault;
        public bool Button2IsDefault
        {
            get => _Button2IsDefault;
            set { _Button2IsDefault = value; updatePanel(); }
        }

        /// <summary>
        /// Listeners added and removed through RegisterListener and UnregisterListener; updatePanel
        /// and focus enumerate it on every change.
        /// </summary>
        private readonly WeakHashSet<IBusyPanelUpdateListener> PropertyChangedListeners = new WeakHashSet<IBusyPanelUpdateListener>();

        /// <summary>
        /// Nothing in this class completes it. _showOperationButton and ShowOperationOkCancel each
        /// replace it with a new source before awaiting it, so a completion left from an earlier
        /// prompt cannot release the new wait. Asynchronous continuations keep the awaiting code
        /// from running inline inside whoever calls SetResult.
        /// </summary>
        public TaskCompletionSource<int> tcs_HideOperationForm = new TaskCompletionSource<int>();

        public BusyPanelService(ILogger<BusyPanelService> logger)
        {
            this.logger = logger;
        }

        public void RegisterListener(IBusyPanelUpdateListener listener)
        {
            PropertyChangedListeners.Add(listener);
        }

        public void UnregisterListener(IBusyPanelUpdateListener listener)
        {
            PropertyChangedListeners.Remove(listener);
        }

        /// <summary>
        /// The inner try keeps one failing listener from stopping the rest; the outer try logs a
        /// failure of the enumeration itself.
        /// </summary>
        private void updatePanel()
        {
            try
            {
                foreach (var listener in PropertyChangedListeners)
                {
                    try
                    {
                        listener.OnUpdate();
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, "unhandled exception while invoking a listener");
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "unhandled exception while invoking listenerS");
            }
        }

        /// <summary>
        /// Listeners are asked one after another, each awaited before the next; their exceptions
        /// are dropped without logging, while a failure of the enumeration is logged.
        /// </summary>
        private async Task focus(IBusyPanelUpdateListener.FocusTargets target)
        {
            try
            {
                foreach (var listener in PropertyChangedListeners)
                {
                    try
                    {
                        await listener.focus(target);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "unhandled exception while invoking listenerS");
            }
        }

        public Task StartOperation() => StartOperation(null);

        public Task StartOperation(string Title) => StartOperation(Title, null, null);

        public Task StartOperation(string Title, string Message) => StartOperation(Title, Message, null);

        /// <summary>
        /// Resets the panel to a plain busy state: no cancellation, both buttons hidden and the
        /// Loading icon when Icon is null. Title is upper-cased with the invariant culture, so
        /// "saving" shows as "SAVING" and null stays null.
        /// </summary>
        public async Task StartOperation(string Title, string Message, OperationIcons? Icon)
        {
            CancellationSource = null;
            IsCanceling = false;
            this.Title = Title?.ToUpperInvariant();
            Text = Message;
            OperationIcon = Icon ?? OperationIcons.Loading;
            Button1IsVisible = false;
            Button2IsVisible = false;
            // Set after the other fields, so the notifications sent by the earlier setters still
            // see IsBusy false.
            IsBusy = true;
            updatePanel();
            // Returns control to the caller's context once before focusing, letting the listeners'
            // redraw run first.
            await Task.Yield();
            await focus(IBusyPanelUpdateListener.FocusTargets.None);
        }

        /// <summary>
        /// Clears title, text and cancellation but leaves icon, buttons and custom controls as they
        /// are; the next StartOperation resets the icon and the buttons.
        /// </summary>
        public async Task EndOperation()
        {
            IsBusy = false;
            Title = null;
            Text = null;
            CancellationSource = null;
            IsCanceling = false;
            updatePanel();
            await focus(IBusyPanelUpdateListener.FocusTargets.None);
        }

        /// <summary>
        /// Returns true only when it had to start an operation itself, which tells the Show methods
        /// to end it in their finally block. Inside an already running operation they leave the
        /// panel busy for the outer caller.
        /// </summary>
        private async Task<bool> ensureStartOperation()
        {
            if (IsBusy)
                return false;
            await StartOperation();
            return true;
        }

        /// <summary>
        /// Shows the success icon and message with a Done button and waits for it. Afterwards the
        /// icon returns to Loading so an enclosing operation resumes its usual look, and the
        /// finally ends a self-started operation even when an exception escapes.
        /// </summary>
        public async Task ShowOperationSuccess(string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Success;
                Text = Message;
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            // Runs after any EndOperation, so listeners get one more notification carrying the
            // final state.
            updatePanel();
        }

        /// <summary>
        /// Unlike StartOperation, the title is used as given, without upper-casing.
        /// </summary>
        public async Task ShowOperationSuccess(string Title, string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Success;
                this.Title = Title;
                Text = Message;
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            updatePanel();
        }

        /// <summary>
        /// Same flow as ShowOperationSuccess, with the Warning icon.
        /// </summary>
        public async Task ShowOperationWarning(string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Warning;
                Text = Message;
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            updatePanel();
        }

        /// <summary>
        /// Same flow as ShowOperationSuccess, with the Error icon.
        /// </summary>
        public async Task ShowOperationError(string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Error;
                Text = Message;
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            updatePanel();
        }

        public async Task ShowOperationError(string Title, string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Error;
                this.Title = Title;
                Text = Message;
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            updatePanel();
        }

        public Task ShowOperationCancelled() => ShowOperationCancelled("Operation Canceled");

        /// <summary>
        /// A null exception message falls back to "Operation Canceled".
        /// </summary>
        public Task ShowOperationCancelled(OperationCanceledException ex) => ShowOperationCancelled(ex.Message ?? "Operation Canceled");

        /// <summary>
        /// Message "Timeout" becomes "The operation was canceled." and "Timeout" on two lines. A
        /// message equal to that sentence, or null, shows the sentence alone. The default
        /// overload's "Operation Canceled" differs from it, so it is shown on a second line too.
        /// </summary>
        public async Task ShowOperationCancelled(string Message)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                CancellationSource = null;
                IsCanceling = false;
                OperationIcon = OperationIcons.Abort;
                if (Message != null && Message != "The operation was canceled.")
                    Text = "The operation was canceled." + Environment.NewLine + Message;
                else
                    Text = Message ?? "The operation was canceled.";
                await _showOperationButton("Done");
                OperationIcon = OperationIcons.Loading;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
            updatePanel();
        }

        /// <summary>
        /// The setter already notifies, so this sends a second notification.
        /// </summary>
        public void SetOperationIcon(OperationIcons icon)
        {
            OperationIcon = icon;
            updatePanel();
        }

        /// <summary>
        /// Shows Button1 with the given text, marks Button2 as cancel and default and focuses
        /// Button2, then waits for tcs_HideOperationForm. IsBusy is forced on for the wait and put
        /// back only if it was changed: called while idle, the panel turns on and then off again.
        /// </summary>
        private async Task _showOperationButton(string Text = "Done")
        {
            var prevIsBusy = IsBusy;
            if (!IsBusy)
                IsBusy = true;
            CancellationSource = null;
            IsCanceling = false;
            tcs_HideOperationForm = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
            Button1Text = Text;
            Button2IsCancel = Button2IsDefault = true;
            Button1IsVisible = true;
            await focus(IBusyPanelUpdateListener.FocusTargets.Button2);
            await tcs_HideOperationForm.Task;
            Button1IsVisible = false;
            if (IsBusy != prevIsBusy)
                IsBusy = prevIsBusy;
            updatePanel();
        }

        /// <summary>
        /// Returns true only when the completion value is 2, the button carrying OKButton; any
        /// other value, the Cancel button's included, gives false. A null or blank button text
        /// hides that button. Text and icon are saved first and restored after the answer, so a
        /// question asked during an operation leaves its message unchanged.
        /// </summary>
        public async Task<bool> ShowOperationOkCancel(string message, OperationIcons operationIcon, string CancelButton = "Cancel", string OKButton = "OK", bool focusOk = true)
        {
            var needsEnd = await ensureStartOperation();
            try
            {
                var prevIsBusy = IsBusy;
                var prevMsg = Text;
                var prevIcon = OperationIcon;
                if (!IsBusy)
                    IsBusy = true;
                // A null message keeps the current text on screen.
                if (message != null)
                    Text = message;
                OperationIcon = operationIcon;
                CancellationSource = null;
                IsCanceling = false;
                tcs_HideOperationForm = new TaskCompletionSource<int>(TaskCreationOptions.RunContinuationsAsynchronously);
                Button1Text = CancelButton;
                Button1IsCancel = true;
                Button1IsDefault = false;
                Button2Text = OKButton;
                Button2IsCancel = false;
                Button2IsDefault = true;
                Button1IsVisible = !string.IsNullOrWhiteSpace(CancelButton);
                Button2IsVisible = !string.IsNullOrWhiteSpace(OKButton);
                if (focusOk)
                    await focus(IBusyPanelUpdateListener.FocusTargets.Button2);
                else
                    await focus(IBusyPanelUpdateListener.FocusTargets.Button1);
                var pressed = await tcs_HideOperationForm.Task;
                Button1IsVisible = false;
                Button2IsVisible = false;
                Text = prevMsg;
                OperationIcon = prevIcon;
                if (IsBusy != prevIsBusy)
                    IsBusy = prevIsBusy;
                updatePanel();
                return pressed == 2;
            }
            finally
            {
                if (needsEnd)
                    await EndOperation();
            }
        }

        /// <summary>
        /// Sets the custom body control and returns a context whose disposal clears it, so a using
        /// or await using block limits the control to that block.
        /// </summary>
        public OperationContext SetupOperationCustomControl(RenderFragment control)
        {
            CustomBodyControl = control;
            updatePanel();
            return new OperationContext()
            {
                Restore = () =>
                {
                    CustomBodyControl = null;
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// DisposeAsync hands back Restore's task and Dispose blocks on it with Wait; both do
        /// nothing when Restore is null.
        /// </summary>
        public class OperationContext : IAsyncDisposable, IDisposable
        {
            public Func<Task> Restore;

            public ValueTask DisposeAsync()
            {
                return new ValueTask(Restore?.Invoke() ?? Task.CompletedTask);
            }

            public void Dispose()
            {
                Restore?.Invoke()?.Wait();
            }
        }
    }
}
