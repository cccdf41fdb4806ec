namespace Welbelio.Glow.Lighthouse.Messaging
{
    /// <summary>
    /// Each value equals the number in its name, so (int)Codes.IT404_NOT_FOUND gives 404.
    /// </summary>
    public enum Codes
    {
        // IT2XX codes: confirm/positive codes.
        IT200_ACK = 200,
        IT201_CREATED = 201,

        // IT4XX codes: client errors.
        IT400_BAD_REQUEST = 400,
        IT401_UNAUTHORIZED = 401,
        IT402_NEED_AUTHENTICATION = 402,
        IT403_FORBIDDEN = 403,
        IT404_NOT_FOUND = 404,
        IT409_CONFLICT = 409,

        // IT5XX codes: server errors.
        IT500_INTERNAL_SERVER_ERROR = 500
    }
}
