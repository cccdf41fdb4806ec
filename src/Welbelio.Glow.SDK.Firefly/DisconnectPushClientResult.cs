/*
 * Reports how a push-client disconnect went: a success flag, a code naming the outcome, and an
 * optional message.
 */
namespace Welbelio.Glow.SDK.Firefly;

public struct DisconnectPushClientResult {
    public enum ResultCodes {
        Success, UnknownError, RequestDeliveryFailed, ClientNotFound, NoPushServiceAvailable
    }

    public bool IsSuccess { get; set; }
    public ResultCodes ResultCode { get; set; }
    public string? Message { get; set; }
}
