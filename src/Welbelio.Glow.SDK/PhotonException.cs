namespace Welbelio.Glow.SDK;

/// <summary>
/// What a caller sees of an exception raised by an action: the HTTP status it maps to, its
/// message and optional data (with the data's content type).
/// </summary>
public interface IPhotonException
{
    HttpStatusCode StatusCode { get; }
    string Message { get; }
    string? StackTrace { get; }
    string? ContentType { get; }
    object? ExceptionData { get; }
}

/// <summary>
/// Exception that maps to an HTTP status code; thrown by actions and returned in ResultOf error
/// slots. The With* methods change this instance and return it, so a static helper such as
/// PhotonException.NotFound (a new instance on each access) can be completed inline.
/// </summary>
[Serializable]
[SafeType]
public class PhotonException : Exception, IPhotonException
{
    private string? _message;

    public HttpStatusCode StatusCode { get; set; }
    public string? ContentType { get; set; }
    public object? ExceptionData { get; set; }

    public override string Message => _message ?? base.Message;

    public PhotonException(HttpStatusCode statusCode) : base(statusCode.ToString())
    {
        StatusCode = statusCode;
    }

    public PhotonException(HttpStatusCode statusCode, string? message) : base(message ?? statusCode.ToString())
    {
        StatusCode = statusCode;
    }

    public PhotonException(HttpStatusCode statusCode, string? message, Exception? innerException) : base(message ?? statusCode.ToString(), innerException)
    {
        StatusCode = statusCode;
    }

    public PhotonException(HttpStatusCode statusCode, string? message, object? data) : base(message ?? statusCode.ToString())
    {
        StatusCode = statusCode;
        ExceptionData = data;
    }

    public static PhotonException BadRequest => new(HttpStatusCode.BadRequest);
    public static PhotonException Forbidden => new(HttpStatusCode.Forbidden);
    public static PhotonException NotFound => new(HttpStatusCode.NotFound);
    public static PhotonException ExpectationFailed => new(HttpStatusCode.ExpectationFailed);
    public static PhotonException InternalServerError => new(HttpStatusCode.InternalServerError);
    public static PhotonException BadGateway => new(HttpStatusCode.BadGateway);

    /// <summary>
    /// A PhotonException is returned as it is; any other exception is wrapped as a 500 that keeps
    /// its message and holds it as the inner exception.
    /// </summary>
    public static PhotonException? FromException(Exception? exception)
    {
        if (exception is null)
            return null;
        return exception as PhotonException ?? new PhotonException(HttpStatusCode.InternalServerError, exception.Message, exception);
    }

    public PhotonException WithMessage(string? message)
    {
        _message = message;
        return this;
    }

    public PhotonException WithData(object? data)
    {
        ExceptionData = data;
        return this;
    }

    public PhotonException WithContentType(string? contentType)
    {
        ContentType = contentType;
        return this;
    }
}

/// <summary>
/// PhotonException whose data has a known type.
/// </summary>
[Serializable]
[SafeType]
public class PhotonException<T> : PhotonException
{
    public new T? ExceptionData
    {
        get => base.ExceptionData is T data ? data : default;
        set => base.ExceptionData = value;
    }

    public PhotonException(HttpStatusCode statusCode) : base(statusCode)
    {
    }

    public PhotonException(HttpStatusCode statusCode, string? message) : base(statusCode, message)
    {
    }
}

/// <summary>
/// An exception raised by a remote entity (another service) while serving a call. It carries the
/// remote entity's id and type; its status, data and content type come from the remote exception
/// when there is one.
/// </summary>
[Serializable]
[SafeType]
public class PhotonRemoteException : PhotonException
{
    public string? EntityId { get; }
    public string? EntityType { get; }

    public PhotonRemoteException(string? EntityId, string? EntityType, string? Message, PhotonException? InnerException)
        : this(EntityId, EntityType, InnerException?.StatusCode ?? HttpStatusCode.BadGateway, Message, InnerException)
    {
    }

    public PhotonRemoteException(string? EntityId, string? EntityType, HttpStatusCode statusCode, string? Message, PhotonException? InnerException = null)
        : base(statusCode, Message, InnerException)
    {
        this.EntityId = EntityId;
        this.EntityType = EntityType;
        ExceptionData = InnerException?.ExceptionData;
        ContentType = InnerException?.ContentType;
    }
}
