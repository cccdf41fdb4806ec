using System;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.GetStatus
{
    
        //if Success and IsFinished and Token is set to a value we are in the touchless pairing scenario      
    public sealed class Response
    {
        public bool IsSuccess { get; set; }
        public bool IsFinished { get; set; }
        /// <summary>
        /// Nullable, so a status without a user serializes as null rather than an empty Guid.
        /// </summary>
        public Guid? UserId { get; set; }

        public string Token { get; set; }
        public string Username { get; set; }
        public DateTime Expires { get; set; }
    }
}
