/*
 * Writes a PhotonException as four MessagePack values in a row (status code as an int, message,
 * content type, and exception data as a JSON string), and reads them back in the same order to
 * rebuild the exception. A nested resolver hands this formatter out when asked for
 * PhotonException. RegisterResolvers adds that resolver first, followed by the generated resolvers
 * of this assembly and three aliased ones.
 */
extern alias WelbelioGlowSDK;
extern alias HologramDescriptors;
extern alias FireflySrvHost;

using System.Collections.Concurrent;
using System.ComponentModel;
using System.Dynamic;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.MsgPack
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class PhotonExceptionFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.PhotonException>
    {
        public static readonly global::Welbelio.Glow.Base.MsgPack.PhotonExceptionFormatter Instance = new global::Welbelio.Glow.Base.MsgPack.PhotonExceptionFormatter();

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.PhotonException value, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A null exception is written as nil, and Deserialize checks for nil first, so null
            // round-trips.
            if (value == null) { writer.WriteNil(); return; }

            // No array or map header is written, so Serialize and Deserialize must agree on the
            // count and order of values; adding a field means changing both.
            writer.Write((int)value.StatusCode);
            writer.Write(value.Message);
            writer.Write(value.ContentType);
            // A null ExceptionData makes the argument null, which is written as a nil string.
            writer.Write(value.ExceptionData?.ToJSON(false, false, true, false));
        }

        public global::Welbelio.Glow.SDK.PhotonException Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            int statusCode = reader.ReadInt32();
            string message = reader.ReadString();
            string contentType = reader.ReadString();
            // ReadString gives null for a nil string, and the ?. then skips FromJSON, so absent
            // data stays null.
            object exceptionData = reader.ReadString()?.FromJSON();

            // Casting the int back to the enum keeps even values that match no named member, so
            // any status code survives the round trip.
            PhotonException photonException = new PhotonException((Welbelio.Glow.SDK.HttpStatusCode)statusCode, message);
            // Content type and data are attached through chained calls because the constructor
            // takes only status and message.
            photonException.WithContentType(contentType).WithData(exceptionData);
            return photonException;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Resolvers
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void RegisterResolvers()
        {
            Extensions.GeneratedResolvers.RegisterResolver(WelbelioGlowTypeResolver.Instance);
            // The generated resolvers of this part and of Welbelio.Glow.SDK (photons, cookies,
            // form files, ids).
            Extensions.GeneratedResolvers.RegisterResolver(global::MessagePack.GeneratedMessagePackResolver.Instance);
            Extensions.GeneratedResolvers.RegisterResolver(WelbelioGlowSDK::MessagePack.GeneratedMessagePackResolver.Instance);
            // Those of the hologram descriptors and of the Firefly service host's configs.
            Extensions.GeneratedResolvers.RegisterResolver(HologramDescriptors::MessagePack.GeneratedMessagePackResolver.Instance);
            Extensions.GeneratedResolvers.RegisterResolver(FireflySrvHost::MessagePack.GeneratedMessagePackResolver.Instance);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        sealed class WelbelioGlowTypeResolver : global::MessagePack.IFormatterResolver
        {
            public static readonly global::MessagePack.IFormatterResolver Instance = new WelbelioGlowTypeResolver();

            public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
            {
                return FormatterCache<T>.formatter;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            static class FormatterCache<T>
            {
                public static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> formatter;

                static FormatterCache()
                {
                    // For any other T the field stays null, and this resolver offers no formatter
                    // for it.
                    if (typeof(Welbelio.Glow.SDK.PhotonException).IsAssignableFrom(typeof(T)))
                    {
                        formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)(object)global::Welbelio.Glow.Base.MsgPack.PhotonExceptionFormatter.Instance;
                    }
                }
            }
        }
    }
}
