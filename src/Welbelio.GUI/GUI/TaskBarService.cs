namespace Welbelio.GUI;

/// <summary>
/// Taskbar Item Progress States
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public enum TaskbarItemProgressState
{
    /// <summary>
    /// N/A
    /// </summary>
    None,

    /// <summary>
    /// same as <see cref="TaskbarItemProgressState.Normal"/>, but the progress is an indeterminate pulsating, kitt light like animation
    /// </summary>
    Indeterminate,

    /// <summary>
    /// The normal state of the ProgressBar
    /// </summary>
    Normal,

    /// <summary>
    /// same as <see cref="TaskbarItemProgressState.Normal"/>, but the progress is an red background thing to the determinate progress
    /// </summary>
    Error,

    /// <summary>
    /// same as <see cref="TaskbarItemProgressState.Normal"/>, but the progress is an yellow background thing to the determinate progress
    /// </summary>
    Paused
}

/// <summary>
/// Taskbar service and native implementations of showing value/state of progressbars
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public interface ITaskBarService
{
    /// <summary>
    /// sets a state of the progressbar of the window without any value (meaning, non-determinate progress)
    /// </summary>
    /// <param name="state">the state</param>
    void SetTaskBarState(TaskbarItemProgressState state);

    /// <summary>
    /// sets a state of the progressbar of the window with a value (meaning, determinate progress)
    /// </summary>
    /// <param name="state">The state of the progress bar</param>
    /// <param name="value">The value of the progress</param>
    /// <param name="max">The maximum value of the progress</param>
    void SetTaskBarState(TaskbarItemProgressState state, double value, double max);

    /// <summary>
    /// Only sets the progress value without changing the state
    /// </summary>
    /// <param name="value">The value (in percentage) of the progress bar</param>
    /// <param name="max">The maximum value of the progress</param>
    void SetTaskBarProgress(double value, double max);

    /// <summary>
    /// sets a state of the progressbar of the window with a value (meaning, determinate progress), with a max of 100.0
    /// </summary>
    /// <param name="state">The state of the progress bar</param>
    /// <param name="value">The value of the progress</param>
    void SetTaskBarState(TaskbarItemProgressState state, double value) => SetTaskBarState(state, value, 100);

    /// <summary>
    /// Only sets the progress value without changing the state, with a max value of 100.0
    /// </summary>
    /// <param name="value">The value (in percentage) of the progress bar</param>
    void SetTaskBarProgress(double value) => SetTaskBarProgress(value, 100);
}
