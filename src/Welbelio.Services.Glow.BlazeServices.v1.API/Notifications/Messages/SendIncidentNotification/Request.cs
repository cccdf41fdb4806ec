using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Messages.SendIncidentNotification
{
    public class Request
    {
        [Flags]
        public enum eFlags
        {
            None = 0
        }

        /// <summary>
        /// Nested eFlags enums shadow the outer one, so each Flags property uses its own class's
        /// enum.
        /// </summary>
        public class UserTargetDescriptor
        {
            [Flags]
            public enum eFlags
            {
                None = 0,
                /// <summary>
                /// Bit 0; later flags take further bits so values can combine.
                /// </summary>
                EmailNotificationsEnabled = 1 << 0,
            }

            //targeting a user ("publishing to a user's topic")
            public Guid? UserId { get; set; }
            public eFlags Flags { get; set; } = eFlags.None;
            [MaxLength(512)] public string NotificationChannelToken { get; set; }

            public class DeviceTargetDescriptor
            {
                [Flags]
                public enum eFlags
                {
                    None = 0
                }

                //Targeting a specific device ("sending to device token"), by Glow Device Id (user-independed)
                public Guid DeviceId { get; set; }
                [MaxLength(512)] public string NotificationChannelToken { get; set; }
                //Targeting a specific device ("sending to device token"), by Firebase Device Token (user-independed). Can be null and GUID token is also specified
                [MaxLength(1024)] public string FirebaseToken { get; set; } 
                public eFlags Flags { get; set; } = eFlags.None;
            }

            /// <summary>
            /// Not Required; null and empty lists both pass validation.
            /// </summary>
            public List<DeviceTargetDescriptor> DeviceTargets { get; set; } //each device target is "sent to an individual device" (topic per device, or direct (non-topic) messages, if they don't support subscribing to topics)
        }

        /// <summary>
        /// At most 256 characters; not Required, so null passes.
        /// </summary>
        [MaxLength(256)]
        public string GlobalId { get; set; }

        public eFlags Flags { get; set; } = eFlags.None;
        /// <summary>
        /// No attribute bounds the count; Response defines TooManyTargets for that.
        /// </summary>
        public List<UserTargetDescriptor> Targets { get; set; } //each user target is "sent to a user's public topic, to receive message on all channels, including the "silent channel"  

        [MaxLength(1024)] public string Title { get; set; }
        [MaxLength(2048)] public string Body { get; set; }

        /// <summary>
        /// Free-form pairs; no attribute limits count or lengths.
        /// </summary>
        public Dictionary<string, string> Data { get; set; }
    }
}
