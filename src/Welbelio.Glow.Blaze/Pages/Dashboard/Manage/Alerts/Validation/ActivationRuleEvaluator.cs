/*
 * Supplies the functions of a small rule language that reads quantum space, entity and service
 * metrics for alert activation rules, and registers them on one shared Evaluator. Each routine
 * receives the evaluation context, whose Tag should hold the Alert, its parsed parameters, and the
 * carry token from the previous call in the chain, and returns a new ExpressionToken whose Tag
 * holds the value handed on. A chain can start at qspace or entity, which read the static
 * validationContext, narrow with service, pick samples with metrics.now and fields with the metric
 * readers, then reduce with p, sum, min, max, avg, first, last or math.equals. validationContext
 * has to be assigned before any rule that uses qspace or entity is evaluated.
 */
using Welbelio.ExpressionParser;
using Welbelio.Glow.Base;
using System.Collections;
using System.Globalization;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation;

/// <summary>
/// Every routine is a static readonly field, so the static constructor can register them all once.
/// The only state the routines share is the evaluator field, which where() reuses, and the
/// validationContext field, which qspace() and entity() read.
/// </summary>
internal static class ActivationRuleEvaluator
{
    /// <summary>
    /// The one Evaluator that rules in this class run on. The static constructor fills it with the
    /// routines below, and where() evaluates its per-element sub-expressions on this same instance,
    /// so a function is visible inside where() only if it is registered on this object.
    /// </summary>
    public static readonly Evaluator evaluator = new Evaluator();

    /// <summary>
    /// Lookup tables read by qspace() and entity(): QuantumSpaces is looked up by a long id and
    /// Entities by a string id. Being a static field, every evaluation sees whichever context was
    /// assigned last, and it has to be assigned before a rule that calls either function is
    /// evaluated.
    /// </summary>
    internal static ValidationContext validationContext;

