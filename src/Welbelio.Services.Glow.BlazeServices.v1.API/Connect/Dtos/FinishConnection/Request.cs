/*
 * Request body for FinishConnection, carrying only a success flag.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.FinishConnection
{
    public class Request
    {
        public bool IsSuccess { get; set; }
    }
}
