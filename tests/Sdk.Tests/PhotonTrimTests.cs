using Welbelio.Glow.SDK;
using Xunit;

namespace Sdk.Tests;

public class PhotonTrimTests
{
    [Fact]
    public void Header_set_after_Trim_reaches_the_photon()
    {
        var req = new PhotonActionRequest();
        IPhoton photon = req;
        Assert.Empty(photon.Headers);
        // An empty header map goes back to the pool.
        req.Trim();

        photon.Headers["X-Ann"] = "1";

        Assert.True(req.TryGetHeaderOrDefault("X-Ann", out var value));
        Assert.Equal("1", value.ToString());
    }
}
