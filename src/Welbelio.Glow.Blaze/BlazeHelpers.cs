using Welbelio.Glow.Base.GUI;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Blaze;

public static class BlazeHelpers
{
    public static async Task ResetNavigation(IBreadcrumbService BreadcrumbService)
    {
        // Reset breadcrumbs
        BreadcrumbService.Clear();

        // Reset QuantumSpace (notify RPC services that they are truly out)
        var oldQSpace = Interlocked.Exchange(ref Registry.qSpaceChannel, null);

        if (oldQSpace != null)
        {
            try
            {
                // The handlers are detached before disposal, so messages that arrive while it
                // shuts down no longer reach the page.
                oldQSpace.OnMessageReceived = null;
                oldQSpace.OnRequestReceived = null;
                await oldQSpace.DisposeAsyncSafe();
            }
            catch { }
        }

        Registry.qSpaceName = null;
        Registry.qSpaceId = 0;
        Registry.qSpaceChannel = null;

    }

    public static string EncodeBlazeUrlForClipboard(string url)
    {
        // Replace base host with "blaze://" to be caught by this app when navigated from the URL
        // This app is the registered handler for blaze:// links

        url = url?.RemoveStart("http://0.0.0.0")?.RemoveStart("http://localhost")?.TrimStart('/');

        url = $"blaze://{url}";
        return url;
    }

    public static string DecodeBlazeUrlFromClipboard(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return null;
        }

        if (!url.StartsWith("blaze://"))
        {
            throw new("Invalid url");
        }

        url = url?.RemoveStart("blaze://")?.TrimStart('/');

        url = $"http://localhost/{url}";

        return url;
    }
}
