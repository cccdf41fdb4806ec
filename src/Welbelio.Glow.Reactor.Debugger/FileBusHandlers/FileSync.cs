/*
 * Serves a file from Registry.StaticFileProvider to a Prism entity over the fiber. Requests from
 * any other entity type get 403, unknown or non-existent files get 404, and any exception, such as
 * an unset provider or a fiber that is not a Kaleidoscope Fiber, gets 500. Files up to the cut-off
 * are read whole into FileData; larger ones are registered as an outgoing stream whose StreamInfo
 * is returned, and their bytes flow later through _SendStream.
 */
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.Reactor.Debugger.FileBusHandlers
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static class FileSync
  {
    private const int streamCutOff = 10 * 1024 * 1024; //10MB
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static async Task<FiberMsg?> Handle(IFiber _fiber, Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileRequest req, CancellationToken cancellationToken)
    {
      try
      {
        req.GetEntityId();

        if (req.GetEntityType() != "Prism")
          return new Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileResponse { StatusCode = 403 };

        var fileInfo = Registry.StaticFileProvider.GetFileInfo(req.Filename);
        if (fileInfo == null || !fileInfo.Exists)
          return new Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileResponse { StatusCode = 404 };

        byte[]? fileData = null;

        object? streamInfo = default;
        // The cut-off is 10,485,760 bytes; a file of exactly that size is still sent inline, and
        // one byte more switches to streaming.
        if (fileInfo.Length <= streamCutOff)
        {
          await using (var fs = fileInfo.CreateReadStream())
            fileData = await fs.ReadAllAsync();
        }
        else
        {
          streamInfo = ((Welbelio.Glow.Fiber.Kaleidoscope.Fiber)_fiber).AcceptStream(null, StreamingDirection.Out,
          fileInfo, _SendStream, null, fileInfo.Length);
        }

        
        return new FiberMsgpack {
          Message = new Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileResponse { 
          StatusCode = 200,
          FileData = fileData, 
          StreamInfo = streamInfo,
          },
        };

        // The context argument is ignored; the file is reopened from the captured fileInfo each
        // time the fiber invokes this callback.
        Task _SendStream(object? _ctx_fileInfo, Stream _stream, CancellationToken _ct)
        {

          // The copy runs in the background, so the callback returns at once. Disposing _stream
          // afterwards ends the transfer. The copy observes the stream's token, _ct.
          _ = Task.Run(async () =>
          {
            await using (_stream)
            {
              await using var fs = fileInfo.CreateReadStream();
              await fs.CopyToAsync(_stream, _ct);
            }
          });
          return Task.CompletedTask;
        }
      }
      catch (Exception ex)
      {
        return new Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync.GetFileResponse { StatusCode = 500 };
      }
    }
  }
}
