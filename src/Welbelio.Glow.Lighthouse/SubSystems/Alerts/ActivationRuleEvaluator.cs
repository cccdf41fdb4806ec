/*
 * Defines the functions of the expression language used by alert activation rules, and a shared
 * Evaluator that has them all registered. The static constructor builds one FunctionRoutine per
 * function and then registers them through setupEvaluator. Source functions (qspace, entity) put
 * registry objects in the returned token's Tag. Navigation functions (service, name, metrics.now,
 * metric.*) read the carried token's Tag and project it, and the remaining functions reduce or
 * filter those values. Each routine switches on the runtime type of the carried Tag, with separate
 * single-object and sequence branches, and throws on any other type. The Alert travels in the
 * context's Tag; inside where(), the current element travels in Tag2.
 */
using Welbelio;
using Welbelio.ExpressionParser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Welbelio.Glow.Lighthouse.SubSystems.Alerts;

/// <summary>
/// Holds every routine in a static readonly field. The static constructor assigns each one exactly
/// once, and setupEvaluator can then register those same instances on any Evaluator passed to it.
/// </summary>
internal static class ActivationRuleEvaluator {

    /// <summary>
    /// Shared evaluator with every routine below registered. where() reuses it to evaluate its
    /// per-element expression. It is assigned after all routine fields, near the end of the static
    /// constructor.
    /// </summary>
    public static readonly Evaluator evaluator;
    /// <summary>
    /// Each routine receives three things: the context, whose Tag is read as the Alert; the call's
    /// parameters; and the carried token. It returns a new ExpressionToken. The token's text is
    /// either a label or the printed value, and its Tag holds the typed result that the next
    /// routine reads.
    /// </summary>
    public static readonly FunctionRoutine func_qspace;
    public static readonly FunctionRoutine func_entity;
    public static readonly FunctionRoutine func_service;
    public static readonly FunctionRoutine func_name;
    public static readonly FunctionRoutine func_metrics_now;
    public static readonly FunctionRoutine func_metric_health;
    public static readonly FunctionRoutine func_metric_cpu;
    public static readonly FunctionRoutine func_metric_mem_usage;
    public static readonly FunctionRoutine func_metric_mem_mb;
    public static readonly FunctionRoutine func_metric_network_tx;
    public static readonly FunctionRoutine func_metric_network_rx;
    public static readonly FunctionRoutine func_metric_reqs_count;
    public static readonly FunctionRoutine func_metric_reqs_count_external;
    public static readonly FunctionRoutine func_metric_rsps_statuscode_other;
    public static readonly FunctionRoutine func_metric_rsps_statuscode_2xx;
    public static readonly FunctionRoutine func_metric_rsps_statuscode_4xx;
    public static readonly FunctionRoutine func_metric_rsps_statuscode_5xx;
    public static readonly FunctionRoutine func_metric_connections;
    public static readonly FunctionRoutine func_metric_connections_pushhub;
    public static readonly FunctionRoutine func_metric_reqs_duration;
    public static readonly FunctionRoutine func_metric_disk_free;
    public static readonly FunctionRoutine func_metric_disk_usage;
    public static readonly FunctionRoutine func_percentile;
    public static readonly FunctionRoutine func_sum;
    public static readonly FunctionRoutine func_min;
    public static readonly FunctionRoutine func_max;
    public static readonly FunctionRoutine func_avg;
    public static readonly FunctionRoutine func_first;
    public static readonly FunctionRoutine func_last;
    public static readonly FunctionRoutine func_math_equals;
    public static readonly FunctionRoutine func_x;
    public static readonly FunctionRoutine func_where;
    public static readonly FunctionRoutine func_string_concat;

