/*
 * Supplies a singleton formatter resolver that yields no formatter for any type, because its
 * lookup helper returns null for every type. Each requested type's result is worked out once in a
 * generic static cache and read from there on later calls.
 */
namespace MessagePack
{
    using global::System;
    using global::System.Buffers;

    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        private GeneratedMessagePackResolver()
        {
        }

        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// The static constructor runs once per closed type T, so the helper is consulted on the
        /// first request for T and every later call just reads the field.
        /// </summary>
        private static class FormatterCache<T>
        {
            internal static readonly global::MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // On a null result the cast is skipped and Formatter keeps its default null, which
                // GetFormatter then returns.
                if (f != null)
                {
                    Formatter = (global::MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        private static class GeneratedMessagePackResolverGetFormatterHelper
        {
            internal static object GetFormatter(Type t)
            {
                return null;
            }
        }
    }
}

#pragma warning restore 168, 219
#pragma warning restore 162
