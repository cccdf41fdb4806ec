/*
 * SignChallenge result: a success flag, a message, and the signature as raw bytes.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.LighthouseAuth.v1.Dtos.SignChallenge
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public byte[] Signature { get; set; }
    }
}
