namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.GetStatus
{
    //this has no content, rather than auth token(s), which identify the user
    public sealed class Request
    {
    }
}
