/*
 * Result of FinishConnection: a success flag plus a text message.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.FinishConnection
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
