/*
 * StartConnection input: the calling device's Guid, name, platform, Firebase token and type.
 */
using System;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Connect.Dtos.StartConnection
{
    public class Request
    {
        public Guid DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceFirebaseRegistrationToken { get; set; }
        /// <summary>
        /// Left unset, this is Unknown, the enum's zero value.
        /// </summary>
        public DeviceTypes DeviceType { get; set; }
    }
}
