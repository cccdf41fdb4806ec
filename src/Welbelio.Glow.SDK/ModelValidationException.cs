/*
 * Raises a 400 Bad Request exception whose typed data is a ModelValidationResults. It can be built
 * from a full result object, from a list of errors wrapped in a new invalid result, or from a
 * message alone, which leaves the data unset.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.SDK
{
    [SafeType]
    [Serializable]
    public sealed class ModelValidationException: PhotonException<ModelValidationResults>
    {
        public ModelValidationException() : this((ModelValidationResults)null) {}
        public ModelValidationException(ModelValidationResults results) : base(HttpStatusCode.BadRequest)
        {
            ExceptionData = results;
        }
        public ModelValidationException(IList<ModelValidationResults.Result> errors) : base(HttpStatusCode.BadRequest)
        {
            // A null errors list leaves Errors null, but IsValid is still false.
            var iv = new ModelValidationResults
            {
                IsValid = false,
                Errors  = errors?.ToList(),
            };
            ExceptionData = iv;
        }
        public ModelValidationException(string message) : base(HttpStatusCode.BadRequest, message) { }
    }
}
