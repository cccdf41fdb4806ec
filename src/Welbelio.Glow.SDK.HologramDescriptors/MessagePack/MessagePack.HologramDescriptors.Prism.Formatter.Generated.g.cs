#pragma warning disable 219
#pragma warning disable 168

namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class Welbelio
        {
            internal partial class Glow
            {
                internal partial class SDK
                {
                    internal partial class HologramDescriptors
                    {
                        internal partial class Prism
                        {
                            internal sealed partial class SchemaFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema>
                            {

                                static global::System.ReadOnlySpan<byte> GetSpan_Services() => new byte[1 + 8] { 168, 83, 101, 114, 118, 105, 99, 101, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_UrlRewriteRules() => new byte[1 + 15] { 175, 85, 114, 108, 82, 101, 119, 114, 105, 116, 101, 82, 117, 108, 101, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Flags() => new byte[1 + 6] { 166, 101, 70, 108, 97, 103, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_DefaultService() => new byte[1 + 14] { 174, 68, 101, 102, 97, 117, 108, 116, 83, 101, 114, 118, 105, 99, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ReverseProxyJson() => new byte[1 + 16] { 176, 82, 101, 118, 101, 114, 115, 101, 80, 114, 111, 120, 121, 74, 115, 111, 110 };
                            }

                            internal sealed partial class ModuleDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ModuleDescriptor>
                            {
                                readonly global::MessagePack.Formatters.StringInterningFormatter __NameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                            }

                            internal sealed class RestRouteFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>
                            {
                                readonly global::MessagePack.Formatters.StringInterningFormatter __ServiceNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                readonly global::MessagePack.Formatters.StringInterningFormatter __ModuleNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                readonly global::MessagePack.Formatters.StringInterningFormatter __ActionNameCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                readonly global::MessagePack.Formatters.StringInterningFormatter __AbsoluteRouteCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                readonly global::MessagePack.Formatters.StringInterningFormatter __RateLimitPolicyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                static global::System.ReadOnlySpan<byte> GetSpan_ServiceName() => new byte[1 + 11] { 171, 83, 101, 114, 118, 105, 99, 101, 78, 97, 109, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ModuleName() => new byte[1 + 10] { 170, 77, 111, 100, 117, 108, 101, 78, 97, 109, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ActionName() => new byte[1 + 10] { 170, 65, 99, 116, 105, 111, 110, 78, 97, 109, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Timeout() => new byte[1 + 7] { 167, 84, 105, 109, 101, 111, 117, 116 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Retries() => new byte[1 + 7] { 167, 82, 101, 116, 114, 105, 101, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Flags() => new byte[1 + 5] { 165, 70, 108, 97, 103, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_AbsoluteRoute() => new byte[1 + 13] { 173, 65, 98, 115, 111, 108, 117, 116, 101, 82, 111, 117, 116, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Method() => new byte[1 + 6] { 166, 77, 101, 116, 104, 111, 100 };
                                static global::System.ReadOnlySpan<byte> GetSpan_MaxClientLogs() => new byte[1 + 13] { 173, 77, 97, 120, 67, 108, 105, 101, 110, 116, 76, 111, 103, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Aliases() => new byte[1 + 7] { 167, 65, 108, 105, 97, 115, 101, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_RequestSizeLimit() => new byte[1 + 16] { 176, 82, 101, 113, 117, 101, 115, 116, 83, 105, 122, 101, 76, 105, 109, 105, 116 };
                                static global::System.ReadOnlySpan<byte> GetSpan_RateLimitPolicy() => new byte[1 + 15] { 175, 82, 97, 116, 101, 76, 105, 109, 105, 116, 80, 111, 108, 105, 99, 121 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ResponseCompressionPolicy() => new byte[1 + 25] { 185, 82, 101, 115, 112, 111, 110, 115, 101, 67, 111, 109, 112, 114, 101, 115, 115, 105, 111, 110, 80, 111, 108, 105, 99, 121 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ServiceTags() => new byte[1 + 11] { 171, 83, 101, 114, 118, 105, 99, 101, 84, 97, 103, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Security() => new byte[1 + 8] { 168, 83, 101, 99, 117, 114, 105, 116, 121 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Parameters() => new byte[1 + 10] { 170, 80, 97, 114, 97, 109, 101, 116, 101, 114, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_Documentation() => new byte[1 + 13] { 173, 68, 111, 99, 117, 109, 101, 110, 116, 97, 116, 105, 111, 110 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value is null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteMapHeader(17);
                                    writer.WriteRaw(GetSpan_ServiceName());
                                    __ServiceNameCustomFormatter__.Serialize(ref writer, value.ServiceName, options);
                                    writer.WriteRaw(GetSpan_ModuleName());
                                    __ModuleNameCustomFormatter__.Serialize(ref writer, value.ModuleName, options);
                                    writer.WriteRaw(GetSpan_ActionName());
                                    __ActionNameCustomFormatter__.Serialize(ref writer, value.ActionName, options);
                                    writer.WriteRaw(GetSpan_Timeout());
                                    writer.Write(value.Timeout);
                                    writer.WriteRaw(GetSpan_Retries());
                                    writer.Write(value.Retries);
                                    writer.WriteRaw(GetSpan_Flags());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags>(formatterResolver).Serialize(ref writer, value.Flags, options);
                                    writer.WriteRaw(GetSpan_AbsoluteRoute());
                                    __AbsoluteRouteCustomFormatter__.Serialize(ref writer, value.AbsoluteRoute, options);
                                    writer.WriteRaw(GetSpan_Method());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Methods>(formatterResolver).Serialize(ref writer, value.Method, options);
                                    writer.WriteRaw(GetSpan_MaxClientLogs());
                                    writer.Write(value.MaxClientLogs);
                                    writer.WriteRaw(GetSpan_Aliases());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>(formatterResolver).Serialize(ref writer, value.Aliases, options);
                                    writer.WriteRaw(GetSpan_RequestSizeLimit());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<long?>(formatterResolver).Serialize(ref writer, value.RequestSizeLimit, options);
                                    writer.WriteRaw(GetSpan_RateLimitPolicy());
                                    __RateLimitPolicyCustomFormatter__.Serialize(ref writer, value.RateLimitPolicy, options);
                                    writer.WriteRaw(GetSpan_ResponseCompressionPolicy());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy>(formatterResolver).Serialize(ref writer, value.ResponseCompressionPolicy, options);
                                    writer.WriteRaw(GetSpan_ServiceTags());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Serialize(ref writer, value.ServiceTags, options);
                                    writer.WriteRaw(GetSpan_Security());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor>(formatterResolver).Serialize(ref writer, value.Security, options);
                                    writer.WriteRaw(GetSpan_Parameters());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor>>(formatterResolver).Serialize(ref writer, value.Parameters, options);
                                    writer.WriteRaw(GetSpan_Documentation());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor>(formatterResolver).Serialize(ref writer, value.Documentation, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            case 5:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495655676998UL)
                                                {
                                                    ____result.Flags = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute.ActionFlags>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 6:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 110429656606029UL)
                                                {
                                                    ____result.Method = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Methods>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 7:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 32780218601924948UL:
                                                        ____result.Timeout = reader.ReadInt32();
                                                        continue;
                                                    case 32481125887927634UL:
                                                        ____result.Retries = reader.ReadInt32();
                                                        continue;
                                                    case 32481168551668801UL:
                                                        ____result.Aliases = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<string>>(formatterResolver).Deserialize(ref reader, options);
                                                        continue;
                                                }
                                                break;
                                            case 8:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 8751735916204352851UL)
                                                {
                                                    ____result.Security = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionSecurityDescriptor>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 10:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 7011653186362830669UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 25965UL)
                                                        {
                                                            ____result.ModuleName = __ModuleNameCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                    case 7011663094652101441UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 25965UL)
                                                        {
                                                            ____result.ActionName = __ActionNameCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                    case 7310579615589884240UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 29554UL)
                                                        {
                                                            ____result.Parameters = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ActionParameterDescriptor>>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                }
                                                break;
                                            case 11:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 5649030612216079699UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 6647137UL)
                                                        {
                                                            ____result.ServiceName = __ServiceNameCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                    case 6081376176443647315UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7563105UL)
                                                        {
                                                            ____result.ServiceTags = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                }
                                                break;
                                            case 13:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 7310597203715908161UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 435745550162UL)
                                                        {
                                                            ____result.AbsoluteRoute = __AbsoluteRouteCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                    case 7954880230529196365UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495656586356UL)
                                                        {
                                                            ____result.MaxClientLogs = reader.ReadInt32();
                                                            continue;
                                                        }
                                                        break;
                                                    case 8389754676633104196UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 474315584609UL)
                                                        {
                                                            ____result.Documentation = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.DocumentationDescriptor>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                }
                                                break;
                                            case 15:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RateLimitPolicy().Slice(1)))
                                                {
                                                    ____result.RateLimitPolicy = __RateLimitPolicyCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 16:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_RequestSizeLimit().Slice(1)))
                                                {
                                                    ____result.RequestSizeLimit = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<long?>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 25:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ResponseCompressionPolicy().Slice(1)))
                                                {
                                                    ____result.ResponseCompressionPolicy = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        reader.Skip();
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed class ResponseCompressionPolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy>
                            {

                                static global::System.ReadOnlySpan<byte> GetSpan_Enabled() => new byte[1 + 7] { 167, 69, 110, 97, 98, 108, 101, 100 };
                                static global::System.ReadOnlySpan<byte> GetSpan_EnableForHttps() => new byte[1 + 14] { 174, 69, 110, 97, 98, 108, 101, 70, 111, 114, 72, 116, 116, 112, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_MimeTypes() => new byte[1 + 9] { 169, 77, 105, 109, 101, 84, 121, 112, 101, 115 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ExcludedMimeTypes() => new byte[1 + 17] { 177, 69, 120, 99, 108, 117, 100, 101, 100, 77, 105, 109, 101, 84, 121, 112, 101, 115 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value is null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteMapHeader(4);
                                    writer.WriteRaw(GetSpan_Enabled());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Serialize(ref writer, value.Enabled, options);
                                    writer.WriteRaw(GetSpan_EnableForHttps());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Serialize(ref writer, value.EnableForHttps, options);
                                    writer.WriteRaw(GetSpan_MimeTypes());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Serialize(ref writer, value.MimeTypes, options);
                                    writer.WriteRaw(GetSpan_ExcludedMimeTypes());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Serialize(ref writer, value.ExcludedMimeTypes, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCompressionPolicy();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            case 7:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 28259013852491333UL)
                                                {
                                                    ____result.Enabled = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 9:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_MimeTypes().Slice(1)))
                                                {
                                                    ____result.MimeTypes = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 14:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_EnableForHttps().Slice(1)))
                                                {
                                                    ____result.EnableForHttps = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 17:
                                                if (global::System.MemoryExtensions.SequenceEqual(stringKey, GetSpan_ExcludedMimeTypes().Slice(1)))
                                                {
                                                    ____result.ExcludedMimeTypes = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.HashSet<string>>(formatterResolver).Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                        }

                                        reader.Skip();
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed class ResponseCachingPolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy>
                            {

                                static global::System.ReadOnlySpan<byte> GetSpan_Enabled() => new byte[1 + 7] { 167, 69, 110, 97, 98, 108, 101, 100 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value is null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteMapHeader(1);
                                    writer.WriteRaw(GetSpan_Enabled());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Serialize(ref writer, value.Enabled, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResponseCachingPolicy();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        if (stringKey.Length == 7 && global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 28259013852491333UL)
                                        {
                                            ____result.Enabled = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<bool?>(formatterResolver).Deserialize(ref reader, options);
                                            continue;
                                        }

                                        reader.Skip();
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }
                            }

                            internal sealed class ResourceNotFoundFallbackPolicyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy>
                            {
                                readonly global::MessagePack.Formatters.StringInterningFormatter __FilePathCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
                                readonly global::MessagePack.Formatters.StringInterningFormatter __CacheControlCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();

                                static global::System.ReadOnlySpan<byte> GetSpan_FilePath() => new byte[1 + 8] { 168, 70, 105, 108, 101, 80, 97, 116, 104 };
                                static global::System.ReadOnlySpan<byte> GetSpan_ResponseCode() => new byte[1 + 12] { 172, 82, 101, 115, 112, 111, 110, 115, 101, 67, 111, 100, 101 };
                                static global::System.ReadOnlySpan<byte> GetSpan_CacheControl() => new byte[1 + 12] { 172, 67, 97, 99, 104, 101, 67, 111, 110, 116, 114, 111, 108 };

                                public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy value, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (value is null)
                                    {
                                        writer.WriteNil();
                                        return;
                                    }

                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    writer.WriteMapHeader(3);
                                    writer.WriteRaw(GetSpan_FilePath());
                                    __FilePathCustomFormatter__.Serialize(ref writer, value.FilePath, options);
                                    writer.WriteRaw(GetSpan_ResponseCode());
                                    global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode?>(formatterResolver).Serialize(ref writer, value.ResponseCode, options);
                                    writer.WriteRaw(GetSpan_CacheControl());
                                    __CacheControlCustomFormatter__.Serialize(ref writer, value.CacheControl, options);
                                }

                                public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                                {
                                    if (reader.TryReadNil())
                                    {
                                        return null;
                                    }

                                    options.Security.DepthStep(ref reader);
                                    global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                    var length = reader.ReadMapHeader();
                                    var ____result = new global::Welbelio.Glow.SDK.HologramDescriptors.Prism.ResourceNotFoundFallbackPolicy();

                                    for (int i = 0; i < length; i++)
                                    {
                                        var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
                                        switch (stringKey.Length)
                                        {
                                            case 8:
                                                if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 7526747875169823046UL)
                                                {
                                                    ____result.FilePath = __FilePathCustomFormatter__.Deserialize(ref reader, options);
                                                    continue;
                                                }
                                                break;
                                            case 12:
                                                switch (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey))
                                                {
                                                    case 7310308045059482962UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1701080899UL)
                                                        {
                                                            ____result.ResponseCode = global::MessagePack.FormatterResolverExtensions.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HttpStatusCode?>(formatterResolver).Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                    case 7957653169409057091UL:
                                                        if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1819243124UL)
                                                        {
                                                            ____result.CacheControl = __CacheControlCustomFormatter__.Deserialize(ref reader, options);
                                                            continue;
                                                        }
                                                        break;
                                                }
                                                break;
                                        }

                                        reader.Skip();
                                    }

                                    reader.Depth--;
                                    return ____result;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
