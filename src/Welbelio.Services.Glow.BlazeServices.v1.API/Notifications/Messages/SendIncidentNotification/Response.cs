namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.Notifications.Messages.SendIncidentNotification
{
    public class Response
    {
        /// <summary>
        /// Values are explicit integers; keep them fixed, since callers may compare the numeric
        /// code.
        /// </summary>
        public enum eResultCodes
        {
            Success = 0,

            //handling arbitrary limits, to not let users send 10000000000000000 messages at once
            TooManyTargets = 1,

            //handling arbitrary limits, to not let users send 10000000000000000 messages at once in a period of time
            QuotaExceeded = 2
        }

        public eResultCodes ResultCode { get; set; }
    }
}
