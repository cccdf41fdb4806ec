/*
 * Declares two async validation contracts: one checks a named model against given DataAnnotations
 * attributes, filling a caller-supplied result list; the other lets a model stream its own
 * ValidationResult items.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK {

    public interface IModelValidator {
        ValueTask<bool> ValidateAsync(
            string name, object model,
            IList<ModelValidationResults.Result> results,
            IEnumerable<ValidationAttribute> validationAttributes
        );
    }
    public interface IValidatableObjectAsync {
        IAsyncEnumerable<ValidationResult> ValidateAsync(
            ValidationContext validationContext
        );
    }
}
