using System.Text.Json;
using Microsoft.Extensions.Primitives;
using Welbelio;
using Welbelio.Glow.SDK;
using Xunit;
using JsonSerializer = Welbelio.Glow.SDK.Serialization.Json.JsonSerializer;
using XmlSerializer = Welbelio.Glow.SDK.Serialization.Xml.XmlSerializer;

namespace Sdk.Tests;

/// <summary>Photons and PhotonException through the serializers the programs use.</summary>
public class PhotonSerializationTests
{
    static PhotonSerializationTests() => Welbelio.Glow.Base.MsgPack.Resolvers.RegisterResolvers();

    private static PhotonActionRequest NewRequest()
    {
        var req = new PhotonActionRequest
        {
            PhotonId = PhotonId.Generate(),
            ServiceName = "Example",
            ModuleName = "Greeting",
            ActionName = "Hello",
            OperationID = "op-1",
            Method = Methods.POST,
            FullUrl = "http://127.0.0.1/Greeting/Hello?name=Ann",
            ContentType = "application/json",
            Query = new Dictionary<string, StringValues>(StringComparer.OrdinalIgnoreCase) { ["name"] = "Ann" },
        };
        req.AddHeader("X-Test", new StringValues(["a", "b"]));
        req.WriteBody("{\"text\":\"hi\"}");
        return req;
    }

    private static async Task AssertSameRequest(PhotonActionRequest expected, PhotonActionRequest? actual)
    {
        Assert.NotNull(actual);
        Assert.Equal(expected.PhotonId, actual!.PhotonId);
        Assert.Equal("Example", actual.ServiceName);
        Assert.Equal("Greeting", actual.ModuleName);
        Assert.Equal("Hello", actual.ActionName);
        Assert.Equal("op-1", actual.OperationID);
        Assert.Equal(Methods.POST, actual.Method);
        Assert.Equal(expected.FullUrl, actual.FullUrl);
        Assert.Equal("Ann", ((IPhotonActionRequest)actual).Query["NAME"].ToString());
        Assert.True(actual.TryGetHeaderOrDefault("x-test", out var h));
        Assert.Equal(new[] { "a", "b" }, h.ToArray());
        Assert.Equal("{\"text\":\"hi\"}", await actual.ReadBodyAsUTF8Async());
    }

    private static PhotonActionResponse NewResponse()
    {
        var rsp = PhotonActionResponse.NotFound;
        rsp.PhotonId = PhotonId.Generate();
        rsp.SetBody("no such greeting");
        rsp.SetCookie("session", "s1");
        return rsp;
    }

    private static void AssertSameResponse(PhotonActionResponse expected, PhotonActionResponse? actual)
    {
        Assert.NotNull(actual);
        Assert.Equal(expected.PhotonId, actual!.PhotonId);
        Assert.Equal(HttpStatusCode.NotFound, actual.StatusCode);
        Assert.Equal("text/plain; charset=utf-8", actual.ContentType);
        Assert.Equal("no such greeting", System.Text.Encoding.UTF8.GetString(actual.BodyPayload));
        Assert.Equal("s1", actual.GetCookieValue("session"));
    }

    [Fact]
    public async Task Request_RoundTrips_Through_MsgPack()
    {
        var req = NewRequest();
        await AssertSameRequest(req, req.ToMsgPack().FromMsgPack<PhotonActionRequest>());
    }

    [Fact]
    public void Response_RoundTrips_Through_MsgPack()
    {
        var rsp = NewResponse();
        AssertSameResponse(rsp, rsp.ToMsgPack().FromMsgPack<PhotonActionResponse>());
    }

    [Fact]
    public void PhotonException_RoundTrips_Through_MsgPack()
    {
        var ex = PhotonException.NotFound.WithMessage("greeting missing").WithContentType("application/json").WithData(new { Name = "Ann" });
        var back = ex.ToMsgPack().FromMsgPack<PhotonException>();
        Assert.NotNull(back);
        Assert.Equal(HttpStatusCode.NotFound, back!.StatusCode);
        Assert.Equal("greeting missing", back.Message);
        Assert.Equal("application/json", back.ContentType);
        Assert.Equal("Ann", ((JsonElement)back.ExceptionData!).GetProperty("Name").GetString());
    }

    [Fact]
    public void Response_RoundTrips_Through_Json()
    {
        var json = new JsonSerializer();
        var rsp = NewResponse();
        AssertSameResponse(rsp, json.Deserialize<PhotonActionResponse>(json.SerializeToString(rsp)));
    }

    /// <summary>
    /// A failed action's body is its PhotonException's data, written by the JSON or XML output
    /// serializer (the host's AsJson/AsXml); the caller reads it back as the same model.
    /// </summary>
    [Fact]
    public void PhotonException_Data_RoundTrips_Through_Json_And_Xml()
    {
        var ex = new ModelValidationException(new List<ModelValidationResults.Result>
        {
            new() { Path = "req.Name", Message = "The Name field is required.", MemberNames = ["Name"] },
        });
        Assert.Equal(HttpStatusCode.BadRequest, ex.StatusCode);

        var json = new JsonSerializer();
        var xml = new XmlSerializer();
        foreach (var back in new[]
                 {
                     json.Deserialize<ModelValidationResults>(json.Serialize(ex.ExceptionData!)),
                     xml.Deserialize<ModelValidationResults>(xml.Serialize(ex.ExceptionData!)),
                 })
        {
            Assert.False(back!.IsValid);
            var error = Assert.Single(back.Errors!);
            Assert.Equal("req.Name", error.Path);
            Assert.Equal("The Name field is required.", error.Message);
            Assert.Equal(["Name"], error.MemberNames!);
        }
    }
}
