/*
 * Exception carrying an HTTP status code and a response model beside the message. The generic
 * subclass re-declares Response as TResp, so the same model is reachable as object through the
 * base type. Constructors are internal.
 */
using System;
using System.Net;

namespace Welbelio.Glow.SDK.Client.REST;

public class RestException : Exception
{
  public HttpStatusCode StatusCode { get; }

  public object? Response { get; }

  internal RestException( HttpStatusCode statusCode, string message, object? model ) : base( message )
  {
    StatusCode = statusCode;
    Response   = model;
  }
}

public sealed class RestException<TResp> : RestException
{
  new public TResp Response { get; }

  internal RestException( HttpStatusCode statusCode, string message, TResp model ) : base( statusCode,
                                                                                            message,
                                                                                            model )
  {
    Response = model;
  }
}
