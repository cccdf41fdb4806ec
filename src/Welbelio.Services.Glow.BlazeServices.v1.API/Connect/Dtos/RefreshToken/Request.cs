/*
 * RefreshToken input: the device's Guid and its Firebase registration token.
 */
using System;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.RefreshToken
{
    public class Request
    {
        public Guid DeviceId { get; set; }
        public string DeviceFirebaseRegistrationToken { get; set; }
    }
}
