/*
 * Registers action-rule functions on a shared expression evaluator, which the static constructor
 * builds once on top of the activation-rule functions. Each function reads the Alert from the
 * context's Tag and its target from the carry's Tag. It checks that the target belongs to the
 * alert's qspace, then acts: it restarts a qspace, one service or several services over an
 * impersonation channel, or it reports an incident. Failures surface as exceptions, and success
 * returns a token naming the action.
 */
using Welbelio.ExpressionParser;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service;
using Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;
using Welbelio.Glow.SDK;
using System.Linq.Expressions;
using System.Text.Json;
using static Welbelio.ExpressionParser.Constants;

namespace Welbelio.Glow.Lighthouse.SubSystems.Alerts
{
	internal static class ActionRuleEvaluator
	{
		public static readonly Evaluator evaluator;
		
		static ActionRuleEvaluator()
		{
			evaluator = new Evaluator();
			setupEvaluator(evaluator);
		}

		/// <summary>
		/// Activation-rule functions are registered first, so action rules can call both sets.
		/// </summary>
		public static void setupEvaluator(Evaluator evaluator)
		{
			// First setup the activation rule...
			ActivationRuleEvaluator.setupEvaluator(evaluator);
			// then add action rule specific functions...
			evaluator.RegisterFunction("manage.restart", func_manage_restart);
			evaluator.RegisterFunction("incidents.create", func_incident_create);
		}

		static readonly FunctionRoutine func_manage_restart = new((context, parameters, carry) =>
		{
			var alert = context.Tag as Alert;
			var userTag = carry?.Tag;
			var qsTag = carry?.Tag as QuantumSpaceInfo;
			
			// A carried qspace must match the alert's qspace when the alert names one; an alert
			// with a null QuantumSpaceId accepts any carried qspace.
			if (alert!.QuantumSpaceId is not null && qsTag is not null && qsTag.Id != alert!.QuantumSpaceId)
				throw new Exception($"Cannot restart a different qspace");

			// When the carry is a service or a service list, qsTag is null here, so the qspace
			// comes from Registry by the alert's id.
			if (qsTag is null && alert!.QuantumSpaceId is not null)
				qsTag = Registry.QuantumSpaces[alert.QuantumSpaceId.Value];

			// The branch follows the runtime type of the carry's Tag; any other tag restarts
			// nothing but still returns the token.
			if (carry?.Tag is QuantumSpaceInfo)
			{
				// The channel acts as the alert's user and is disposed when the block ends;
				// .Result blocks until the call completes.
				using var channel = qSpaceChannel.CreateImpersonationChannel(qsTag!, alert!.User!).Result;
				
				Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Restart.Request request = new();
				var response = channel.handle_qSpace_Manage_Restart(request, CancellationToken.None).Result;

				if (!response.IsSuccess)
					throw new Exception("Qspace restart failed. " + response.Message);
			}
			else if(carry?.Tag is QuantumSpaceInfo.ServiceInfo service)
			{
				using var channel = qSpaceChannel.CreateImpersonationChannel(qsTag!, alert!.User!).Result;

				Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request request = new() { ServiceName = service.Name };
				var response = channel.handle_qSpace_Service_Restart(request, CancellationToken.None).Result;

				if (!response.IsSuccess)
					throw new Exception($"Service '{service.Name}' restart failed. " + response.Message);
			}
			else if (carry?.Tag is IEnumerable<QuantumSpaceInfo.ServiceInfo> services)
			{
				using var channel = qSpaceChannel.CreateImpersonationChannel(qsTag!, alert!.User!).Result;

				var errors = new List<string>();
				// Restarts share one channel and run in parallel. The lock serialises writes to
				// the list, and one exception joining every failure message by newlines is thrown
				// only after all restarts finish.
				Parallel.ForEach(services, service =>
				{
					Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.Restart.Request request = new() { ServiceName = service.Name };
					var response = channel.handle_qSpace_Service_Restart(request, CancellationToken.None).Result;

					if (!response.IsSuccess)
					{
						lock (errors)
						{
							errors.Add($"Service '{service.Name}' restart failed. " + response.Message);
						}
					}
				});
				if(errors.Count > 0)
				{
					throw new Exception(String.Join(Environment.NewLine, errors));
				}
			}

			return new ExpressionToken("manage.restart");
		});
		
		static readonly FunctionRoutine func_incident_create = new((context, parameters, carry) =>
		{
			var alert = context.Tag as Alert;
			var userTag = carry?.Tag;
			
			// Arguments are positional: type, title, description, then an optional source
			// reference.
			var _type = parameters.GetStringValue(0);
			var _title = parameters.GetStringValue(1);
			var _description = parameters.GetStringValue(2);
			var _arbitrarySourceReference = parameters.GetStringValue(3);
			var qsTag = carry?.Tag as QuantumSpaceInfo;
			
			if (alert!.QuantumSpaceId is not null && qsTag is not null && qsTag.Id != alert!.QuantumSpaceId)
				throw new Exception($"Cannot create an incident in a different qspace");

			if (qsTag is null && alert!.QuantumSpaceId is not null)
				qsTag = Registry.QuantumSpaces[alert.QuantumSpaceId.Value];

			// The type name is matched against IncidentTypes ignoring case.
			if (_type is null || !Enum.TryParse<IncidentTypes>(_type, true, out var type))
				throw new Exception($"Could not parse incident type");

			var title = _title;
			var description = _description;
			var arbitrarySourceReference = _arbitrarySourceReference;

			if (string.IsNullOrEmpty(title))
				throw new Exception($"Incident title cannot be null/empty");

			if (string.IsNullOrEmpty(description))
				throw new Exception($"Incident description cannot be null/empty");

			// With alert Id 42 and reference "disk" the source is "Alert.42.disk"; with no
			// reference it is "Alert.42", since a null interpolates as empty. qsTag, and so
			// TargetDeploymentId, stays null when neither the alert nor the carry names a qspace.
			Helpers.ReportIncident(type
				, qsTag
				, title
				, description
				, $"Alert.{alert.Id}{(arbitrarySourceReference is not null ? "." + arbitrarySourceReference : null)}"
				, TargetDeploymentId: qsTag?.DeploymentId
				, AlertId: alert.Id).IgnoreWarning();


			return new ExpressionToken("incident.create");
		});
	}
}
