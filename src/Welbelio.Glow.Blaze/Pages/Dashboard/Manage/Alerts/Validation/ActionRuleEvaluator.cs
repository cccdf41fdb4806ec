/*
 * Builds one shared expression evaluator for alert action rules by taking the activation-rule
 * functions and adding manage.restart and incidents.create. Each added function reads the alert
 * from the context tag and an optional quantum space or services from the carry tag, checks that
 * they agree, and then appends a text line to the static ResultActions list instead of acting. Set
 * validationContext before evaluating, because the quantum space lookup reads it; nothing in this
 * class clears ResultActions.
 */
using Welbelio.ExpressionParser;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation;

internal static class ActionRuleEvaluator
{
    public static readonly Evaluator evaluator = new();
    /// <summary>
    /// Read only when the carry holds no quantum space but the alert names one.
    /// </summary>
    internal static ValidationContext validationContext;
    internal static readonly List<string> ResultActions = [];

    static ActionRuleEvaluator()
    {
        setupEvaluator(evaluator);
    }
    public static void setupEvaluator(Evaluator evaluator)
    {
        // Activation-rule functions go in first, so action expressions can call them too.
        ActivationRuleEvaluator.setupEvaluator(evaluator);
        evaluator.RegisterFunction("manage.restart", func_manage_restart);
        evaluator.RegisterFunction("incidents.create", func_incident_create);
    }

    private static readonly FunctionRoutine func_manage_restart = new((ctx, parameters, carry) =>
    {
        Alert alert = ctx.Tag as Alert;
        QuantumSpaceInfo qSpace = carry?.Tag as QuantumSpaceInfo;
        
        // A carried quantum space must be the alert's own space whenever the alert names one;
        // otherwise evaluation fails.
        if (alert.QuantumSpaceId != null && qSpace != null)
        {
            if (qSpace.Id != alert.QuantumSpaceId)
            {
                throw new Exception("Cannot restart a different qspace");
            }
        }

        if (qSpace == null)
        {
            if (alert.QuantumSpaceId != null)
            {
                // If the alert's id is not in the context, the first quantum space in the context
                // is used instead.
                qSpace = validationContext.QuantumSpaces.TryGetOrDefault(alert.QuantumSpaceId.Value) ?? validationContext.QuantumSpaces.FirstOrDefault().Value;
            }
        }

        // The message follows the carry's type; any other carry adds no message but still returns
        // the token.
        if (carry?.Tag is QuantumSpaceInfo)
        {
            ResultActions.Add("Restarted qspace " + qSpace.Name);
        }
        else if (carry?.Tag is QuantumSpaceInfo.ServiceInfo serviceInfo)
        {
            ResultActions.Add("Restarted service " + serviceInfo.Name);
        }
        else if (carry?.Tag is IEnumerable<QuantumSpaceInfo.ServiceInfo> services)
        {
            ResultActions.Add("Restarted services " + string.Join(", ", services.Select(s => s.Name)));
        }

        return new ExpressionToken("manage.restart");
    });

    private static readonly FunctionRoutine func_incident_create = new((ctx, parameters, carry) =>
    {
        Alert alert = ctx.Tag as Alert;
        QuantumSpaceInfo qSpace = carry?.Tag as QuantumSpaceInfo;

        // Arguments are positional: type, title, description, business services.
        var typeParameter = parameters.GetStringValue(0);
        var titleParameter = parameters.GetStringValue(1);
        var descriptionParameter = parameters.GetStringValue(2);
        var businessServicesParameter = parameters.GetStringValue(3);

        if (alert.QuantumSpaceId != null && qSpace != null)
        {
            if (qSpace.Id != alert.QuantumSpaceId)
            {
                throw new Exception("Cannot create an incident in a different qspace");
            }
        }

        if (qSpace == null)
        {
            if (alert.QuantumSpaceId != null)
            {
                qSpace = validationContext.QuantumSpaces.TryGetOrDefault(alert.QuantumSpaceId.Value) ?? validationContext.QuantumSpaces.FirstOrDefault().Value;
            }
        }
        
        // The type must match an IncidentTypes name, ignoring case; a missing or unknown type
        // throws.
        if (typeParameter == null || !Enum.TryParse(typeParameter, true, out IncidentTypes type))
        {
            throw new Exception("Could not parse incident type");
        }

        string title = titleParameter;
        string desc = descriptionParameter;

        if (string.IsNullOrEmpty(title))
            throw new Exception("Incident title cannot be null/empty");

        if (string.IsNullOrEmpty(desc))
            throw new Exception("Incident description cannot be null/empty");

        // Only the title and description go into the recorded action.
        ResultActions.Add($"Created new incident ('{title}', '{desc}')");


        return new ("incident.create");
    });
}
