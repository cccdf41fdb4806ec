/*
 * Interceptor stage identifiers, rising from BeforeSendWebRequest through GotHttpResponse to
 * DeserializedResponse, with NONE as zero.
 */
namespace Welbelio.Glow.SDK.Client.REST;

public enum InterceptSignals
{
  NONE                  = 000,
  BeforeSendWebRequest  = 999,
  GotHttpResponse       = 1001,
  DeserializedResponse  = 1100,
}
