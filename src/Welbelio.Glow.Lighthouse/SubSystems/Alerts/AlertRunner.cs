/*
 * Periodically loads enabled alerts and moves each one through an Idle → Warmup → Active →
 * Cooldown → Idle state machine, then saves all the state changes at the end of each run. Start
 * creates a PeriodicWorker that calls workerEntry, and BeginStop disposes that worker and cancels
 * the token that each run checks before it does any work. Alerts are evaluated in parallel but
 * share one database context. An exception from a single alert marks that alert faulted and pauses
 * it, while an exception from the whole run is only reported through DebugEx.Assert.
 */
using System.Threading;

using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Welbelio.ExpressionParser;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse.SubSystems.Alerts;

/// <summary>
/// Background runner that periodically evaluates alert rules.
/// </summary>
internal sealed class AlertRunner
{
	private PeriodicWorker? worker;
	private readonly CancellationTokenSource stoppingCTS = new();

	public AlertRunner()
	{
	}

	public void Start()
	{
		worker = new PeriodicWorker(workerEntry, TimespanEx.FromSeconds(5), true, TimespanEx.FromMinutes(5));
	}

	public void BeginStop()
	{
		// Interlocked.Exchange clears the field as it takes the worker, so a repeated BeginStop
		// finds null and disposes nothing.
		try { Interlocked.Exchange(ref worker, null)?.Dispose(); } catch { }

		// Unblock anything currently awaiting completion.
		try { stoppingCTS.Cancel(); } catch { }
	}

	public async Task StopAsync()
	{
	}

	private async ValueTask workerEntry(CancellationToken ct)
	{
		try
		{
			// The token is checked only here, so a run already past this point goes on to its
			// save.
			var linkedToken	= stoppingCTS.Token;
			if (linkedToken.IsCancellationRequested)
				return;

			await using var db = Registry.DB_Master.GetDB();

			// An alert is loaded only if it is enabled, has both an activation rule and actions,
			// has no quantum space or an enabled one with at least one service, and has no user or
			// an enabled user.
			var alerts = await db.Alerts
				.Include(x => x.User)
				.Where(x =>
					x.IsEnabled &&
					x.ActivationRule != null &&
					x.ActionJson != null &&
					(x.QuantumSpace == null || (x.QuantumSpace.IsEnabled && x.QuantumSpace.Services.Count > 0)) &&
					(x.User == null || x.User.IsEnabled)
			).Cacheable().ToListAsync();

			// Alert state changes are made on entities tracked by the shared context, so the
			// single SaveChangesAsync after all alerts finish is what persists them.
			await Parallel.ForEachAsync(alerts, async (alert, c) => await runAlert(alert));

			await db.SaveChangesAsync();
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Unhandled exception in AlertRunner heartbeat");
		}
	}

	private async ValueTask runAlert(Alert alert)
	{
		var evaluator	= ActivationRuleEvaluator.evaluator;
		var context		= new EvaluationContext() { Tag = alert };

		try
		{
			/* ---------------------------
			 * Clear expired cooldowns
			 * --------------------------- */
			if (alert.CooldownEndAts.HasValue)
			{
				if (alert.CooldownEndAts.Value > DateTime.UtcNow)
					return; // still cooling down

				alert.CooldownEndAts = null;
				alert.AlertState = AlertStates.Idle;
			}

			/* ---------------------------
			 * NORMAL → WARNING
			 * --------------------------- */
			if (alert.AlertState == AlertStates.Idle)
			{
				var triggered = evaluator.Evaluate(context, alert.ActivationRule!, true).GetStringValue();
				// Only "0", "false" and "" count as not triggered, so a result such as "1" or
				// "true" triggers the alert.
				if (triggered == "0" || triggered == "false" || triggered == "")
					return;

				// WarmupTime is in seconds: with 30, the alert waits in Warmup and activates on
				// the first tick at least 30 seconds later, if the rule still holds on every tick
				// until then.
				if (alert.WarmupTime > 0)
				{
					alert.AlertState = AlertStates.Warmup;
					alert.WarmupEndAts = DateTime.UtcNow.AddSeconds(alert.WarmupTime);
				}
				else
				{
					await ActivateAlert(alert);
				}

				return;
			}

			/* ---------------------------
			 * WARNING → FIRING
			 * --------------------------- */
			if (alert.AlertState == AlertStates.Warmup)
			{
				var triggered = evaluator.Evaluate(context, alert.ActivationRule!, true).GetStringValue();
				if (triggered == "0" || triggered == "false" || triggered == "")
				{
					alert.AlertState = AlertStates.Idle;
					return;
				}

				if (alert.WarmupEndAts.HasValue && alert.WarmupEndAts.Value > DateTime.UtcNow)
					return; // still warming up

				await ActivateAlert(alert);
				return;
			}

			/* ---------------------------
			 * FIRING → SOLVED
			 * --------------------------- */
			if (alert.AlertState == AlertStates.Active)
			{
				var hasDeactivationRule = !string.IsNullOrWhiteSpace(alert.DeactivationRule);

				var ruleResult = evaluator.Evaluate(
					context,
					hasDeactivationRule
						? alert.DeactivationRule!
						: alert.ActivationRule!,
					true
				)
				.ToString();

				// Without a deactivation rule, the alert resolves once the activation rule gives a
				// falsy result; with one, the result is inverted below, so a truthy deactivation
				// result resolves it.
				var stillFiring =
					ruleResult != "0" &&
					ruleResult != "false" &&
					ruleResult != "";

				if (hasDeactivationRule)
					stillFiring = !stillFiring;

				if (stillFiring)
					return;

				await DeactivateAlert(alert);
				return;
			}
		}
		catch (Exception ex)
		{
			// The state becomes Cooldown even when the fault came from an action run inside
			// ActivateAlert.
			alert.IsFaulted = true;
			alert.FaultMessage = ex.Message;
			alert.AlertState = AlertStates.Cooldown;
			// Any evaluation error pauses the alert (Cooldown) for 15 minutes, then it restarts from Idle.
			alert.CooldownEndAts = DateTime.UtcNow.AddMinutes(15);
		}
	}

	private async Task ActivateAlert(Alert alert)
	{
		alert.AlertState = AlertStates.Active;
		alert.WarmupEndAts = null;
		alert.CooldownEndAts = null;

		// let's activate

		var actionSchema = alert.ActionJson?.FromJSON<ActionSchema>();
		// The alert is already marked Active even when no actions are configured.
		if (actionSchema == null || actionSchema.Actions == null)
			return;

		var evaluator	= ActionRuleEvaluator.evaluator;
		var context		= new EvaluationContext { Tag = alert };

		// Every action rule is evaluated in turn with the alert as Tag, and their results are
		// discarded.
		foreach (var actionRule in actionSchema.Actions)
			evaluator.Evaluate(context, actionRule);
	}

	private async Task DeactivateAlert(Alert alert)
	{
		alert.WarmupEndAts = null;
		alert.CooldownEndAts = null;

		// Cooldowntime is in seconds; zero or a negative value sends the alert straight back to
		// Idle.
		if (alert.Cooldowntime <= 0)
		{
			alert.AlertState = AlertStates.Idle;
			return;
		}

		// The post-resolution cooldown uses the Cooldown state; once CooldownEndAts passes, the
		// check at the top of runAlert resets it to Idle.
		alert.AlertState = AlertStates.Cooldown;
		alert.CooldownEndAts = DateTime.UtcNow.AddSeconds(alert.Cooldowntime);
	}
}
