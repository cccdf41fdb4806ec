/*
 * Wraps the MessagePack library behind IMsgPackSerializer. Every serialize and deserialize
 * overload forwards to the static MessagePackSerializer. It passes the caller's settings when they
 * are a MessagePackSerializerOptions and DefaultOptions otherwise. Two option sets are built once
 * from a shared base, and each has a private resolver that tries a fixed chain of library
 * resolvers and caches the first formatter found for each type. Null objects, null streams and
 * empty buffers return null or default without reaching the library, and the async serialize
 * methods dispose the output stream unless leaveStreamOpen is set.
 */
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading;
global using System.Threading.Tasks;
global using MessagePack;
global using MessagePack.Formatters;
global using MessagePack.Resolvers;
global using Welbelio.Glow.SDK.Serialization.Abstractions;

namespace Welbelio.Glow.SDK.Serialization.MsgPack;

[HideApiDocumentation]
public sealed class MsgPackSerializer : IMsgPackSerializer
{
    /// <summary>
    /// Shared base for both option sets: assembly versions are left out of type names written by
    /// typeless formatting, and object graphs nested deeper than 500 levels are rejected.
    /// </summary>
    private static MessagePackSerializerOptions options_base = MessagePackSerializerOptions.Standard
                .WithOmitAssemblyVersion(true)
                .WithSecurity(MessagePackSecurity.TrustedData.WithMaximumObjectGraphDepth(500));
    /// <summary>
    /// Static field initializers run in text order, so options_base is already built when these two
    /// derive from it; placing them above it would call WithResolver on null.
    /// </summary>
    private static MessagePackSerializerOptions options_mapIndex = options_base.WithResolver(CustomResolver_MapIndex.Instance);
    private static MessagePackSerializerOptions options_mapString = options_base.WithResolver(CustomResolver_MapString.Instance);

    /// <summary>
    /// Resolves formatters by walking the resolvers list in the order the static constructor fills
    /// it. The first resolver that returns a non-null formatter for T wins, so earlier entries take
    /// priority; NativeDateTimeResolver answers for DateTime before BuiltinResolver is asked.
    /// </summary>
    private sealed class CustomResolver_MapString : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new CustomResolver_MapString();

        private static readonly List<IFormatterResolver> resolvers = [];

        static CustomResolver_MapString()
        {
            // Each entry is added in its own try, so a failure reading one Instance still lets the
            // remaining resolvers register; the list order is the lookup order.
            try { resolvers.Add(NativeDateTimeResolver.Instance); } catch { }
            try { resolvers.Add(BuiltinResolver.Instance); } catch { }
            try { resolvers.Add(AttributeFormatterResolver.Instance); } catch { }
            try { resolvers.Add(DynamicEnumResolver.Instance); } catch { }
            try { resolvers.Add(DynamicGenericResolver.Instance); } catch { }
            try { resolvers.Add(DynamicUnionResolver.Instance); } catch { }
            try { resolvers.Add(DynamicObjectResolver.Instance); } catch { }
            try { resolvers.Add(DynamicContractlessObjectResolver.Instance); } catch { }
            try { resolvers.Add(TypelessObjectResolver.Instance); } catch { }
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            // Reads the per-T static cache, so the resolver chain is walked at most once per type
            // for the lifetime of the process.
            return FormatterCache<T>.formatter;
        }

        /// <summary>
        /// The runtime creates one copy of this generic static class per T and runs its static
        /// constructor once, which gives a per-type cache without explicit locking.
        /// </summary>
        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> formatter;

