using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Xunit;

namespace Sdk.Tests;

/// <summary>File results an action returns, put on the response as the Firefly host does (AsContent / AsStream).</summary>
public class FileResultTests
{
    [Fact]
    public void FileContentResult_from_buffer_and_file_name_gets_the_content_type_of_the_name()
    {
        var rsp = PhotonActionResponse.OK.AsContent(new FileContentResult(new byte[] { 1, 2, 3 }, "report.pdf"));

        Assert.Equal("application/pdf", ((PhotonActionResponse)rsp).ContentType);
    }

    [Fact]
    public async Task FileStreamResult_from_stream_sends_that_stream()
    {
        var rsp = (PhotonActionResponse)PhotonActionResponse.OK.AsStream(new FileStreamResult(new MemoryStream(new byte[] { 1, 2, 3 }), "application/pdf"));

        var body = Assert.IsAssignableFrom<Stream>(rsp.BodyStreamId);
        using var copy = new MemoryStream();
        await body.CopyToAsync(copy);
        Assert.Equal([1, 2, 3], copy.ToArray());
    }
}
