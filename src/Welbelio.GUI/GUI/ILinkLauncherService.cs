namespace Welbelio.GUI;

/// <summary>
/// Provides methods to launches urls on the default browser, or email client or else
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public interface ILinkLauncherService
{
    /// <summary>
    /// Launches an url on the system
    /// </summary>
    /// <param name="url">the endpoint of the url, can be a website, email, telephone number etc</param>
    /// <returns>true on success, false on failure</returns>
    Task<bool> LaunchUrl(string url);
}
