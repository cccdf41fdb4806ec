namespace Welbelio.Glow.SDK {
    /// <summary>
    /// Names shared by the logging client, the REST client and Prism. Internal (with
    /// InternalsVisibleTo) so the class does not hide other Constants classes that code under
    /// Welbelio.Glow.SDK.* imports with using.
    /// </summary>
    internal static class Constants {
        public static class Headers {
            /// <summary>
            /// The client sends this header with Values.Request while a logging context is open;
            /// the server answers with the same header holding the logging token, which the client
            /// then uses to submit its collected logs.
            /// </summary>
            public static class X_Ray_Logging_Token {
                public const string Key = "X-Ray-Logging-Token";

                public static class Values {
                    public const string Request = "request";
                }

                /// <summary>
                /// Browsers only let scripts read a response header that CORS exposes.
                /// </summary>
                public static readonly string[] CORS_ExposedHeaders = [Key];
            }
        }
    }
}
