/*
 * Holds a validation outcome: a validity flag and a nullable error list whose entries carry a
 * path, a message and member names.
 */
using System.Collections.Generic;

namespace Welbelio.Glow.SDK {
    [SafeType]
    public class ModelValidationResults : SafeType {
        public bool IsValid { get; set; }
        public List<Result>? Errors { get; set; }

        [SafeType]
        public sealed class Result : SafeType {
            public string? Path { get; set; }
            public string? Message { get; set; }
            public List<string>? MemberNames { get; set; }
        }
    }
}
