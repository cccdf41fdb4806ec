/*
 * RefreshToken result: a success flag, a token string, a username and an Expires DateTime.
 */
using System;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.RefreshToken
{
    public class Response
    {
        public bool IsSuccess { get; set; }
        public string Token { get; set; }
        public string Username { get; set; }
        public DateTime Expires { get; set; }
    }
}
