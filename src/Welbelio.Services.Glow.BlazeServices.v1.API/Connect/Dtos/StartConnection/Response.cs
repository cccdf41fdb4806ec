/*
 * StartConnection result: a success flag and an operation id string.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.StartConnection
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public string OperationId { get; set; }
    }
}
