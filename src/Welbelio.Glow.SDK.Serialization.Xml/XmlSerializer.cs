/*
 * Adapts the .NET XmlSerializer to the SDK's serializer interfaces, turning objects into XML
 * bytes, strings or stream output and reading XML text, bytes or streams back into objects. Each
 * call builds a new System.Xml.Serialization.XmlSerializer for the type involved, so the class
 * keeps no state between calls. Shorter overloads pass their defaults to the fullest overload of
 * their group. Null input gives null or a completed task instead of an exception, and readers are
 * set to ignore DTDs unless the caller supplies reader settings.
 */
using Welbelio.Glow.SDK.Serialization.Abstractions;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Welbelio.Glow.SDK.Serialization.Xml
{
    /// <summary>
    ///     Provides XML serialization and deserialization.
    /// </summary>
    [HideApiDocumentation]
    public sealed class XmlSerializer
        #region Interface implementations

        : IXmlSerializer
        #endregion
    {
        #region ISerializer Interface implementation

        /// <summary>
        /// Returns true for every argument, null included, without looking at its type.
        /// </summary>
        public bool CanSerialize(object obj) => true;

        public byte[] Serialize(object obj)
        {
            return Serialize(obj, null);
        }

        public byte[] Serialize(object obj, object settings)
        {
            if (obj is null)
            {
                return null;
            }

            using MemoryStream ms = new();
            // The serializer is built from the runtime type, so a derived object passed as a base
            // reference is written with its own members.
            System.Xml.Serialization.XmlSerializer xmlser = new(obj.GetType());

            xmlser.Serialize(ms, obj);

            // ToArray copies the bytes written so far, so the result stays valid after the stream
            // is disposed.
            return ms.ToArray();
        }

        public string SerializeToString(object obj)
        {
            return SerializeToString(obj, null);
        }

        public string SerializeToString(object obj, object settings)
        {
            if (obj is null)
            {
                return null;
            }

            using StringWriter sw = new();
            // Same path as the byte overload, but the XML goes to a StringWriter and comes back as
            // text.
            System.Xml.Serialization.XmlSerializer xmlser = new(obj.GetType());

            xmlser.Serialize(sw, obj);

            return sw.ToString();
        }

        public Task SerializeAsync(Stream output, object obj, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
        {
            return SerializeAsync(output, obj, null, leaveStreamOpen, cancellationToken);
        }

        public Task SerializeAsync(Stream output, object obj, object settings, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
        {
            if (output is null || obj is null)
            {
                return Task.CompletedTask;
            }

            System.Xml.Serialization.XmlSerializer xmlser = new(obj.GetType());
            // When leaveStreamOpen is false, the using block disposes the caller's stream once
            // serialization ends.
            if (!leaveStreamOpen)
            {
                using Stream os = output;
                xmlser.Serialize(os, obj);
            }
            else
            {
                xmlser.Serialize(output, obj);
            }

            // The whole document has already been written at this point, so callers awaiting the
            // returned task find the stream filled.
            return Task.CompletedTask;
        }
        #endregion

        #region IDeserializer Interface implementation
        public object Deserialize(string input)
        {
            return Deserialize(input, typeof(object));
        }

        public object Deserialize(string input, Type type)
        {
            return Deserialize(input, type, null);
        }

        public object Deserialize(string input, Type type, object settings)
        {
            if (input is null)
            {
                return null;
            }

            System.Xml.Serialization.XmlSerializer xmlser = new(type);

            using StringReader sr = new(input);

            // Settings of any other type are replaced by defaults that ignore DTDs; caller
            // XmlReaderSettings are used exactly as given, including their own DtdProcessing
            // value.
            XmlReaderSettings xrs = settings as XmlReaderSettings ?? new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Ignore
            };

            using XmlReader xr = XmlReader.Create(sr, xrs);

            return xmlser.Deserialize(xr);
        }

        public T Deserialize<T>(string input)
        {
            // If the input is null and T is a value type such as int, unboxing the null result
            // throws instead of returning a default.
            return (T)Deserialize(input, typeof(T));
        }

        public T Deserialize<T>(string input, object settings)
        {
            return (T)Deserialize(input, typeof(T), settings);
        }

        public ValueTask<object> DeserializeAsync(Stream input, CancellationToken cancellationToken = default)
        {
            return DeserializeAsync(input, typeof(object), cancellationToken);
        }

        public ValueTask<object> DeserializeAsync(Stream input, Type type, CancellationToken cancellationToken = default)
        {
            if (input is null)
            {
                // A default ValueTask<object> is already complete with a null result.
                return new ValueTask<object>();
            }

            System.Xml.Serialization.XmlSerializer xmlser = new(type);

            XmlReaderSettings xrs = new()
            {
                DtdProcessing = DtdProcessing.Ignore
            };

            using XmlReader xr = XmlReader.Create(input, xrs);

            // Parsing happens before this return, so the ValueTask is already complete when the
            // caller gets it.
            return new ValueTask<object>(xmlser.Deserialize(xr));
        }

        public ValueTask<T> DeserializeAsync<T>(Stream input, CancellationToken cancellationToken = default)
        {
            // The inner task is already complete, so reading Result here does not wait.
            return new ValueTask<T>((T)DeserializeAsync(input, typeof(T), cancellationToken).Result);
        }

        public object Deserialize(ReadOnlyMemory<byte> input)
        {
            return Deserialize(input, typeof(object), null);
        }

        public object Deserialize(ReadOnlyMemory<byte> input, Type type)
        {
            return Deserialize(input, type, null);
        }

        public object Deserialize(ReadOnlyMemory<byte> input, Type type, object settings)
        {
            // An empty buffer returns null before any parsing.
            if (input.IsEmpty)
            {
                return null;
            }

            // The bytes are decoded as UTF-8 into a string and read through a StringReader, so the
            // encoding named in the XML declaration does not change how they are decoded.
            System.Xml.Serialization.XmlSerializer xmlser = new(type);

            using StringReader sr = new(Encoding.UTF8.GetString(input.ToArray()));

            XmlReaderSettings xrs = new()
            {
                DtdProcessing = DtdProcessing.Ignore
            };

            using XmlReader xr = XmlReader.Create(sr, xrs);

            return xmlser.Deserialize(xr);
        }

        public T Deserialize<T>(ReadOnlyMemory<byte> input)
        {
            return Deserialize<T>(input, null);
        }

        public T Deserialize<T>(ReadOnlyMemory<byte> input, object settings)
        {
            return (T)Deserialize(input, typeof(T));
        }
        #endregion

        #region encoding helpers
        /// <summary>
        /// Converts with UTF-8 and maps null to null instead of throwing.
        /// </summary>
        private byte[] toBytes(string str)
        {
            if (str is not null)
            {
                return Encoding.UTF8.GetBytes(str);
            }

            return null;
        }

        /// <summary>
        /// Reverses toBytes, with null again mapped to null.
        /// </summary>
        private string toString(byte[] buffer)
        {
            if (buffer is not null)
            {
                return Encoding.UTF8.GetString(buffer);
            }

            return null;
        }
        
        #endregion
    }
}