    #region FUNCTION ROUTINES
    /// <summary>
    /// Resolves the quantum space argument against the alert's own binding. An alert bound to a
    /// space (QuantumSpaceId set) may only use "this"; an unbound alert may use "all", "*" or a
    /// numeric id but not "this". For example, an alert with QuantumSpaceId 7 turns qspace("this")
    /// into space 7, while qspace("all") on that alert throws. The context Tag must be an Alert,
    /// because alert is dereferenced in every branch without a null check.
    /// </summary>
    public static readonly FunctionRoutine func_qspace = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            // The argument is compared with ==, which is ordinal and case-sensitive, so "This" or
            // "ALL" is not taken as a keyword and falls through to the numeric parse.
            var arg0 = parameters.GetStringValue(0);
            if (arg0 == "this")
            {
                if (alert.QuantumSpaceId is not null)
                {
                    // An id that is not in QuantumSpaces gives a null Tag here, so a following
                    // service(), name() or metrics.now ends at its final throw, because null
                    // matches none of their type tests.
                    QuantumSpaceInfo qspace = validationContext.QuantumSpaces.TryGetOrDefault(alert.QuantumSpaceId.Value, null);
                    return new ExpressionToken("qspace")
                    {
                        Tag = qspace,
                    };
                }
                else
                {
                    throw new Exception("Cannot use 'this' for quantum space");
                }
            }
            else if (arg0 == "all" || arg0 == "*")
            {
                if (alert.QuantumSpaceId is null)
                {
                    // Passes the whole collection of spaces on; the later routines take their
                    // IEnumerable<QuantumSpaceInfo> branch for it and map each space in turn,
                    // keeping the collection's order.
                    var qspaces = validationContext.QuantumSpaces.Values;
                    return new ExpressionToken("qspace")
                    {
                        Tag = qspaces,
                    };
                }
                else
                {
                    throw new Exception("Cannot use 'all' for quantum space");
                }
            }
            else if (long.TryParse(arg0, out var qspaceId))
            {
                if (alert.QuantumSpaceId is null)
                {
                    // When the parsed id is not a key of QuantumSpaces, the value of the first
                    // entry the enumeration yields is used instead, so a numeric argument still
                    // yields a space whenever at least one exists.
                    var qspace = validationContext.QuantumSpaces.TryGetOrDefault(qspaceId, null) ?? validationContext.QuantumSpaces.FirstOrDefault().Value;
                    return new ExpressionToken("qspace")
                    {
                        Tag = qspace,
                    };
                }
                else
                {
                    throw new Exception("Cannot get a quantum space other than 'this'");
                }
            }
            else
            {
                throw new Exception("Could not get quantum space");
            }
        });
    /// <summary>
    /// Resolves an entity by its string id, or every entity for "all" or "*". Unlike qspace(), it
    /// does not look at the alert's QuantumSpaceId, so bound and unbound alerts reach entities the
    /// same way. A null id throws before any lookup is made.
    /// </summary>
    public static readonly FunctionRoutine func_entity = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var entityId = parameters.GetStringValue(0);
            if (entityId is null) throw new Exception("Entity Id parameter cannot be empty or null");
            if (entityId == "all" || entityId == "*")
            {
                var entities = validationContext.Entities.Values;
                return new ExpressionToken("entity")
                {
                    Tag = entities,
                };
            }
            else
            {
                // An id that is not a key of Entities falls back to the value of the first entry
                // the enumeration yields, the same rule qspace() uses for an unknown numeric id.
                var entity = validationContext.Entities.TryGetOrDefault(entityId, null) ?? validationContext.Entities.FirstOrDefault().Value;
                return new ExpressionToken("entity")
                {
                    Tag = entity,
                };
            }
        });
    /// <summary>
    /// Branches on the type of the carried value. A single space gives either one service or all of
    /// its services. A set of spaces gives all their services in one flat sequence for "all"; for a name, it gives
    /// the matching services with spaces lacking one dropped. Entities accept only "all".
    /// </summary>
    public static readonly FunctionRoutine func_service = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var serviceName = parameters.GetStringValue(0);
            if (serviceName is null) throw new Exception("Service Name parameter cannot be empty or null");
            // The value to narrow is the previous token's Tag; with no previous token oCarry is
            // null, matches no branch, and the final else throws.
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo qspace)
            {
                if (serviceName == "all" || serviceName == "*")
                {
                    // All services of the one space, passed on as a collection that the
                    // IEnumerable<ServiceInfo> branches of name() and metrics.now accept.
                    var services = qspace.Services.Values;
                    return new ExpressionToken("service")
                    {
                        Tag = services,
                    };
                }
                else
                {
                    // An unknown service name yields a null Tag rather than an error here; the
                    // error surfaces only at the next routine, whose type tests all fail on null.
                    var service = qspace.Services.TryGetOrDefault(serviceName, null);
                    return new ExpressionToken("service")
                    {
                        Tag = service,
                    };
                }
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo> qspaces)
            {
                if (serviceName == "all" || serviceName == "*")
                {
                    // SelectMany flattens the services of every space into one sequence, so it
                    // matches the IEnumerable<ServiceInfo> branches of name() and metrics.now.
                    var services = qspaces.SelectMany(q => q.Services.Values);
                    return new ExpressionToken("service")
                    {
                        Tag = services,
                    };
                }
                else
                {
                    // For example, service("db") over three spaces where two have a "db" service
                    // yields two services; if no space has it, the result is an empty sequence,
                    // not an exception.
                    var services = qspaces.Select(q => q.Services.TryGetOrDefault(serviceName, null)).WhereNotNull();
                    return new ExpressionToken("service")
                    {
                        Tag = services,
                    };
                }
            }
            else if (oCarry is EntityManager.EntityRuntimeInfo entity)
            {
                if (serviceName == "all" || serviceName == "*")
                {
                    // An entity's services are collected through every quantum space the entity
                    // holds, one flat sequence in space order.
                    var services = entity.QuantumSpaces.Values.SelectMany(q => q.Services.Values);
                    return new ExpressionToken("service")
                    {
                        Tag = services,
                    };
                }
                else
                {
                    throw new Exception("Only 'all' is allowed for entity services");
                }
            }
            else if (oCarry is IEnumerable<EntityManager.EntityRuntimeInfo> entities)
            {
                if (serviceName == "all" || serviceName == "*")
                {
                    // Likewise, "all" on several entities gives one flat list of services.
                    var services = entities.SelectMany(e => e.QuantumSpaces.Values.SelectMany(q => q.Services.Values));
                    return new ExpressionToken("service")
                    {
                        Tag = services,
                    };
                }
                else
                {
                    throw new Exception("Only 'all' is allowed for entity services");
                }
            }
            else
            {
                throw new Exception("Could not get services (unknown source)");
            }
        });
    /// <summary>
    /// Turns the carried object into its name: Name for spaces and services, Id for entities. For a
    /// single object the token text is the name itself and Tag the same string; for a sequence the
    /// text is the fixed label "name" and Tag a lazy sequence of names, computed only when
    /// something enumerates it.
    /// </summary>
    public static readonly FunctionRoutine func_name = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo qspace)
            {
                return new ExpressionToken(qspace.Name)
                {
                    Tag = qspace.Name,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo> qspaces)
            {
                return new ExpressionToken("name")
                {
                    Tag = qspaces.Select(x => x.Name),
                };
            }
            else if (oCarry is EntityManager.EntityRuntimeInfo entity)
            {
                // Entities are named by their Id, used both as token text and as Tag.
                return new ExpressionToken(entity.Id)
                {
                    Tag = entity.Id,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.EntityRuntimeInfo> entities)
            {
                return new ExpressionToken("name")
                {
                    Tag = entities.Select(x => x.Id),
                };
            }
            else if (oCarry is QuantumSpaceInfo.ServiceInfo service)
            {
                return new ExpressionToken(service.Name)
                {
                    Tag = service.Name,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.ServiceInfo> services)
            {
                return new ExpressionToken("name")
                {
                    Tag = services.Select(x => x.Name),
                };
            }
            else
            {
                throw new Exception("Could not get name");
            }
        });
    /// <summary>
    /// Replaces each space, service or entity with the result of FrontOrDefault on its metrics log,
    /// keeping the shape: one source gives one sample, a sequence gives a lazy sequence of samples
    /// in the same order. The metric readers below test the carry for
    /// QuantumSpaceInfo.MetricsSample, EntityManager.MetricsSample and sequences of either.
    /// </summary>
    public static readonly FunctionRoutine func_metrics_now = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo qspace)
            {
                var sample = qspace.MetricsLog.FrontOrDefault();
                return new ExpressionToken("metrics.now")
                {
                    Tag = sample,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo> qspaces)
            {
                var samples = qspaces.Select(q => q.MetricsLog.FrontOrDefault());
                return new ExpressionToken("metrics.now")
                {
                    Tag = samples,
                };
            }
            else if (oCarry is QuantumSpaceInfo.ServiceInfo service)
            {
                // Service samples are not read from the service object: the log is looked up by
                // service name in the owning space's ServiceMetricsLog, and the lookup result is
                // dereferenced directly, so every service reaching this branch needs an entry
                // there.
                var sample = service.QuantumSpace.ServiceMetricsLog.TryGetOrDefault(service.Name, null).MetricsLog.FrontOrDefault();
                return new ExpressionToken("metrics.now")
                {
                    Tag = sample,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.ServiceInfo> services)
            {
                // The same per-name lookup runs for each service only when the sequence is
                // enumerated, not when this token is built, so a service without a log entry fails
                // at that later point.
                var samples = services.Select(s => s.QuantumSpace.ServiceMetricsLog.TryGetOrDefault(s.Name, null).MetricsLog.FrontOrDefault());
                return new ExpressionToken("metrics.now")
                {
                    Tag = samples,
                };
            }
            else if (oCarry is EntityManager.EntityRuntimeInfo entity)
            {
                // Entities keep their own MetricsLog, read the same way as a space's.
                var sample = entity.MetricsLog.FrontOrDefault();
                return new ExpressionToken("metrics.now")
                {
                    Tag = sample,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.EntityRuntimeInfo> entities)
            {
                var samples = entities.Select(q => q.MetricsLog.FrontOrDefault());
                return new ExpressionToken("metrics.now")
                {
                    Tag = samples,
                };
            }
            else
            {
                throw new Exception("Could not get metrics range");
            }
        });

    /// <summary>
    /// First of the field readers, which all follow one pattern: a QuantumSpaceInfo.MetricsSample
    /// or EntityManager.MetricsSample gives one value, a sequence of either gives a lazy sequence
    /// of values, and anything else, a null carry included, throws. Space samples are tested first.
    /// This one reads Health.
    /// </summary>
    public static readonly FunctionRoutine func_metric_health = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var health = sample.Health;
                return new ExpressionToken("metric.health")
                {
                    Tag = health,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var healths = samples.Select(x => x.Health);
                return new ExpressionToken("metric.health")
                {
                    Tag = healths,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var health = ent_sample.Health;
                return new ExpressionToken("metric.health")
                {
                    Tag = health,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var healths = ent_samples.Select(x => x.Health);
                return new ExpressionToken("metric.health")
                {
                    Tag = healths,
                };
            }
            else
            {
                throw new Exception("Could not get metrics health");
            }
        });
    /// <summary>
    /// Reads CPU_Usage. The type of the value it passes on decides which branch of p(), sum(),
    /// min(), max(), avg(), first(), last() or math.equals() can take it next.
    /// </summary>
    public static readonly FunctionRoutine func_metric_cpu = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.CPU_Usage;
                return new ExpressionToken("metric.cpu")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.CPU_Usage);
                return new ExpressionToken("metric.cpu")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.CPU_Usage;
                return new ExpressionToken("metric.cpu")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.CPU_Usage);
                return new ExpressionToken("metric.cpu")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics metric.cpu");
            }
        });
    /// <summary>
    /// Reads Memory_Usage from either sample kind, as one value or a lazy sequence.
    /// </summary>
    public static readonly FunctionRoutine func_metric_mem_usage = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.Memory_Usage;
                return new ExpressionToken("metrics.memory.usage")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.Memory_Usage);
                return new ExpressionToken("metrics.memory.usage")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.Memory_Usage;
                return new ExpressionToken("metric.memory.usage")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.Memory_Usage);
                return new ExpressionToken("metric.memory.usage")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics memory.usage");
            }
        });
    /// <summary>
    /// Reads Memory_Used_MB. The single-value token keeps the label "metric.memory.mb" as its text
    /// and puts the number only in Tag, unlike p() and sum(), whose text is the number.
    /// </summary>
    public static readonly FunctionRoutine func_metric_mem_mb = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.Memory_Used_MB;
                return new ExpressionToken("metric.memory.mb")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.Memory_Used_MB);
                return new ExpressionToken("metric.memory.mb")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.Memory_Used_MB;
                return new ExpressionToken("metric.memory.mb")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.Memory_Used_MB);
                return new ExpressionToken("metric.memory.mb")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics memory.mb");
            }
        });
    /// <summary>
    /// Reads NetworkTx from either sample kind, as one value or a lazy sequence.
    /// </summary>
    public static readonly FunctionRoutine func_metric_network_tx = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.NetworkTx;
                return new ExpressionToken("metric.network.tx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.NetworkTx);
                return new ExpressionToken("metric.network.tx")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.NetworkTx;
                return new ExpressionToken("metric.network.tx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.NetworkTx);
                return new ExpressionToken("metric.network.tx")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics network.tx");
            }
        });
    /// <summary>
    /// Reads NetworkRx; same four branches as metric.network.tx, differing only in the field read.
    /// </summary>
    public static readonly FunctionRoutine func_metric_network_rx = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.NetworkRx;
                return new ExpressionToken("metric.network.rx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.NetworkRx);
                return new ExpressionToken("metric.network.rx")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.NetworkRx;
                return new ExpressionToken("metric.network.rx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.NetworkRx);
                return new ExpressionToken("metric.network.rx")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics network.rx");
            }
        });
    /// <summary>
    /// Reads RequestCount from either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_reqs_count = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.RequestCount;
                return new ExpressionToken("metric.reqs.count")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.RequestCount);
                return new ExpressionToken("metric.reqs.count")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.RequestCount;
                return new ExpressionToken("metric.reqs.count")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.RequestCount);
                return new ExpressionToken("metric.reqs.count")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics reqs.count");
            }
        });
    /// <summary>
    /// On space samples this reads IncomingRequestCount rather than the RequestCount that
    /// metric.reqs.count returns.
    /// </summary>
    public static readonly FunctionRoutine func_metric_reqs_count_external = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.IncomingRequestCount;
                return new ExpressionToken("metric.reqs.count.external")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.IncomingRequestCount);
                return new ExpressionToken("metric.reqs.count.external")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.RequestCount;
                return new ExpressionToken("metric.reqs.count.external")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.RequestCount);
                return new ExpressionToken("metric.reqs.count.external")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics reqs.count.external");
            }
        });
    /// <summary>
    /// Registered as metric.rsps.statuscode.other and backed by the ResponseStatusCodes_000 field
    /// of either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_rsps_statuscode_other = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ResponseStatusCodes_000;
                return new ExpressionToken("metric.rsps.statuscode.other")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ResponseStatusCodes_000);
                return new ExpressionToken("metric.rsps.statuscode.other")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ResponseStatusCodes_000;
                return new ExpressionToken("metric.rsps.statuscode.other")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ResponseStatusCodes_000);
                return new ExpressionToken("metric.rsps.statuscode.other")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics rsps.statuscode.other");
            }
        });
    /// <summary>
    /// Reads ResponseStatusCodes_2xx from either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_rsps_statuscode_2xx = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ResponseStatusCodes_2xx;
                return new ExpressionToken("metric.rsps.statuscode.2xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ResponseStatusCodes_2xx);
                return new ExpressionToken("metric.rsps.statuscode.2xx")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ResponseStatusCodes_2xx;
                return new ExpressionToken("metric.rsps.statuscode.2xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ResponseStatusCodes_2xx);
                return new ExpressionToken("metric.rsps.statuscode.2xx")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics rsps.statuscode.2xx");
            }
        });
    /// <summary>
    /// Reads ResponseStatusCodes_4xx; setupEvaluator registers it under two names.
    /// </summary>
    public static readonly FunctionRoutine func_metric_rsps_statuscode_4xx = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ResponseStatusCodes_4xx;
                return new ExpressionToken("metric.rsps.statuscode.4xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ResponseStatusCodes_4xx);
                return new ExpressionToken("metric.rsps.statuscode.4xx")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ResponseStatusCodes_4xx;
                return new ExpressionToken("metric.rsps.statuscode.4xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ResponseStatusCodes_4xx);
                return new ExpressionToken("metric.rsps.statuscode.4xx")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics rsps.statuscode.4xx");
            }
        });
    /// <summary>
    /// Reads ResponseStatusCodes_5xx; like the 4xx reader, it is registered under two names.
    /// </summary>
    public static readonly FunctionRoutine func_metric_rsps_statuscode_5xx = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ResponseStatusCodes_5xx;
                return new ExpressionToken("metric.rsps.statuscode.5xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ResponseStatusCodes_5xx);
                return new ExpressionToken("metric.rsps.statuscode.5xx")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ResponseStatusCodes_5xx;
                return new ExpressionToken("metric.rsps.statuscode.5xx")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ResponseStatusCodes_5xx);
                return new ExpressionToken("metric.rsps.statuscode.5xx")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics rsps.statuscode.5xx");
            }
        });
    /// <summary>
    /// Reads ConnectedClients from either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_connections = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ConnectedClients;
                return new ExpressionToken("metric.connections")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ConnectedClients);
                return new ExpressionToken("metric.connections")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ConnectedClients;
                return new ExpressionToken("metric.connections")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ConnectedClients);
                return new ExpressionToken("metric.connections")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics connections");
            }
        });
    /// <summary>
    /// Reads ConnectedPushHubClients, a field kept apart from the ConnectedClients value that
    /// metric.connections returns.
    /// </summary>
    public static readonly FunctionRoutine func_metric_connections_pushhub = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.ConnectedPushHubClients;
                return new ExpressionToken("metric.connections.pushhub")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.ConnectedPushHubClients);
                return new ExpressionToken("metric.connections.pushhub")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.ConnectedPushHubClients;
                return new ExpressionToken("metric.connections.pushhub")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.ConnectedPushHubClients);
                return new ExpressionToken("metric.connections.pushhub")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics connections.pushhub");
            }
        });
    /// <summary>
    /// Reads RequestDuration from either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_reqs_duration = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.RequestDuration;
                return new ExpressionToken("metric.reqs.duration")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.RequestDuration);
                return new ExpressionToken("metric.reqs.duration")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.RequestDuration;
                return new ExpressionToken("metric.reqs.duration")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.RequestDuration);
                return new ExpressionToken("metric.reqs.duration")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics reqs.duration");
            }
        });
    /// <summary>
    /// Reads Disk_Free from either sample kind.
    /// </summary>
    public static readonly FunctionRoutine func_metric_disk_free = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.Disk_Free;
                return new ExpressionToken("metric.disk.free")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.Disk_Free);
                return new ExpressionToken("metric.disk.free")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.Disk_Free;
                return new ExpressionToken("metric.disk.free")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.Disk_Free);
                return new ExpressionToken("metric.disk.free")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics disk.free");
            }
        });
    /// <summary>
    /// Reads Disk_Usage from either sample kind, the last of the field readers.
    /// </summary>
    public static readonly FunctionRoutine func_metric_disk_usage = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is QuantumSpaceInfo.MetricsSample sample)
            {
                var value = sample.Disk_Usage;
                return new ExpressionToken("metric.disk.usage")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<QuantumSpaceInfo.MetricsSample> samples)
            {
                var values = samples.Select(x => x.Disk_Usage);
                return new ExpressionToken("metric.disk.usage")
                {
                    Tag = values,
                };
            }
            else if (oCarry is EntityManager.MetricsSample ent_sample)
            {
                var value = ent_sample.Disk_Usage;
                return new ExpressionToken("metric.disk.usage")
                {
                    Tag = value,
                };
            }
            else if (oCarry is IEnumerable<EntityManager.MetricsSample> ent_samples)
            {
                var values = ent_samples.Select(x => x.Disk_Usage);
                return new ExpressionToken("metric.disk.usage")
                {
                    Tag = values,
                };
            }
            else
            {
                throw new Exception("Could not get metrics disk.usage");
            }
        });

    /// <summary>
    /// Picks one percentile from a MetricsPercentiles1 of float or uint, or from each item of a
    /// sequence of them. The argument is compared as a string, so only "0", "50", "75", "95" and
    /// "100" are accepted; "95.0" or "90" throws. A single record gives a token whose text is the
    /// value itself, while a sequence gives a label such as "p(95)" and a lazy sequence of values
    /// for sum(), avg() and the other reducers.
    /// </summary>
    public static readonly FunctionRoutine func_percentile = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var percentile = parameters.GetStringValue(0);
            var oCarry = carry?.Tag;
            // Float records are tested before uint ones; the float and uint branches differ only
            // in the element type they pass on.
            if (oCarry is MetricsPercentiles1<float> p_float)
            {
                if (percentile == "0")
                {
                    // The text is the invariant-culture string of the value, so a P0 of 0.5 reads
                    // "0.5" whatever the current culture is.
                    return new ExpressionToken(p_float.P0.ToStringInvariant())
                    {
                        Tag = p_float.P0,
                    };
                }
                else if (percentile == "50")
                {
                    return new ExpressionToken(p_float.P50.ToStringInvariant())
                    {
                        Tag = p_float.P50,
                    };
                }
                else if (percentile == "75")
                {
                    return new ExpressionToken(p_float.P75.ToStringInvariant())
                    {
                        Tag = p_float.P75,
                    };
                }
                else if (percentile == "95")
                {
                    return new ExpressionToken(p_float.P95.ToStringInvariant())
                    {
                        Tag = p_float.P95,
                    };
                }
                else if (percentile == "100")
                {
                    return new ExpressionToken(p_float.P100.ToStringInvariant())
                    {
                        Tag = p_float.P100,
                    };
                }
                else
                {
                    throw new Exception($"Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            }
            else if (oCarry is IEnumerable<MetricsPercentiles1<float>> p_floats)
            {
                // This branch yields IEnumerable<float>, the shape the reducers test for first.
                if (percentile == "0")
                {
                    var values = p_floats.Select(x => x.P0);
                    return new ExpressionToken($"p(0)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "50")
                {
                    var values = p_floats.Select(x => x.P50);
                    return new ExpressionToken($"p(50)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "75")
                {
                    var values = p_floats.Select(x => x.P75);
                    return new ExpressionToken($"p(75)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "95")
                {
                    var values = p_floats.Select(x => x.P95);
                    return new ExpressionToken($"p(95)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "100")
                {
                    var values = p_floats.Select(x => x.P100);
                    return new ExpressionToken($"p(100)")
                    {
                        Tag = values,
                    };
                }
                else
                {
                    throw new Exception($"Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            }

            else if (oCarry is MetricsPercentiles1<uint> p_uint)
            {
                // uint records keep their uint type in Tag, so a later sum() or avg() widens them
                // to long.
                if (percentile == "0")
                {
                    return new ExpressionToken(p_uint.P0.ToStringInvariant())
                    {
                        Tag = p_uint.P0,
                    };
                }
                else if (percentile == "50")
                {
                    return new ExpressionToken(p_uint.P50.ToStringInvariant())
                    {
                        Tag = p_uint.P50,
                    };
                }
                else if (percentile == "75")
                {
                    return new ExpressionToken(p_uint.P75.ToStringInvariant())
                    {
                        Tag = p_uint.P75,
                    };
                }
                else if (percentile == "95")
                {
                    return new ExpressionToken(p_uint.P95.ToStringInvariant())
                    {
                        Tag = p_uint.P95,
                    };
                }
                else if (percentile == "100")
                {
                    return new ExpressionToken(p_uint.P100.ToStringInvariant())
                    {
                        Tag = p_uint.P100,
                    };
                }
                else
                {
                    throw new Exception($"Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            }
            else if (oCarry is IEnumerable<MetricsPercentiles1<uint>> p_uints)
            {
                // Yields IEnumerable<uint>, which min(), max(), first() and last() reduce to a
                // uint and sum() to a long.
                if (percentile == "0")
                {
                    var values = p_uints.Select(x => x.P0);
                    return new ExpressionToken($"p(0)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "50")
                {
                    var values = p_uints.Select(x => x.P50);
                    return new ExpressionToken($"p(50)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "75")
                {
                    var values = p_uints.Select(x => x.P75);
                    return new ExpressionToken($"p(75)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "95")
                {
                    var values = p_uints.Select(x => x.P95);
                    return new ExpressionToken($"p(95)")
                    {
                        Tag = values,
                    };
                }
                else if (percentile == "100")
                {
                    var values = p_uints.Select(x => x.P100);
                    return new ExpressionToken($"p(100)")
                    {
                        Tag = values,
                    };
                }
                else
                {
                    throw new Exception($"Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            }
            else
            {
                // A plain number, a metric sample or a null carry lands here, because only
                // percentile records and sequences of them are accepted.
                throw new Exception("Could not detect percentile type");
            }
        });

    /// <summary>
    /// Sums the carried sequence of float, int or uint. uint values are summed as long, so they
    /// neither wrap nor overflow the int range. Sum() on int throws on overflow,
    /// and an empty sequence sums to 0.
    /// </summary>
    public static readonly FunctionRoutine func_sum = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            // A null carry throws before any type test, so sum() never takes numbers as
            // parameters, unlike min(), max() and avg().
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    return new ExpressionToken(f_float.Sum().ToStringInvariant())
                    {
                        Tag = f_float.Sum(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.Sum().ToStringInvariant())
                    {
                        Tag = f_int.Sum(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    // The long result is what math.equals() handles in its long branch; for
                    // example, the uints 4000000000 and 1000000000 sum to 5000000000, above the
                    // uint range.
                    return new ExpressionToken(f_uint.Sum(u => (long)u).ToStringInvariant())
                    {
                        Tag = f_uint.Sum(u => (long)u),
                    };
                }
                else
                {
                    throw new Exception($"Could not get sum() from enumerable");
                }
            }
            else
            {
                throw new Exception($"Invalid source for sum()");
            }
        });
    /// <summary>
    /// With a carried sequence it returns its smallest float, int or uint; an empty sequence
    /// throws, since Min() on a non-nullable value type has nothing to return. Without a carry it
    /// compares two parameters parsed as invariant-culture floats, so min("3", "1.5") gives "1.5",
    /// while "1,5" fails to parse and the call throws.
    /// </summary>
    public static readonly FunctionRoutine func_min = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var arg0 = parameters.GetStringValue(0);
            var arg1 = parameters.GetStringValue(1);
            var oCarry = carry?.Tag;
            // A non-null carry wins: parameters are ignored even when given, and a carry of an
            // unsupported type throws rather than falling back to them.
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    return new ExpressionToken(f_float.Min().ToStringInvariant())
                    {
                        Tag = f_float.Min(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.Min().ToStringInvariant())
                    {
                        Tag = f_int.Min(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    return new ExpressionToken(f_uint.Min().ToStringInvariant())
                    {
                        Tag = f_uint.Min(),
                    };
                }
                else
                {
                    throw new Exception($"Could not get min() from enumerable");
                }
            }
            else if (float.TryParse(arg0, NumberStyles.Float, CultureInfo.InvariantCulture, out var float0)
                && float.TryParse(arg1, NumberStyles.Float, CultureInfo.InvariantCulture, out var float1))
            {
                // The two-parameter form sets no Tag, so the result travels only as text.
                return new ExpressionToken(Math.Min(float0, float1).ToStringInvariant());
            }
            else
            {
                throw new Exception($"Too many parameters for min()");
            }
        });
    /// <summary>
    /// Mirrors min(): the largest element of a carried float, int or uint sequence, or the larger
    /// of two invariant-culture float parameters; max("2", "7.5") gives "7.5". An empty carried
    /// sequence throws.
    /// </summary>
    public static readonly FunctionRoutine func_max = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var arg0 = parameters.GetStringValue(0);
            var arg1 = parameters.GetStringValue(1);
            var oCarry = carry?.Tag;
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    return new ExpressionToken(f_float.Max().ToStringInvariant())
                    {
                        Tag = f_float.Max(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.Max().ToStringInvariant())
                    {
                        Tag = f_int.Max(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    return new ExpressionToken(f_uint.Max().ToStringInvariant())
                    {
                        Tag = f_uint.Max(),
                    };
                }
                else
                {
                    throw new Exception($"Could not get max() from enumerable");
                }
            }
            else if (float.TryParse(arg0, NumberStyles.Float, CultureInfo.InvariantCulture, out var float0)
                && float.TryParse(arg1, NumberStyles.Float, CultureInfo.InvariantCulture, out var float1))
            {
                // As in min(), only the text is set here.
                return new ExpressionToken(Math.Max(float0, float1).ToStringInvariant());
            }
            else
            {
                throw new Exception($"Too many parameters for max()");
            }
        });
    /// <summary>
    /// Average() throws on an empty sequence. Averages over int or uint come back as double, while
    /// the two-argument form returns a float. uint values are averaged as long, so values above
    /// int.MaxValue do not wrap around.
    /// </summary>
    public static readonly FunctionRoutine func_avg = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var arg0 = parameters.GetStringValue(0);
            var arg1 = parameters.GetStringValue(1);
            var oCarry = carry?.Tag;
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    // Average() over float returns a float, so this branch keeps a float Tag.
                    return new ExpressionToken(f_float.Average().ToStringInvariant())
                    {
                        Tag = f_float.Average(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.Average().ToStringInvariant())
                    {
                        Tag = f_int.Average(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    return new ExpressionToken(f_uint.Average(u => (long)u).ToStringInvariant())
                    {
                        Tag = f_uint.Average(u => (long)u),
                    };
                }
                else
                {
                    throw new Exception($"Could not get avg() from enumerable");
                }
            }
            else if (float.TryParse(arg0, NumberStyles.Float, CultureInfo.InvariantCulture, out var float0)
                && float.TryParse(arg1, NumberStyles.Float, CultureInfo.InvariantCulture, out var float1))
            {
                // The two parameters are averaged as floats: avg("3", "4") gives (3 + 4) / 2 =
                // 3.5.
                return new ExpressionToken(((float0 + float1) / 2f).ToStringInvariant());
            }
            else
            {
                throw new Exception($"Too many parameters for avg()");
            }
        });
    /// <summary>
    /// Returns the first element of a carried float, int or uint sequence. FirstOrDefault gives 0
    /// for an empty sequence, so first() over no values yields "0", which where() treats as false,
    /// instead of throwing.
    /// </summary>
    public static readonly FunctionRoutine func_first = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    return new ExpressionToken(f_float.FirstOrDefault().ToStringInvariant())
                    {
                        Tag = f_float.FirstOrDefault(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.FirstOrDefault().ToStringInvariant())
                    {
                        Tag = f_int.FirstOrDefault(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    return new ExpressionToken(f_uint.FirstOrDefault().ToStringInvariant())
                    {
                        Tag = f_uint.FirstOrDefault(),
                    };
                }
                else
                {
                    throw new Exception($"Could not get first() from enumerable");
                }
            }
            else
            {
                throw new Exception($"Invalid source for first()");
            }
        });
    /// <summary>
    /// Same as first() but from the end; LastOrDefault also gives 0 on an empty sequence. On a lazy
    /// sequence it walks every element to reach the last one.
    /// </summary>
    public static readonly FunctionRoutine func_last = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var oCarry = carry?.Tag;
            if (oCarry is not null)
            {
                if (oCarry is IEnumerable<float> f_float)
                {
                    return new ExpressionToken(f_float.LastOrDefault().ToStringInvariant())
                    {
                        Tag = f_float.LastOrDefault(),
                    };
                }
                else if (oCarry is IEnumerable<int> f_int)
                {
                    return new ExpressionToken(f_int.LastOrDefault().ToStringInvariant())
                    {
                        Tag = f_int.LastOrDefault(),
                    };
                }
                else if (oCarry is IEnumerable<uint> f_uint)
                {
                    return new ExpressionToken(f_uint.LastOrDefault().ToStringInvariant())
                    {
                        Tag = f_uint.LastOrDefault(),
                    };
                }
                else
                {
                    throw new Exception($"Could not get last() from enumerable");
                }
            }
            else
            {
                throw new Exception($"Invalid source for last()");
            }
        });
    /// <summary>
    /// Compares a value with a comparator within an optional error and returns the text "1" or "0"
    /// with no Tag, which where() reads as true or false. With a carry, arg0 is the comparator and
    /// arg1 the error; without one, arg0 is the value, arg1 the comparator and arg2 the error. An
    /// absent error means 0.
    /// </summary>
    public static readonly FunctionRoutine func_math_equals = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var arg0 = parameters.GetStringValue(0);
            var arg1 = parameters.GetStringValue(1);
            var arg2 = parameters.GetStringValue(2);
            var oCarry = carry?.Tag;
            if (oCarry is not null)
            {
                // The comparator is parsed once before the type tests, so for a sequence carry
                // every element is compared with the same number.
                if (!float.TryParse(arg0, NumberStyles.Float, CultureInfo.InvariantCulture, out var arg_comparator))
                {
                    throw new Exception($"invalid comparator for math.equals()");
                }

                // An absent error parameter leaves 0; a present but unparsable one throws.
                var arg_error = 0f;
                if (arg1 is not null && !float.TryParse(arg1, NumberStyles.Float, CultureInfo.InvariantCulture, out arg_error))
                {
                    throw new Exception($"invalid error for math.equals()");
                }

                if (oCarry is float f_float)
                {
                    return new ExpressionToken($"{(f_float.AlmostEqual(arg_comparator, arg_error) ? "1" : "0")}");
                }
                else if (oCarry is int f_int)
                {
                    // Comparator and error are cast to int, dropping any fraction: a comparator of
                    // 2.7 with error 0.9 reaches the int overload of AlmostEqual as 2 and 0.
                    return new ExpressionToken($"{(f_int.AlmostEqual((int)arg_comparator, (int)arg_error) ? "1" : "0")}");
                }
                else if (oCarry is uint f_uint)
                {
                    // For uint the comparator and error are likewise cast from float, so a
                    // comparator of 10.9 becomes 10.
                    return new ExpressionToken($"{(f_uint.AlmostEqual((uint)arg_comparator, (uint)arg_error) ? "1" : "0")}");
                }
                else if (oCarry is long f_long)
                {
                    // long carries come from sum() over uint. The test is written out as |value -
                    // comparator| <= |error|: a sum of 105 against comparator 100 with error 10
                    // gives 5 <= 10 and "1", while with error 4 it gives "0".
                    return new ExpressionToken($"{(Math.Abs(f_long - (long)arg_comparator) <= Math.Abs((long)arg_error) ? "1" : "0")}");
                }
                else if (oCarry is IEnumerable<float> f_floats)
                {
                    // For sequences every element must match. All() is true on an empty sequence,
                    // so an empty set of values yields "1".
                    return new ExpressionToken($"{(f_floats.All(s => s.AlmostEqual(arg_comparator, arg_error)) ? "1" : "0")}");
                }
                else if (oCarry is IEnumerable<int> f_ints)
                {
                    return new ExpressionToken($"{(f_ints.All(s => s.AlmostEqual((int)arg_comparator, (int)arg_error)) ? "1" : "0")}");
                }
                else if (oCarry is IEnumerable<uint> f_uints)
                {
                    return new ExpressionToken($"{(f_uints.All(s => s.AlmostEqual((uint)arg_comparator, (uint)arg_error)) ? "1" : "0")}");
                }
                else
                {
                    throw new Exception($"Could not get math.equals() from enumerable");
                }
            }
            else
            {
                // Without a carry every number comes from the parameters; arg0 and arg1 are
                // required, and each failed parse throws its own message.
                if (!float.TryParse(arg0, NumberStyles.Float, CultureInfo.InvariantCulture, out var float0))
                {
                    throw new Exception($"invalid value for math.equals()");
                }
                if (!float.TryParse(arg1, NumberStyles.Float, CultureInfo.InvariantCulture, out var float1))
                {
                    throw new Exception($"invalid comparator for math.equals()");
                }

                var arg_error = 0f;
                if (arg2 is not null && !float.TryParse(arg2, NumberStyles.Float, CultureInfo.InvariantCulture, out arg_error))
                {
                    throw new Exception($"invalid error for math.equals()");
                }

                // This form passes the parsed error straight to the float AlmostEqual, without the
                // int or uint truncation of the carried branches.
                return new ExpressionToken($"{(float0.AlmostEqual(float1, arg_error) ? "1" : "0")}");
            }
        });

    /// <summary>
    /// Gives the element currently being tested inside where(): where() puts each element in Tag2
    /// of a fresh context, and x() hands it back as the token Tag, so a sub-expression can start
    /// its chain on that element. Outside where(), it returns whatever Tag2 the caller's context
    /// holds.
    /// </summary>
    public static readonly FunctionRoutine func_x = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            return new ExpressionToken("where.x")
            {
                Tag = ctx.Tag2,
            };
        });
    /// <summary>
    /// Filters a carried sequence by evaluating the string expression once per element and keeping
    /// each element whose result text is anything other than "0", "false" or the empty string. The
    /// "1" and "0" results of math.equals() fit this test directly.
    /// </summary>
    public static readonly FunctionRoutine func_where = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var expression = parameters.GetStringValue(0);
            var oCarry = carry?.Tag;
            if (expression is null)
            {
                throw new Exception($"where(exp) must have an expression as string input");
            }

            // Any non-generic IEnumerable passes this test, so the element type is recovered from
            // the runtime type below.
            if (oCarry is IEnumerable arr)
            {
                var arrTypeIsEnumerable = arr.GetType().IsIEnumerable(out var arrInnerType);

                // The result is built as a List of the recovered element type, not a List<object>,
                // so later tests such as IEnumerable<float> or IEnumerable<QuantumSpaceInfo> still
                // match the filtered sequence.
                var resultList = Activator.CreateInstance(typeof(List<>).MakeGenericType(arrInnerType)) as IList;

                // The sub-evaluator is the shared static instance, whatever evaluator the outer
                // rule runs on.
                var subEvaluator = evaluator;

                foreach (var el in arr)
                {
                    // Each element gets its own context: Tag keeps the alert, so qspace() still
                    // finds it inside the sub-expression, and Tag2 holds the element for x().
                    var elContext = new EvaluationContext()
                    {
                        Tag = alert,
                        Tag2 = el,
                    };
                    // Only the exact strings "0", "false" and "" count as false, so text such as
                    // "0.0" or "False" keeps the element.
                    var result = subEvaluator.Evaluate(elContext, expression, true).ToString();
                    if(result != "0" && result != "false" && result != "")
                    {
                        resultList.Add(el);
                    }
                }

                // Kept elements stay in input order; an empty input or no matches gives an empty
                // list, not an error.
                return new ExpressionToken("where")
                {
                    Tag = resultList,
                };
            }
            else
            {
                throw new Exception($"Invalid source for where()");
            }
        });
    /// <summary>
    /// Joins the string values of all parameters in order, with no separator, and sets no Tag.
    /// </summary>
    public static readonly FunctionRoutine func_string_concat = new FunctionRoutine(
        (ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            return new ExpressionToken(string.Concat(parameters.Select(p => p.GetStringValue(false))));
        });
    #endregion FUNCTION ROUTINES

    /// <summary>
    /// Runs once before the class is first used, so the shared evaluator holds every function by
    /// the time any rule is evaluated.
    /// </summary>
    static ActivationRuleEvaluator()
    {
        setupEvaluator(evaluator);
    }

    /// <summary>
    /// Registers each routine under its rule name; calls with two names make both reach the same
    /// routine. It can also be called on another Evaluator, but where() inside it still evaluates
    /// its sub-expressions through the shared static one.
    /// </summary>
    public static void setupEvaluator(Evaluator evaluator)
    {
        evaluator.RegisterFunction("qspace", func_qspace);
        evaluator.RegisterFunction("entity", func_entity);
        evaluator.RegisterFunction("service", func_service);
        evaluator.RegisterFunction("name", func_name);

        // metrics.now sits between the source selectors above and the field readers below in a
        // chain.
        evaluator.RegisterFunction("metrics.now", func_metrics_now);

        evaluator.RegisterFunction("metric.health", func_metric_health);
        evaluator.RegisterFunction("metric.cpu", func_metric_cpu);
        evaluator.RegisterFunction("metric.memory.usage", func_metric_mem_usage);
        evaluator.RegisterFunction("metric.memory.mb", func_metric_mem_mb);
        evaluator.RegisterFunction("metric.network.tx", func_metric_network_tx);
        evaluator.RegisterFunction("metric.network.rx", func_metric_network_rx);
        evaluator.RegisterFunction("metric.reqs.count", func_metric_reqs_count);
        evaluator.RegisterFunction("metric.reqs.count.external", func_metric_reqs_count_external);
        evaluator.RegisterFunction("metric.rsps.statuscode.other", func_metric_rsps_statuscode_other);
        evaluator.RegisterFunction("metric.rsps.statuscode.2xx", func_metric_rsps_statuscode_2xx);
        // The 4xx and 5xx readers also answer to the short names "metric.rsps.statuscode.4" and
        // "metric.rsps.statuscode.5".
        evaluator.RegisterFunction("metric.rsps.statuscode.4xx", "metric.rsps.statuscode.4", func_metric_rsps_statuscode_4xx);
        evaluator.RegisterFunction("metric.rsps.statuscode.5xx", "metric.rsps.statuscode.5", func_metric_rsps_statuscode_5xx);
        evaluator.RegisterFunction("metric.connections", func_metric_connections);
        evaluator.RegisterFunction("metric.connections.pushhub", func_metric_connections_pushhub);
        evaluator.RegisterFunction("metric.reqs.duration", func_metric_reqs_duration);
        evaluator.RegisterFunction("metric.disk.free", func_metric_disk_free);
        evaluator.RegisterFunction("metric.disk.usage", func_metric_disk_usage);
        // Both "p" and "percentile" reach func_percentile.
        evaluator.RegisterFunction("p", "percentile", func_percentile);
        evaluator.RegisterFunction("sum", func_sum);
        evaluator.RegisterFunction("min", func_min);
        evaluator.RegisterFunction("max", func_max);
        evaluator.RegisterFunction("avg", func_avg);
        evaluator.RegisterFunction("first", func_first);
        evaluator.RegisterFunction("last", func_last);
        // "math.equal" is accepted as a second spelling of "math.equals".
        evaluator.RegisterFunction("math.equals", "math.equal", func_math_equals);

        // x and where work as a pair: where sets the element that x returns.
        evaluator.RegisterFunction("x", func_x);
        evaluator.RegisterFunction("where", func_where);

        evaluator.RegisterFunction("string.concat", func_string_concat);
    }
}