    // assign initial values to functions
    static ActivationRuleEvaluator()
    {
        // qspace(id) starts a chain from quantum spaces and does not read the carried token. The
        // Alert's QuantumSpaceId decides what can be reached. An alert bound to a space may only
        // use 'this'. An unbound alert may only use 'all', '*' or a numeric id. For example,
        // qspace('7') on an unbound alert returns the entry at key 7 of Registry.QuantumSpaces,
        // while the same call on an alert bound to a space throws.
        func_qspace = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var qspace = parameters.GetStringValue(0);
            // 'this' is tested before the numeric parse, so the keyword never reaches the id
            // branch.
            if (qspace == "this")
            {
                // An unbound alert has no space for 'this' to refer to.
                if (activationRule.QuantumSpaceId == null) {
                    throw new Exception("Cannot use 'this' for quantum space");
                }
                QuantumSpaceInfo vl = Registry.QuantumSpaces[activationRule.QuantumSpaceId.Value];
                // Tag is a single QuantumSpaceInfo, which later routines match in their
                // single-object branches.
                return new ExpressionToken("qspace") { Tag = vl };
            } else if ((qspace == "all") || (qspace == "*"))
            {
                // For a bound alert, 'all' would reach beyond its own space, so it is refused.
                if (activationRule.QuantumSpaceId != null)
                {
                    throw new Exception("Cannot use 'all' for quantum space");
                }
                // Tag is the collection of every quantum space, matched later as
                // IEnumerable<QuantumSpaceInfo>.
                var vl = Registry.QuantumSpaces.Values;
                return new ExpressionToken("qspace") { Tag = vl };
            } else if (long.TryParse(qspace, out long qid))
            {
                if (activationRule.QuantumSpaceId != null)
                {
                    throw new Exception("Cannot get a quantum space other than 'this'");
                }
                QuantumSpaceInfo vl = Registry.QuantumSpaces[qid];
                return new ExpressionToken("qspace") { Tag = vl };
            }
            else 
            {
                // Reached by null, and by any string that is neither a keyword nor a number.
                throw new Exception("Could not get quantum space");
            }
        });

        // entity(id) starts a chain from the entity manager. Unlike qspace(), it does not check
        // whether the alert is bound to a space.
        func_entity = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            var eid = parameters.GetStringValue(0);

            // Only null is rejected here; every other string goes on to the keyword test or the
            // lookup.
            if (eid == null)
            {
                throw new Exception("Entity Id parameter cannot be empty or null");
            }
            if ((eid == "all") || (eid == "*"))
            {
                // Tag is the values of the Entities collection, matched later as
                // IEnumerable<EntityManager.EntityRuntimeInfo>.
                var entities = Registry.EntityManager.Entities.Values;
                return new ExpressionToken("entity") { Tag = entities };
            }
            else 
            {
                // A lookup that misses returns null here, and that null is turned into an error.
                // service() on a single space does not do this; it passes the null on.
                var vl = Registry.EntityManager.Entities.TryGetOrDefault(eid, null);
                if (vl == null) {
                    throw new Exception("Entity Id not found");
                }
                return new ExpressionToken("entity") { Tag = vl };
            }
        });

        // service(name) moves from the carried space(s) or entity(ies) to their services. Spaces
        // accept a specific name or 'all'/'*'. Entities accept only 'all'/'*', which flattens the
        // services of every quantum space the entity holds. Any other carried Tag, including none,
        // throws.
        func_service = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            var name = parameters.GetStringValue(0);
            if (name == null)
            {
                throw new Exception("Service Name parameter cannot be empty or null");
            }


            // Only a single space allows a service to be looked up by name and still return a
            // single object.
            if (from is QuantumSpaceInfo single_qspace)
            {
                if ((name == "all") || (name == "*")) 
                {
                    var services = single_qspace.Services.Values;
                    return new ExpressionToken("service") { Tag = services };
                } else 
                {
                    // An unknown name gives a null Tag rather than an error. A later name() or
                    // metrics.now() then receives null, matches no branch, and throws its own
                    // 'Could not get' message.
                    var vl = single_qspace.Services.TryGetOrDefault(name, null);
                    return new ExpressionToken("service") { Tag = vl };
                }
            } 
            else if (from is IEnumerable<QuantumSpaceInfo> many_qspaces)
            {
                if ((name == "all") || (name == "*")) 
                {
                    // SelectMany is deferred, so the flattened list reflects the spaces' services
                    // at the time it is enumerated, not at the time of this call.
                    var services = many_qspaces.SelectMany(q => q.Services.Values);
                    return new ExpressionToken("service") { Tag = services };
                } else 
                {
                    // Each space contributes its lookup result. Misses are null, and they pass
                    // through WhereNotNull before the sequence becomes the Tag.
                    var vl = many_qspaces.Select(q => q.Services.TryGetOrDefault(name, null)).WhereNotNull();
                    return new ExpressionToken("service") { Tag = vl };
                }
            } 
            else if (from is EntityManager.EntityRuntimeInfo single_entity)
            {
                if ((name == "all") || (name == "*")) 
                {
                    // An entity's services are reached through each of its quantum spaces. An
                    // entity with two spaces of three services each therefore yields six services.
                    var services = single_entity.QuantumSpaces.Values.SelectMany(q => q.Services.Values);
                    return new ExpressionToken("service") { Tag = services };
                } else 
                {
                    // Looking up a service by name is not offered when the source is an entity.
                    throw new Exception("Only 'all' is allowed for entity services");
                }
            }
            else if (from is IEnumerable<EntityManager.EntityRuntimeInfo> many_entities)
            {
                if ((name == "all") || (name == "*")) 
                {
                    // Flattens two levels: entities, then their quantum spaces, then the services
                    // of each space.
                    var services = many_entities.SelectMany(e => e.QuantumSpaces.Values.SelectMany(q => q.Services.Values));
                    return new ExpressionToken("service") { Tag = services };
                } else 
                {
                    throw new Exception("Only 'all' is allowed for entity services");
                }
            } 
            else 
            {
                throw new Exception("Could not get services (unknown source)");
            }
        });

        // name() projects the carried object(s) to a name: Name for spaces and services, Id for
        // entities. For a single object, the token text and the Tag are both the name. For a
        // sequence, the text is the label 'name' and the Tag is a deferred sequence of names in
        // source order.
        func_name = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo single_qspace)
            {
                return new ExpressionToken(single_qspace.Name) { Tag = single_qspace.Name };
            }
            else if (from is IEnumerable<QuantumSpaceInfo> many_qspaces)
            {
                return new ExpressionToken("name") { Tag = many_qspaces.Select(x => x.Name) };
            }
            else if (from is EntityManager.EntityRuntimeInfo single_entity)
            {
                // Entities are named by their Id here.
                return new ExpressionToken(single_entity.Id) { Tag = single_entity.Id };
            }
            else if (from is IEnumerable<EntityManager.EntityRuntimeInfo> many_entities)
            {
                return new ExpressionToken("name") { Tag = many_entities.Select(x => x.Id) };
            }
            else if (from is QuantumSpaceInfo.ServiceInfo single_serviceinfo)
            {
                return new ExpressionToken(single_serviceinfo.Name) { Tag = single_serviceinfo.Name };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.ServiceInfo> many_serviceinfo)
            {
                return new ExpressionToken("name") { Tag = many_serviceinfo.Select(x => x.Name) };
            }
            else 
            {
                throw new Exception("Could not get name");
            }
        });

        // metrics.now() replaces each carried space, service or entity with the front entry of its
        // metrics log, taken with FrontOrDefault. The result is the sample(s) that the metric.*
        // routines read. Services have no log of their own here. Theirs is found in the owning
        // space's ServiceMetricsLog, under the service name.
        func_metrics_now = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo single_qspace)
            {
                var metrics = single_qspace.MetricsLog.FrontOrDefault();
                return new ExpressionToken("metrics.now") { Tag = metrics };
            }
            else if (from is IEnumerable<QuantumSpaceInfo> many_qspaces)
            {
                // One sample per space, in the same order. Because Select is deferred, the logs
                // are read when the sequence is consumed, not at this call.
                var metrics = many_qspaces.Select(x => x.MetricsLog.FrontOrDefault());
                return new ExpressionToken("metrics.now") { Tag = metrics };
            }
            else if (from is QuantumSpaceInfo.ServiceInfo single_serviceinfo)
            {
                // The service's entry is looked up by Name in its QuantumSpace's
                // ServiceMetricsLog, and the sample is the front of that entry's MetricsLog.
                var metrics = single_serviceinfo.QuantumSpace.ServiceMetricsLog.TryGetOrDefault(single_serviceinfo.Name, null).MetricsLog.FrontOrDefault();
                return new ExpressionToken("metrics.now") { Tag = metrics };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.ServiceInfo> many_serviceinfo)
            {
                var metrics = many_serviceinfo.Select(s => s.QuantumSpace.ServiceMetricsLog.TryGetOrDefault(s.Name, null).MetricsLog.FrontOrDefault());
                return new ExpressionToken("metrics.now") { Tag = metrics };
            } 
            else if (from is EntityManager.EntityRuntimeInfo single_entity)
            {
                // For entities, the Entity member of the front log entry is taken, not the entry
                // itself. Whichever metric.* branch fits its type then handles it.
                var metrics = single_entity.MetricsLog.FrontOrDefault().Entity;
                return new ExpressionToken("metrics.now") { Tag = metrics };
            }
            else if (from is IEnumerable<EntityManager.EntityRuntimeInfo> many_entities)
            {
                var metrics = many_entities.Select(q => q.MetricsLog.FrontOrDefault().Entity);
                return new ExpressionToken("metrics.now") { Tag = metrics };
            }
            else 
            {
                throw new Exception("Could not get metrics range");
            }
        });

        // metric.health() reads Health from a quantum-space sample or an entity sample. It returns
        // one value or a deferred sequence of values, and every other metric.* routine follows the
        // same four-branch pattern. Any other carried Tag throws, including a space or entity that
        // has not yet gone through metrics.now().
        func_metric_health = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.health") { Tag = single_qspace.Health };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.health") { Tag = many_qspaces.Select(x => x.Health) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.health") { Tag = metricssample.Health };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.health") { Tag = many_entities.Select(s => s.Health) };
            }
            else 
            {
                throw new Exception("Could not get metrics health");
            }
        });

        // metric.cpu() projects CPU_Usage. The aggregates accept only float, int or uint
        // sequences, so a sequence result can be reduced only if CPU_Usage has one of those types.
        func_metric_cpu = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.cpu") { Tag = single_qspace.CPU_Usage };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.cpu") { Tag = many_qspaces.Select(x => x.CPU_Usage) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.cpu") { Tag = metricssample.CPU_Usage };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.cpu") { Tag = many_entities.Select(s => s.CPU_Usage) };
            }
            else 
            {
                throw new Exception("Could not get metrics metric.cpu");
            }
        });
        
        // metric.memory.usage() projects Memory_Usage. The token text is only a label; the value
        // travels in Tag.
        func_metric_mem_usage = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metrics.memory.usage") { Tag = single_qspace.Memory_Usage };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metrics.memory.usage") { Tag = many_qspaces.Select(x => x.Memory_Usage) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.memory.usage") { Tag = metricssample.Memory_Usage };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.memory.usage") { Tag = many_entities.Select(s => s.Memory_Usage) };
            }
            else 
            {
                throw new Exception("Could not get metrics memory.usage");
            }
        });

        // metric.memory.mb() projects Memory_Used_MB, the same way for quantum-space and entity
        // samples.
        func_metric_mem_mb = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.memory.mb") { Tag = single_qspace.Memory_Used_MB };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.memory.mb") { Tag = many_qspaces.Select(x => x.Memory_Used_MB) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.memory.mb") { Tag = metricssample.Memory_Used_MB };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.memory.mb") { Tag = many_entities.Select(s => s.Memory_Used_MB) };
            }
            else 
            {
                throw new Exception("Could not get metrics memory.mb");
            }
        });

        // metric.network.tx() projects NetworkTx. A single value from here can go straight into
        // math.equals(), which handles float, int, uint and long values.
        func_metric_network_tx = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.network.tx") { Tag = single_qspace.NetworkTx };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.network.tx") { Tag = many_qspaces.Select(x => x.NetworkTx) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.network.tx") { Tag = metricssample.NetworkTx };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.network.tx") { Tag = many_entities.Select(s => s.NetworkTx) };
            }
            else 
            {
                throw new Exception("Could not get metrics network.tx");
            }
        });

        // metric.network.rx() projects NetworkRx; it mirrors metric.network.tx() branch for
        // branch.
        func_metric_network_rx = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.network.rx") { Tag = single_qspace.NetworkRx };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.network.rx") { Tag = many_qspaces.Select(x => x.NetworkRx) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.network.rx") { Tag = metricssample.NetworkRx };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.network.rx") { Tag = many_entities.Select(s => s.NetworkRx) };
            }
            else 
            {
                throw new Exception("Could not get metrics network.rx");
            }
        });

        // metric.reqs.count() projects RequestCount from either kind of sample.
        func_metric_reqs_count = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.reqs.count") { Tag = single_qspace.RequestCount };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.reqs.count") { Tag = many_qspaces.Select(x => x.RequestCount) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.reqs.count") { Tag = metricssample.RequestCount };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.reqs.count") { Tag = many_entities.Select(s => s.RequestCount) };
            }
            else 
            {
                throw new Exception("Could not get metrics reqs.count");
            }
        });

        // metric.reqs.count.external() reads IncomingRequestCount from quantum-space samples.
        func_metric_reqs_count_external = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.reqs.count.external") { Tag = single_qspace.IncomingRequestCount };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.reqs.count.external") { Tag = many_qspaces.Select(x => x.IncomingRequestCount) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                // Entity samples supply RequestCount here, so for entities this returns the same
                // value as metric.reqs.count().
                return new ExpressionToken("metric.reqs.count.external") { Tag = metricssample.RequestCount };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.reqs.count.external") { Tag = many_entities.Select(s => s.RequestCount) };
            }
            else 
            {
                throw new Exception("Could not get metrics reqs.count.external");
            }
        });

        // Projects ResponseStatusCodes_000 and is registered under the name
        // metric.rsps.statuscode.other.
        func_metric_rsps_statuscode_other = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.rsps.statuscode.other") { Tag = single_qspace.ResponseStatusCodes_000 };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.rsps.statuscode.other") { Tag = many_qspaces.Select(x => x.ResponseStatusCodes_000) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.rsps.statuscode.other") { Tag = metricssample.ResponseStatusCodes_000 };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.rsps.statuscode.other") { Tag = many_entities.Select(s => s.ResponseStatusCodes_000) };
            }
            else 
            {
                throw new Exception("Could not get metrics rsps.statuscode.other");
            }
        });

        // Projects ResponseStatusCodes_2xx from either kind of sample.
        func_metric_rsps_statuscode_2xx = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.rsps.statuscode.2xx") { Tag = single_qspace.ResponseStatusCodes_2xx };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.rsps.statuscode.2xx") { Tag = many_qspaces.Select(x => x.ResponseStatusCodes_2xx) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.rsps.statuscode.2xx") { Tag = metricssample.ResponseStatusCodes_2xx };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.rsps.statuscode.2xx") { Tag = many_entities.Select(s => s.ResponseStatusCodes_2xx) };
            }
            else 
            {
                throw new Exception("Could not get metrics rsps.statuscode.2xx");
            }
        });

        // Projects ResponseStatusCodes_4xx. setupEvaluator also passes a shorter second name for
        // this routine.
        func_metric_rsps_statuscode_4xx = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.rsps.statuscode.4xx") { Tag = single_qspace.ResponseStatusCodes_4xx };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.rsps.statuscode.4xx") { Tag = many_qspaces.Select(x => x.ResponseStatusCodes_4xx) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.rsps.statuscode.4xx") { Tag = metricssample.ResponseStatusCodes_4xx };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.rsps.statuscode.4xx") { Tag = many_entities.Select(s => s.ResponseStatusCodes_4xx) };
            }
            else 
            {
                throw new Exception("Could not get metrics rsps.statuscode.4xx");
            }
        });

        // Projects ResponseStatusCodes_5xx. Like the 4xx routine, it is given a shorter second
        // name when registered.
        func_metric_rsps_statuscode_5xx = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.rsps.statuscode.5xx") { Tag = single_qspace.ResponseStatusCodes_5xx };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.rsps.statuscode.5xx") { Tag = many_qspaces.Select(x => x.ResponseStatusCodes_5xx) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.rsps.statuscode.5xx") { Tag = metricssample.ResponseStatusCodes_5xx };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.rsps.statuscode.5xx") { Tag = many_entities.Select(s => s.ResponseStatusCodes_5xx) };
            }
            else 
            {
                throw new Exception("Could not get metrics rsps.statuscode.5xx");
            }
        });

        // metric.connections() projects ConnectedClients.
        func_metric_connections = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.connections") { Tag = single_qspace.ConnectedClients };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.connections") { Tag = many_qspaces.Select(x => x.ConnectedClients) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.connections") { Tag = metricssample.ConnectedClients };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.connections") { Tag = many_entities.Select(s => s.ConnectedClients) };
            }
            else 
            {
                throw new Exception("Could not get metrics connections");
            }
        });

        // metric.connections.pushhub() projects ConnectedPushHubClients.
        func_metric_connections_pushhub = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.connections.pushhub") { Tag = single_qspace.ConnectedPushHubClients };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.connections.pushhub") { Tag = many_qspaces.Select(x => x.ConnectedPushHubClients) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.connections.pushhub") { Tag = metricssample.ConnectedPushHubClients };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.connections.pushhub") { Tag = many_entities.Select(s => s.ConnectedPushHubClients) };
            }
            else 
            {
                throw new Exception("Could not get metrics connections.pushhub");
            }
        });

        // metric.reqs.duration() projects RequestDuration. p() accepts MetricsPercentiles1<float>
        // or MetricsPercentiles1<uint> values and sequences, so a percentile can be taken from
        // this result only if RequestDuration has one of those types.
        func_metric_reqs_duration = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.reqs.duration") { Tag = single_qspace.RequestDuration };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.reqs.duration") { Tag = many_qspaces.Select(x => x.RequestDuration) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.reqs.duration") { Tag = metricssample.RequestDuration };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.reqs.duration") { Tag = many_entities.Select(s => s.RequestDuration) };
            }
            else 
            {
                throw new Exception("Could not get metrics reqs.duration");
            }
        });

        // metric.disk.free() projects Disk_Free.
        func_metric_disk_free = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.disk.free") { Tag = single_qspace.Disk_Free };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.disk.free") { Tag = many_qspaces.Select(x => x.Disk_Free) };
            } else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.disk.free") { Tag = metricssample.Disk_Free };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.disk.free") { Tag = many_entities.Select(s => s.Disk_Free) };
            }
            else 
            {
                throw new Exception("Could not get metrics disk.free");
            }
        });

        // metric.disk.usage() projects Disk_Usage, completing the set of per-sample projections.
        func_metric_disk_usage = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from is QuantumSpaceInfo.MetricsSample single_qspace)
            {
                return new ExpressionToken("metric.disk.usage") { Tag = single_qspace.Disk_Usage };
            }
            else if (from is IEnumerable<QuantumSpaceInfo.MetricsSample> many_qspaces)
            {
                return new ExpressionToken("metric.disk.usage") { Tag = many_qspaces.Select(x => x.Disk_Usage) };
            }
            else if (from is EntityManager.MetricsSample metricssample)
            {
                return new ExpressionToken("metric.disk.usage") { Tag = metricssample.Disk_Usage };
            }
            else if (from is IEnumerable<EntityManager.MetricsSample> many_entities)
            {
                return new ExpressionToken("metric.disk.usage") { Tag = many_entities.Select(s => s.Disk_Usage) };
            }
            else 
            {
                throw new Exception("Could not get metrics disk.usage");
            }
        });

        // p(n) picks one percentile from a MetricsPercentiles1 value, or a sequence of them, of
        // float or uint. n is matched as an exact string, so only '0', '50', '75', '95' and '100'
        // are accepted; '95.0' falls to the error. For a single value with P95 = 2.5f, p(95) gives
        // text '2.5' and Tag 2.5f. For a sequence, the text is 'p(95)' and the Tag is a deferred
        // float sequence.
        func_percentile = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var percentile = parameters.GetStringValue(0);
            var from = carry?.Tag;

            // The single-value checks come before the sequence checks, and the float checks before
            // the uint ones; each branch yields values of its own element type.
            if (from is Welbelio.MetricsPercentiles1<float> single_mp_f)
            {
                switch (percentile)
                {
                    case "0": return new ExpressionToken(single_mp_f.P0.ToStringInvariant()) { Tag = single_mp_f.P0 };
                    case "50": return new ExpressionToken(single_mp_f.P50.ToStringInvariant()) { Tag = single_mp_f.P50 };
                    case "75": return new ExpressionToken(single_mp_f.P75.ToStringInvariant()) { Tag = single_mp_f.P75 };
                    case "95": return new ExpressionToken(single_mp_f.P95.ToStringInvariant()) { Tag = single_mp_f.P95 };
                    case "100": return new ExpressionToken(single_mp_f.P100.ToStringInvariant()) { Tag = single_mp_f.P100 };
                    default: throw new Exception("Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            } 
            else if (from is IEnumerable<Welbelio.MetricsPercentiles1<float>> many_mps_f)
            {
                // Sequence results carry no computed text, only the label. The values stay lazy
                // until an aggregate such as avg() consumes them.
                switch (percentile)
                {
                    case "0": 
                        return new ExpressionToken("p(0)") { Tag = many_mps_f.Select(x => x.P0) };
                    case "50": 
                        return new ExpressionToken("p(50)") { Tag = many_mps_f.Select(x => x.P50) };
                    case "75":
                        return new ExpressionToken("p(75)") { Tag = many_mps_f.Select(x => x.P75) };
                    case "95":
                        return new ExpressionToken("p(95)") { Tag = many_mps_f.Select(x => x.P95) };
                    case "100":
                        return new ExpressionToken("p(100)") { Tag = many_mps_f.Select(x => x.P100) };
                    default: throw new Exception("Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            } 
            else if (from is Welbelio.MetricsPercentiles1<uint> single_mp_u)
            {
                // The uint branches mirror the float ones. Their sequences reach the uint paths of
                // the aggregates and of math.equals().
                switch (percentile)
                {
                    case "0": return new ExpressionToken(single_mp_u.P0.ToStringInvariant()) { Tag = single_mp_u.P0 };
                    case "50": return new ExpressionToken(single_mp_u.P50.ToStringInvariant()) { Tag = single_mp_u.P50 };
                    case "75": return new ExpressionToken(single_mp_u.P75.ToStringInvariant()) { Tag = single_mp_u.P75 };
                    case "95": return new ExpressionToken(single_mp_u.P95.ToStringInvariant()) { Tag = single_mp_u.P95 };
                    case "100": return new ExpressionToken(single_mp_u.P100.ToStringInvariant()) { Tag = single_mp_u.P100 };
                    default: throw new Exception("Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            } 
            else if (from is IEnumerable<Welbelio.MetricsPercentiles1<uint>> many_mps_u)
            {
                switch (percentile)
                {
                    case "0": 
                        return new ExpressionToken("p(0)") { Tag = many_mps_u.Select(x => x.P0) };
                    case "50": 
                        return new ExpressionToken("p(50)") { Tag = many_mps_u.Select(x => x.P50) };
                    case "75": 
                        return new ExpressionToken("p(75)") { Tag = many_mps_u.Select(x => x.P75) };
                    case "95": 
                        return new ExpressionToken("p(95)") { Tag = many_mps_u.Select(x => x.P95) };
                    case "100":
                        return new ExpressionToken("p(100)") { Tag = many_mps_u.Select(x => x.P100) };
                    default: throw new Exception("Unknown percentile. Available percentiles are 0, 50, 75, 95, 100");
                }
            }
            else 
            {
                throw new Exception("Could not detect percentile type");
            }
        });

        // sum() totals a carried float, int or uint sequence. A float sequence gives a float
        // total. An int sequence uses LINQ's checked sum, which throws OverflowException when the
        // total leaves int range. uint values are widened to long first, so two readings of
        // 3,000,000,000 give a long Tag of 6,000,000,000. An empty sequence sums to 0.
        func_sum = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    // The sum is computed once for the text and once for the Tag, so a deferred
                    // Select source is enumerated twice.
                    return new ExpressionToken(f.Sum().ToStringInvariant()) { Tag = f.Sum() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.Sum().ToStringInvariant()) { Tag = i.Sum() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    // Because the Tag here is a long, a following math.equals() goes through its
                    // long branch.
                    return new ExpressionToken(u.Sum(u => (long)u).ToStringInvariant()) { Tag = u.Sum(u => (long)u) };
                }
                else 
                {   
                    throw new Exception("Could not get sum() from enumerable");
                }
            }
            else 
            {
                // sum() has no parameter form; without a carried value it throws.
                throw new Exception("Invalid source for sum()");
            }
        });

        // min() has two forms. With a carried float, int or uint sequence, it returns the smallest
        // element. With no carry, it compares its first two parameters parsed as invariant-culture
        // floats, so min(3, 7.5) gives '3'. LINQ Min throws InvalidOperationException on an empty
        // value-type sequence, for example after where() has dropped every element.
        func_min = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var p0 = parameters.GetStringValue(0);
            var p1 = parameters.GetStringValue(1);
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    return new ExpressionToken(f.Min().ToStringInvariant()) { Tag = f.Min() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.Min().ToStringInvariant()) { Tag = i.Min() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    return new ExpressionToken(u.Min().ToStringInvariant()) { Tag = u.Min() };
                }
                else 
                {   
                    throw new Exception("Could not get min() from enumerable");
                }
            }
            else 
            {
                // Both parameters must parse. If either one is not a number, the call ends in the
                // throw below.
                if (float.TryParse(p0, NumberStyles.Float, CultureInfo.InvariantCulture, out float value1) && float.TryParse(p1, NumberStyles.Float, CultureInfo.InvariantCulture, out float value2))
                {
                    // The parameter form returns text only, with no Tag. A following routine that
                    // reads carry?.Tag therefore sees null.
                    return new ExpressionToken(Math.Min(value1, value2).ToStringInvariant());
                }
                else 
                {
                    throw new Exception("Too many parameters for min()");
                }
            }
        });

        // max() mirrors min(). It returns the largest element of a carried sequence, or the larger
        // of two float parameters, so max(3, 7.5) gives '7.5'. An empty sequence throws
        // InvalidOperationException from LINQ Max.
        func_max = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var p0 = parameters.GetStringValue(0);
            var p1 = parameters.GetStringValue(1);
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    return new ExpressionToken(f.Max().ToStringInvariant()) { Tag = f.Max() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.Max().ToStringInvariant()) { Tag = i.Max() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    return new ExpressionToken(u.Max().ToStringInvariant()) { Tag = u.Max() };
                }
                else 
                {   
                    throw new Exception("Could not get max() from enumerable");
                }
            }
            else 
            {
                // As in min(), both parameters are parsed with the invariant culture, so '7.5' is
                // accepted and '7,5' is not.
                if (float.TryParse(p0, NumberStyles.Float, CultureInfo.InvariantCulture, out float value1) && float.TryParse(p1, NumberStyles.Float, CultureInfo.InvariantCulture, out float value2))
                {
                    return new ExpressionToken(Math.Max(value1, value2).ToStringInvariant());
                }
                else 
                {
                    throw new Exception("Too many parameters for max()");
                }
            }
        });

        // avg() averages a carried sequence or two float parameters. LINQ Average returns a float
        // for float sequences, and a double for int sequences and for the long-widened uint
        // values. The ints 1 and 2 therefore give a Tag of 1.5 as a double. An empty sequence
        // throws InvalidOperationException.
        func_avg = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var p0 = parameters.GetStringValue(0);
            var p1 = parameters.GetStringValue(1);
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    return new ExpressionToken(f.Average().ToStringInvariant()) { Tag = f.Average() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.Average().ToStringInvariant()) { Tag = i.Average() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    // Widening to long keeps the running total from overflowing uint before the
                    // division.
                    return new ExpressionToken(u.Average(u => (long)u).ToStringInvariant()) { Tag = u.Average(u => (long)u) };
                }
                else 
                {   
                    throw new Exception("Could not get avg() from enumerable");
                }
            }
            else 
            { 
                if (float.TryParse(p0, NumberStyles.Float, CultureInfo.InvariantCulture, out float value1) && float.TryParse(p1, NumberStyles.Float, CultureInfo.InvariantCulture, out float value2))
                {
                    // The parameter form computes the midpoint in float, so avg(3, 4) gives '3.5';
                    // the token has no Tag.
                    return new ExpressionToken(((value1 + value2) / 2).ToStringInvariant());
                }
                else 
                {
                    throw new Exception("Too many parameters for avg()");
                }
            }
        });

        // first() returns the first element of a carried float, int or uint sequence. With
        // FirstOrDefault, an empty sequence gives 0 instead of an error, so an empty where()
        // result reads as 0.
        func_first = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    // Evaluated twice, once for the text and once for the Tag; both read the same
                    // source.
                    return new ExpressionToken(f.FirstOrDefault().ToStringInvariant()) { Tag = f.FirstOrDefault() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.FirstOrDefault().ToStringInvariant()) { Tag = i.FirstOrDefault() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    return new ExpressionToken(u.FirstOrDefault().ToStringInvariant()) { Tag = u.FirstOrDefault() };
                }
                else 
                {   
                    throw new Exception("Could not get first() from enumerable");
                }
            }
            else 
            {
                throw new Exception("Invalid source for first()");
            }
        });

        // last() mirrors first(). LastOrDefault returns the final element, or 0 for an empty
        // sequence. Like the other aggregates, it enumerates the source once for the text and once
        // for the Tag.
        func_last = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var from = carry?.Tag;

            if (from != null)
            {
                if (from is IEnumerable<float> f)
                {
                    return new ExpressionToken(f.LastOrDefault().ToStringInvariant()) { Tag = f.LastOrDefault() };
                }
                else if (from is IEnumerable<int> i)
                {
                    return new ExpressionToken(i.LastOrDefault().ToStringInvariant()) { Tag = i.LastOrDefault() };
                }
                else if (from is IEnumerable<uint> u)
                {
                    return new ExpressionToken(u.LastOrDefault().ToStringInvariant()) { Tag = u.LastOrDefault() };
                }
                else 
                {   
                    throw new Exception("Could not get last() from enumerable");
                }
            }
            else 
            {
                throw new Exception("Invalid source for last()");
            }
        });

        // math.equals() tests closeness and returns the text '1' or '0' with no Tag. With a
        // carried value, p0 is the comparator and the optional p1 is the tolerance, which defaults
        // to 0. Without a carried value, p0 is the value, p1 the comparator and the optional p2
        // the tolerance. A sequence passes only if every element matches, so an empty sequence
        // gives '1', because All is true when there are no elements.
        func_math_equals = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            var p0 = parameters.GetStringValue(0);
            var p1 = parameters.GetStringValue(1);
            var p2 = parameters.GetStringValue(2);
            var from = carry?.Tag;

            if (from != null)
            {
                // In the carried form, p0 must be present and numeric. This check runs before the
                // type dispatch, so a bad comparator is reported even when the carried type is
                // unsupported.
                if (p0 == null || !float.TryParse(p0, NumberStyles.Float, CultureInfo.InvariantCulture, out float comparator))
                {
                    throw new Exception("invalid comparator for math.equals()");
                }
                
                float error = 0;
                // error stays 0 when p1 is null. A non-null p1 that does not parse raises an error
                // rather than quietly becoming 0.
                if (p1 != null && !float.TryParse(p1, NumberStyles.Float, CultureInfo.InvariantCulture, out error))
                {
                    throw new Exception("invalid error for math.equals()");
                }

                // The single-value branches cover float, int and uint metric values, plus the long
                // Tag that sum() produces for uint sequences.
                if (from is float f)
                {
                    return new ExpressionToken(f.AlmostEqual(comparator, error) ? "1" : "0");
                }
                else if (from is int i)
                {
                    // The int cast truncates toward zero, so a comparator of 2.9 with an error of
                    // 0.5 becomes 2 and 0.
                    return new ExpressionToken(i.AlmostEqual((int)comparator, (int)error) ? "1" : "0");
                }
                else if (from is uint u)
                {
                    return new ExpressionToken(u.AlmostEqual((uint)comparator, (uint)error) ? "1" : "0");
                }
                else if (from is long l)
                {
                    // The long case does the test inline as |l − comparator| ≤ |error|. With l =
                    // 105, comparator 100 and error 5, 5 ≤ 5 holds, so the result is '1'.
                    return new ExpressionToken(Math.Abs(l - (long)comparator) <= Math.Abs((long)error) ? "1" : "0");
                }
                else if (from is IEnumerable<float> fe)
                {
                    // All stops at the first element that fails, so a deferred source may be only
                    // partly enumerated.
                    return new ExpressionToken(fe.All(s => s.AlmostEqual(comparator, error)) ? "1" : "0");
                }
                else if (from is IEnumerable<int> ie)
                {
                    return new ExpressionToken(ie.All(s => s.AlmostEqual((int)comparator, (int)error)) ? "1" : "0");
                }
                else if (from is IEnumerable<uint> ue)
                {
                    return new ExpressionToken(ue.All(s => s.AlmostEqual((uint)comparator, (uint)error)) ? "1" : "0");
                }
                else 
                {   
                    throw new Exception("Could not get math.equals() from enumerable");
                }
            }
            else 
            { 
                // Without a carried value, every operand comes from the parameters.
                // math.equals(0.1, 0.12, 0.05) compares 0.1 with 0.12 using the tolerance 0.05.
                if (!float.TryParse(p0, NumberStyles.Float, CultureInfo.InvariantCulture, out float p0f)) 
                {
                    throw new Exception("invalid value for math.equals()");
                }
                if (!float.TryParse(p1, NumberStyles.Float, CultureInfo.InvariantCulture, out float p1f))
                {
                    throw new Exception("invalid comparator for math.equals()");
                }
                
                float error = 0;
                if (p2 != null && !float.TryParse(p2, NumberStyles.Float, CultureInfo.InvariantCulture, out error))
                {
                    throw new Exception("invalid error for math.equals()");
                }

                return new ExpressionToken(p0f.AlmostEqual(p1f, error) ? "1" : "0");
            }
        });

        // x() returns ctx.Tag2. The per-element context that where() builds sets Tag2 to the
        // element under test, so inside where() this yields that element.
        func_x = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var tag = ctx.Tag2;
            return new ExpressionToken("where.x") { Tag = tag };
        });

        // where(expr) filters a carried sequence by evaluating expr once per element with the
        // shared evaluator. Each evaluation gets a fresh context whose Tag is the same Alert and
        // whose Tag2 is the element. An element is kept, in order, when the printed result is
        // anything except '0', 'false' or the empty string. So math.equals() returning '1' keeps
        // an element and '0' drops it.
        func_where = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var alert = ctx.Tag as Alert;
            var p0 = parameters.GetStringValue(0);
            var from = carry?.Tag;

            // The expression arrives as a string parameter and is evaluated separately for every
            // element.
            if (p0 == null)
            {
                throw new Exception("where(exp) must have an expression as string input");
            }

            if (from is IEnumerable ie)
            {
                // The element type found here is used to build a List of that type. A filtered
                // float sequence therefore remains an IEnumerable<float>, and sum(), min() and the
                // other aggregates still recognise it.
                Extensions.IsIEnumerable(ie.GetType(), out Type elementType);
                IList a = Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType)) as IList;
                // The field is read when where() runs, by which time the static constructor has
                // assigned it.
                var eval = evaluator;
                foreach (var item in ie)
                {
                    // A new context per element means one element's Tag2 is never seen while
                    // another element's expression is being evaluated.
                    var ctx2 = new EvaluationContext { Tag = alert, Tag2 = item };
                    var evalRes = eval.Evaluate(ctx2, p0, true);


                    var v = evalRes.ToString();
                    // The test compares the printed text, not a number. '0.0' or 'False' therefore
                    // differ from the three listed strings and keep the element.
                    if (v != "0" && v != "false" && v != "") 
                    {
                        a.Add(item);
                    }
                }
                // When nothing matches, an empty list is returned. first() and last() read it as
                // 0, while min(), max() and avg() throw on it.
                return new ExpressionToken("where") { Tag = a };
            } 
            else 
            {
                throw new Exception("Invalid source for where()");
            }

        });

        // string.concat(...) joins the string value of every parameter in order, with no
        // separator, and ignores the carried token.
        func_string_concat = new FunctionRoutine((ctx, parameters, carry) =>
        {
            var activationRule = ctx.Tag as Alert;
            return new ExpressionToken(string.Concat(parameters.Select(p => p.GetStringValue(false))));
        });

        // Created only after every routine field has been assigned, because setupEvaluator reads
        // those fields, which are null until assigned.
        evaluator = new Evaluator();

        setupEvaluator(evaluator);
    }

    /// <summary>
    /// Registers each routine under its expression name on the given evaluator. The method is
    /// public, so another Evaluator can be given the same functions. A call from outside this class
    /// triggers type initialisation first, so the fields are already filled.
    /// </summary>
    public static void setupEvaluator(Evaluator evaluator) {

        evaluator.RegisterFunction("qspace", func_qspace);
        evaluator.RegisterFunction("entity", func_entity);
        evaluator.RegisterFunction("service", func_service);
        evaluator.RegisterFunction("name", func_name);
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
        // Here, and for 5xx, p and math.equals, a second name is passed alongside the main one.
        evaluator.RegisterFunction("metric.rsps.statuscode.4xx", "metric.rsps.statuscode.4", func_metric_rsps_statuscode_4xx);
        evaluator.RegisterFunction("metric.rsps.statuscode.5xx", "metric.rsps.statuscode.5", func_metric_rsps_statuscode_5xx);
        evaluator.RegisterFunction("metric.connections", func_metric_connections);
        evaluator.RegisterFunction("metric.connections.pushhub", func_metric_connections_pushhub);
        evaluator.RegisterFunction("metric.reqs.duration", func_metric_reqs_duration);
        evaluator.RegisterFunction("metric.disk.free", func_metric_disk_free);
        evaluator.RegisterFunction("metric.disk.usage", func_metric_disk_usage);
        evaluator.RegisterFunction("p", "percentile", func_percentile);
        evaluator.RegisterFunction("sum", func_sum);
        evaluator.RegisterFunction("min", func_min);
        evaluator.RegisterFunction("max", func_max);
        evaluator.RegisterFunction("avg", func_avg);
        evaluator.RegisterFunction("first", func_first);
        evaluator.RegisterFunction("last", func_last);
        evaluator.RegisterFunction("math.equals", "math.equal", func_math_equals);
        // x is registered like every other function, but it only has a meaningful value inside a
        // where() expression.
        evaluator.RegisterFunction("x", func_x);
        evaluator.RegisterFunction("where", func_where);
        evaluator.RegisterFunction("string.concat", func_string_concat);
    }

}
