/*
 * Device categories; Unknown comes first, so it is the zero default.
 */
namespace Welbelio.Services.Glow.BlazeServices.v1.API
{
    public enum DeviceTypes
    {
        Unknown,
        Desktop,
        Browser,
        RestAPI,
        Mobile
    }
}