            static FormatterCache()
            {
                // Throwing from a static constructor makes this access and every later access to
                // FormatterCache<System.Type> fail with a TypeInitializationException, so Type
                // values are never formatted through this resolver.
                if (typeof(T) == typeof(System.Type))
                {
                    throw new Exception("System.Type deserialization/serialization is not allowed");
                }

                // Declared object goes straight to TypelessObjectResolver and skips the chain
                // below; that formatter writes the runtime type name with the value so the
                // concrete type can be rebuilt when reading.
                if (typeof(T) == typeof(object))
                {
                    formatter = TypelessObjectResolver.Instance.GetFormatter<T>();
                    return;
                }

                // If every resolver returns null or throws, the loop ends and formatter keeps its
                // default of null.
                foreach (var resolver in resolvers)
                {
                    try
                    {
                        var f = resolver.GetFormatter<T>();
                        if (f != null)
                        {
                            formatter = f;
                            return;
                        }
                    }
                    catch (Exception)
                    { //Catch this much. This is to ignore any errors that may occure

                    }
                }

            }
        }

    }

    /// <summary>
    /// Uses the same resolver list, order, Type guard and object routing as
    /// CustomResolver_MapString, but has its own per-T cache; edits to one class do not carry over
    /// to the other.
    /// </summary>
    private sealed class CustomResolver_MapIndex : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new CustomResolver_MapIndex();

        private static readonly List<IFormatterResolver> resolvers = [];

        static CustomResolver_MapIndex()
        {
            try { resolvers.Add(NativeDateTimeResolver.Instance); } catch { }
            try { resolvers.Add(BuiltinResolver.Instance); } catch { }
            try { resolvers.Add(AttributeFormatterResolver.Instance); } catch { }
            try { resolvers.Add(DynamicEnumResolver.Instance); } catch { }
            try { resolvers.Add(DynamicGenericResolver.Instance); } catch { }
            try { resolvers.Add(DynamicUnionResolver.Instance); } catch { }
            try { resolvers.Add(DynamicObjectResolver.Instance); } catch { }
            try { resolvers.Add(DynamicContractlessObjectResolver.Instance); } catch { }
            try { resolvers.Add(TypelessObjectResolver.Instance); } catch { }
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.formatter;
        }

        private static class FormatterCache<T>
        {
            public static readonly IMessagePackFormatter<T> formatter;

            static FormatterCache()
            {
                if (typeof(T) == typeof(System.Type))
                {
                    throw new Exception("System.Type deserialization/serialization is not allowed");
                }

                if (typeof(T) == typeof(object))
                {
                    formatter = TypelessObjectResolver.Instance.GetFormatter<T>();
                    return;
                }

                foreach (var resolver in resolvers)
                {
                    try
                    {
                        var f = resolver.GetFormatter<T>();
                        if (f != null)
                        {
                            formatter = f;
                            return;
                        }
                    }
                    catch (Exception)
                    { //Catch this much. This is to ignore any errors that may occure

                    }
                }

            }
        }

    }

    /// <summary>
    /// Public mutable field, used whenever settings is not a MessagePackSerializerOptions; the
    /// async deserialize methods and the SerializeAsync overload without settings always use it.
    /// </summary>
    public MessagePackSerializerOptions DefaultOptions = options_mapString;

    public bool CanSerialize(object obj)
    {
        return true;
    }

    public byte[]? Serialize(object obj)
    {
        return Serialize(obj, null);
    }
    public byte[]? Serialize(object obj, object? settings)
    {
        // A null object yields null rather than a MessagePack nil payload.
        if (obj is null)
        {
            return null;
        }

        // The runtime type selects the formatter, so a derived object held in a base-typed
        // variable is written with the derived type's formatter.
        return MessagePackSerializer.Serialize(obj.GetType(), obj, settings as MessagePackSerializerOptions ?? DefaultOptions);
    }
    public byte[]? Serialize(object obj, System.Type type, object? settings)
    {
        if (obj is null)
        {
            return null;
        }

        // The caller's type selects the formatter instead of obj.GetType().
        return MessagePackSerializer.Serialize(type, obj, settings as MessagePackSerializerOptions ?? DefaultOptions);
    }
    public byte[]? Serialize2<T>(T obj)
    {
        return Serialize2(obj, null);
    }
    public byte[]? Serialize2<T>(T obj, object? settings)
    {
        if (obj is null)
        {
            return null;
        }

        // Uses the static type T, unlike Serialize(object), which uses the runtime type.
        return MessagePackSerializer.Serialize(obj, settings as MessagePackSerializerOptions ?? DefaultOptions);
    }

    public async Task SerializeAsync(Stream output, object obj, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
    {
        if (output is null || obj is null)
        {
            return;
        }

        // Without leaveStreamOpen, the using block disposes the stream after writing, even when
        // serialization throws, so the caller must not reuse it.
        if (leaveStreamOpen)
        {
            await MessagePackSerializer.SerializeAsync(obj.GetType(), output, obj, DefaultOptions, cancellationToken);
        }
        else
        {
            using (output)
            {
                await MessagePackSerializer.SerializeAsync(obj.GetType(), output, obj, DefaultOptions, cancellationToken);
            }
        }
    }

    public async Task SerializeAsync(Stream output, object obj, object settings, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
    {
        if (output is null || obj is null)
        {
            return;
        }

        if (leaveStreamOpen)
        {
            // Settings that are not MessagePackSerializerOptions, including null, fall back to
            // DefaultOptions.
            await MessagePackSerializer.SerializeAsync(obj.GetType(), output, obj, settings as MessagePackSerializerOptions ?? DefaultOptions, cancellationToken);
        }
        else
        {
            using (output)
            {
                await MessagePackSerializer.SerializeAsync(obj.GetType(), output, obj, settings as MessagePackSerializerOptions ?? DefaultOptions, cancellationToken);
            }
        }
    }

    public ValueTask<object?> DeserializeAsync(Stream input, CancellationToken cancellationToken = default)
    {
        // Reading as object sends the data through the typeless formatter that the resolvers pick
        // for object when DefaultOptions uses them.
        return DeserializeAsync(input, typeof(object), cancellationToken);
    }
    public ValueTask<object?> DeserializeAsync(Stream input, System.Type type, CancellationToken cancellationToken = default)
    {
        if (input is null)
        {
            // A null stream gives an already completed ValueTask whose result is null.
            return default;
        }

        return MessagePackSerializer.DeserializeAsync(type, input, DefaultOptions, cancellationToken);
    }

    public ValueTask<T?> DeserializeAsync<T>(Stream input, CancellationToken cancellationToken = default)
    {
        if (input is null)
        {
            return default;
        }

        return MessagePackSerializer.DeserializeAsync<T>(input, DefaultOptions, cancellationToken);
    }

    public object? Deserialize(ReadOnlyMemory<byte> input)
    {
        return Deserialize(input, typeof(object), null);
    }
    public object? Deserialize(ReadOnlyMemory<byte> input, System.Type type)
    {
        return Deserialize(input, type, null);
    }
    public object? Deserialize(ReadOnlyMemory<byte> input, System.Type type, object? settings)
    {
        // An empty buffer returns null without reading; a non-empty buffer that is not valid
        // MessagePack is passed on to the library.
        if (input.IsEmpty)
        {
            return default;
        }

        return MessagePackSerializer.Deserialize(type, input, settings as MessagePackSerializerOptions ?? DefaultOptions);
    }

    public T? Deserialize<T>(ReadOnlyMemory<byte> input)
    {
        return Deserialize<T>(input, null);
    }
    public T? Deserialize<T>(ReadOnlyMemory<byte> input, object? settings)
    {
        if (input.IsEmpty)
        {
            // Empty input yields default(T), so for a value type such as int the result is 0, not
            // null.
            return default;
        }

        return MessagePackSerializer.Deserialize<T>(input, settings as MessagePackSerializerOptions ?? DefaultOptions);
    }

    public string FromMsgPackToJson(ReadOnlyMemory<byte> buffer)
    {

#pragma warning disable RS0030 // Do not use banned APIs
        // Converts the raw bytes to JSON text with the library's own reader, independently of
        // DefaultOptions.
        return MessagePackSerializer.ConvertToJson(buffer);
#pragma warning restore RS0030 // Do not use banned APIs

    }

}
