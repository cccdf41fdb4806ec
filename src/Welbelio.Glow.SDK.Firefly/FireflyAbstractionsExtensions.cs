/*
 * Registers job and state-machine workers, background workers and hosted services in a service
 * collection, and adds response, logging and reflection helpers. Each AddApp…Worker call stores a
 * registration object as a singleton instance descriptor and returns a builder that holds that
 * same object, so later fluent calls change the registration the container will hand out. The
 * hosted-service helpers register the concrete type once and have the other service types resolve
 * to it, so one instance serves them all. The logger and resolver helpers only forward to static
 * callbacks that are null until assigned, and do nothing while unset.
 */
using MessagePack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers;
using Welbelio.Glow.SDK.Firefly.AppStateMachineWorkerHelpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.RateLimiting;

namespace Welbelio.Glow.SDK.Firefly
{
    public static partial class FireflyAbstractionsExtensions
    {
        /// <summary>
        /// Null until assigned; while unset, a resolver passed to AddInteropMessagePackResolver is
        /// dropped without error.
        /// </summary>
        internal static Action<IFormatterResolver> _GlobalResolverRegisterCB = null;

        /// <summary>
        /// The service collection is not touched: the resolver only goes to the callback, and the
        /// same collection is returned for chaining.
        /// </summary>
        public static IServiceCollection AddInteropMessagePackResolver(this IServiceCollection services, IFormatterResolver resolver)
        {
            _GlobalResolverRegisterCB?.Invoke(resolver);
            return services;
        }

        /// <summary>
        /// Mutable settings that the builder methods fill in after registration. Fields never set
        /// keep their defaults: Queue, JobType, RateLimiter, Controller and both predicates stay
        /// null, Parallelism stays 0, and GlobalSingleConsumer stays false.
        /// </summary>
        internal abstract class AppJobWorkerRegistration : IAppJobWorkerRegistration
        {
            public string Queue;
            public Welbelio.Glow.SDK.GlowAppScope Scope;
            public Type Type;
            public Type JobType;


            public RateLimiter RateLimiter;
            public Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers.IAppJobWorkerController Controller;
            public int Parallelism;
            public bool GlobalSingleConsumer;
            public WorkerRunPredicateDelegate When;
            public WorkerRunAsyncPredicateDelegate WhenAsync;
        }

        /// <summary>
        /// Has no members; its type argument gives each worker type its own runtime type.
        /// TryAddEnumerable skips a descriptor whose service and implementation types are already
        /// present, and for an instance the implementation type is the instance's runtime type. So
        /// only the first registration for a given TWorker is kept, and a later call's builder
        /// changes an object that is not in the collection.
        /// </summary>
        internal sealed class AppJobWorkerRegistration<T> : AppJobWorkerRegistration
        {
        }

        /// <summary>
        /// Records the job type; Queue is left null. Use the string overload to set a queue.
        /// </summary>
        public static IAppJobWorkerBuilder AddAppJobWorker<TWorker, TJob>(this IServiceCollection services, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppJobWorker<TJob>
        {
            var registration = new AppJobWorkerRegistration<TWorker>
            {
                Scope = scope,
                Type = typeof(TWorker),
                JobType = typeof(TJob)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppJobWorkerRegistration), registration));
            return new AppJobWorkerBuilder(services, registration);
        }

        /// <summary>
        /// Sets neither Queue nor JobType; only the scope and worker type are recorded.
        /// </summary>
        public static IAppJobWorkerBuilder AddAppJobWorker<TWorker>(this IServiceCollection services, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppJobWorker
        {
            var registration = new AppJobWorkerRegistration<TWorker>
            {
                Scope = scope,
                Type = typeof(TWorker)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppJobWorkerRegistration), registration));
            return new AppJobWorkerBuilder(services, registration);
        }

        /// <summary>
        /// The same as the overload above, plus the queue name. The queue does not change
        /// deduplication, so the same TWorker under a second queue is not added.
        /// </summary>
        public static IAppJobWorkerBuilder AddAppJobWorker<TWorker>(this IServiceCollection services, string queue, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppJobWorker
        {
            var registration = new AppJobWorkerRegistration<TWorker>
            {
                Queue = queue,
                Scope = scope,
                Type = typeof(TWorker)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppJobWorkerRegistration), registration));
            return new AppJobWorkerBuilder(services, registration);
        }

        /// <summary>
        /// Every builder extension casts to the private AppJobWorkerBuilder. A builder from
        /// elsewhere throws InvalidCastException. Because the registration is the stored instance,
        /// the change is visible through the container.
        /// </summary>
        public static IAppJobWorkerBuilder WithScope(this IAppJobWorkerBuilder builder, GlowAppScope scope)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.Scope = scope;

            return builder;
        }

        public static IAppJobWorkerBuilder WithRateLimitter(this IAppJobWorkerBuilder builder, RateLimiter rateLimiter)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.RateLimiter = rateLimiter;

            return builder;
        }

        public static IAppJobWorkerBuilder WithController(this IAppJobWorkerBuilder builder, Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers.IAppJobWorkerController controller)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.Controller = controller;

            return builder;
        }

        /// <summary>
        /// Stored as given with no range check. A registration that never calls this keeps
        /// Parallelism at 0.
        /// </summary>
        public static IAppJobWorkerBuilder WithParallelism(this IAppJobWorkerBuilder builder, int parallelism)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.Parallelism = parallelism;

            return builder;
        }

        /// <summary>
        /// Forces Parallelism to 1. A later WithParallelism call overwrites it, so the order of
        /// calls decides the final value.
        /// </summary>
        public static IAppJobWorkerBuilder SingleGlobalConsumer(this IAppJobWorkerBuilder builder)
        {
            var registration = ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration;
            
            registration.GlobalSingleConsumer = true;
            registration.Parallelism = 1;

            return builder;
        }

        /// <summary>
        /// Parallelism becomes 1 even when isSingleton is false. Passing false therefore still
        /// limits the worker to one, while clearing the global flag.
        /// </summary>
        public static IAppJobWorkerBuilder SingleGlobalConsumer(this IAppJobWorkerBuilder builder, bool isSingleton)
        {
            var registration = ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration;

            registration.GlobalSingleConsumer = isSingleton;
            registration.Parallelism = 1;

            return builder;
        }

        /// <summary>
        /// The synchronous and asynchronous predicates live in separate fields. Setting one does
        /// not clear the other, so both can end up set.
        /// </summary>
        public static IAppJobWorkerBuilder When(this IAppJobWorkerBuilder builder, Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers.WorkerRunPredicateDelegate predicate)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.When = predicate;

            return builder;
        }

        public static IAppJobWorkerBuilder When(this IAppJobWorkerBuilder builder, Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers.WorkerRunAsyncPredicateDelegate predicate)
        {
            ((AppJobWorkerBuilder)builder).AppJobWorkerRegistration.WhenAsync = predicate;

            return builder;
        }

        /// <summary>
        /// Carries the collection and the live registration. The extension methods reach the
        /// registration only through a cast to this class.
        /// </summary>
        private class AppJobWorkerBuilder : IAppJobWorkerBuilder
        {
            public IServiceCollection Services { get; private set; }
            public AppJobWorkerRegistration AppJobWorkerRegistration { get; set; }

            public AppJobWorkerBuilder(IServiceCollection Services, AppJobWorkerRegistration AppJobWorkerRegistration)
            {
                this.Services = Services;
                this.AppJobWorkerRegistration = AppJobWorkerRegistration;
            }
        }




        /// <summary>
        /// Has the same shape as the job registration, except that a Bucket replaces Queue and
        /// there are no run predicates. The same defaults apply: null references, Parallelism 0 and
        /// GlobalSingleConsumer false.
        /// </summary>
        internal abstract class AppStateMachineWorkerRegistration : IAppStateMachineWorkerRegistration
        {
            public string Bucket;
            public Welbelio.Glow.SDK.GlowAppScope Scope;
            public Type Type;

            public Type StateMachineType;


            public RateLimiter RateLimiter;
            public Welbelio.Glow.SDK.Firefly.AppStateMachineWorkerHelpers.IAppStateMachineWorkerController Controller;
            public int Parallelism;
            public bool GlobalSingleConsumer;
        }

        internal sealed class AppStateMachineWorkerRegistration<T> : AppStateMachineWorkerRegistration
        {
        }

        /// <summary>
        /// TStateMachine must be an enum value type. Its Type is kept in StateMachineType.
        /// </summary>
        public static IAppStateMachineWorkerBuilder AddAppStateMachineWorker<TWorker, TStateMachine>(this IServiceCollection services, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppStateMachineWorker<TStateMachine>
            where TStateMachine : struct, Enum
        {
            var registration = new AppStateMachineWorkerRegistration<TWorker>
            {
                Scope = scope,
                Type = typeof(TWorker),
                StateMachineType = typeof(TStateMachine)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppStateMachineWorkerRegistration), registration));
            return new AppStateMachineWorkerBuilder(services, registration);
        }

        /// <summary>
        /// Leaves both Bucket and StateMachineType null.
        /// </summary>
        public static IAppStateMachineWorkerBuilder AddAppStateMachineWorker<TWorker>(this IServiceCollection services, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppStateMachineWorker
        {
            var registration = new AppStateMachineWorkerRegistration<TWorker>
            {
                Scope = scope,
                Type = typeof(TWorker)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppStateMachineWorkerRegistration), registration));
            return new AppStateMachineWorkerBuilder(services, registration);
        }

        /// <summary>
        /// The parameter is named queue but is stored in Bucket. As with job workers, only the
        /// first registration for a given TWorker is kept.
        /// </summary>
        public static IAppStateMachineWorkerBuilder AddAppStateMachineWorker<TWorker>(this IServiceCollection services, string queue, GlowAppScope scope = GlowAppScope.Singleton)
            where TWorker : class, IAppStateMachineWorker
        {
            var registration = new AppStateMachineWorkerRegistration<TWorker>
            {
                Bucket = queue,
                Scope = scope,
                Type = typeof(TWorker)
            };

            services.TryAddEnumerable(ServiceDescriptor.Singleton(typeof(IAppStateMachineWorkerRegistration), registration));
            return new AppStateMachineWorkerBuilder(services, registration);
        }

        /// <summary>
        /// The cast here and in the builder methods below throws InvalidCastException for any
        /// builder not created by AddAppStateMachineWorker.
        /// </summary>
        public static IAppStateMachineWorkerBuilder WithScope(this IAppStateMachineWorkerBuilder builder, GlowAppScope scope)
        {
            ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration.Scope = scope;

            return builder;
        }

        public static IAppStateMachineWorkerBuilder WithRateLimitter(this IAppStateMachineWorkerBuilder builder, RateLimiter rateLimiter)
        {
            ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration.RateLimiter = rateLimiter;

            return builder;
        }

        public static IAppStateMachineWorkerBuilder WithController(this IAppStateMachineWorkerBuilder builder, Welbelio.Glow.SDK.Firefly.AppStateMachineWorkerHelpers.IAppStateMachineWorkerController controller)
        {
            ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration.Controller = controller;

            return builder;
        }

        public static IAppStateMachineWorkerBuilder WithParallelism(this IAppStateMachineWorkerBuilder builder, int parallelism)
        {
            ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration.Parallelism = parallelism;

            return builder;
        }

        /// <summary>
        /// Sets Parallelism to 1. A later WithParallelism call overwrites it.
        /// </summary>
        public static IAppStateMachineWorkerBuilder SingleGlobalConsumer(this IAppStateMachineWorkerBuilder builder)
        {
            var registration = ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration;

            registration.GlobalSingleConsumer = true;
            registration.Parallelism = 1;

            return builder;
        }

        /// <summary>
        /// Parallelism is forced to 1 whatever isSingleton is.
        /// </summary>
        public static IAppStateMachineWorkerBuilder SingleGlobalConsumer(this IAppStateMachineWorkerBuilder builder, bool isSingleton)
        {
            var registration = ((AppStateMachineWorkerBuilder)builder).AppStateMachineWorkerRegistration;

            registration.GlobalSingleConsumer = isSingleton;
            registration.Parallelism = 1;

            return builder;
        }

        private class AppStateMachineWorkerBuilder : IAppStateMachineWorkerBuilder
        {
            public IServiceCollection Services { get; private set; }
            public AppStateMachineWorkerRegistration AppStateMachineWorkerRegistration { get; set; }

            public AppStateMachineWorkerBuilder(IServiceCollection Services, AppStateMachineWorkerRegistration AppStateMachineWorkerRegistration)
            {
                this.Services = Services;
                this.AppStateMachineWorkerRegistration = AppStateMachineWorkerRegistration;
            }
        }







        /// <summary>
        /// When AddSingleton is true, the concrete type is a singleton and the
        /// FireflyBackgroundWorker entry forwards to it. Resolving either type then yields one
        /// object. AddSingleton is not a Try call, so repeating it adds another concrete
        /// descriptor, while TryAddEnumerable keeps a single worker entry per THostedWorker.
        /// </summary>
        public static IServiceCollection AddBackgroundWorker<THostedWorker>(this IServiceCollection services, bool AddSingleton = true) where THostedWorker : FireflyBackgroundWorker
        {
            if (AddSingleton)
            {
                services.AddSingleton<THostedWorker>();
                // The factory resolves THostedWorker instead of creating one. Without it, the
                // enumerable entry would hold a second instance apart from the one consumers
                // inject.
                services.TryAddEnumerable(ServiceDescriptor.Singleton<FireflyBackgroundWorker, THostedWorker>(p => p.GetRequiredService<THostedWorker>()));
            }
            else
            {
                // Here the container builds the worker for the enumerable entry only.
                // THostedWorker itself is not registered and cannot be injected directly.
                services.TryAddEnumerable(ServiceDescriptor.Singleton<FireflyBackgroundWorker, THostedWorker>());
            }

            return services;
        }

        /// <summary>
        /// In both branches the enumerable entry returns the supplied instance. The flag only
        /// decides whether it can also be resolved as THostedWorker.
        /// </summary>
        public static IServiceCollection AddBackgroundWorker<THostedWorker>(this IServiceCollection services, THostedWorker instance, bool AddSingleton = true) where THostedWorker : FireflyBackgroundWorker
        {
            if (AddSingleton)
            {
                services.AddSingleton<THostedWorker>(instance);
                services.TryAddEnumerable(ServiceDescriptor.Singleton<FireflyBackgroundWorker, THostedWorker>(p => instance));
            }
            else
            {
                services.TryAddEnumerable(ServiceDescriptor.Singleton<FireflyBackgroundWorker, THostedWorker>(p => instance));
            }

            return services;
        }

        /// <summary>
        /// The host starts the same singleton that consumers resolve, because the IHostedService
        /// entry forwards to the THostedService registration.
        /// </summary>
        public static IServiceCollection AddSingletonHostedService<THostedService>(this IServiceCollection services) where THostedService : class, IHostedService
        {
            services.AddSingleton<THostedService>();
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>(p => p.GetRequiredService<THostedService>()));

            return services;
        }

        /// <summary>
        /// The IHostedService entry resolves THostedService rather than capturing the instance. The
        /// result is the same object as long as THostedService's last registration is this one.
        /// </summary>
        public static IServiceCollection AddSingletonHostedService<THostedService>(this IServiceCollection services, THostedService instance) where THostedService : class, IHostedService
        {
            services.AddSingleton<THostedService>(instance);
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>(p => p.GetRequiredService<THostedService>()));

            return services;
        }

        /// <summary>
        /// Three service types end up sharing one object: THostedService, TService and
        /// IHostedService. TService and IHostedService both forward to the THostedService
        /// singleton.
        /// </summary>
        public static IServiceCollection AddSingletonHostedService<TService, THostedService>(this IServiceCollection services)
            where TService : class
            where THostedService : class, TService, IHostedService
        {
            services.AddSingleton<THostedService>();
            services.AddSingleton<TService>(_s => _s.GetRequiredService<THostedService>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>(p => p.GetRequiredService<THostedService>()));

            return services;
        }

        public static IServiceCollection AddSingletonHostedService<TService, THostedService>(this IServiceCollection services, THostedService instance)
            where TService : class
            where THostedService : class, TService, IHostedService
        {
            services.AddSingleton<THostedService>(instance);
            services.AddSingleton<TService>(_s => _s.GetRequiredService<THostedService>());
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>(p => p.GetRequiredService<THostedService>()));

            return services;
        }

        /// <summary>
        /// These callbacks are null until assigned. The Set… extension methods below only invoke
        /// them, so an unset callback makes the matching call a no-op.
        /// </summary>
        internal static Action<string> cb_SetRayTagOnLogger = null;
        internal static Action<string> cb_SetRayAppUserIdOnLogger = null;
        internal static Action<string> cb_SetRayAppUserNameOnLogger = null;
        internal static Action<string> cb_SetRayAppUserEmailOnLogger = null;


        /// <summary>
        /// The logger argument is unused; it serves only to hang the method on ILogger. The tag
        /// goes to a static callback, not to this logger instance.
        /// </summary>
        public static void SetRayTag(this ILogger logger, string tag)
        {
            cb_SetRayTagOnLogger?.Invoke(tag);
        }

        public static void SetRayAppUserId(this ILogger logger, string id)
        {
            cb_SetRayAppUserIdOnLogger?.Invoke(id);
        }

        public static void SetRayAppUserName(this ILogger logger, string username)
        {
            cb_SetRayAppUserNameOnLogger?.Invoke(username);
        }

        public static void SetRayAppUserEmail(this ILogger logger, string email)
        {
            cb_SetRayAppUserEmailOnLogger?.Invoke(email);
        }

        #region Response Helpers

        /// <summary>
        /// A null context or a null PhotonResponse makes this a no-op; no exception is raised.
        /// </summary>
        public static void WithStatusCode(this IActionContext ctx, HttpStatusCode code)
        {
            var photonResponse = ctx?.PhotonResponse;
            if (photonResponse != null)
                photonResponse.StatusCode = code;
        }

        /// <summary>
        /// The response is returned unchanged even when no status could be set. That lets an action
        /// write `return ctx.NotFound(body);` to set 404 and return the body in one step.
        /// </summary>
        public static T WithStatusCode<T>(this IActionContext ctx, HttpStatusCode code, T response)
        {
            var photonResponse = ctx?.PhotonResponse;
            if (photonResponse != null)
                photonResponse.StatusCode = code;
            return response;
        }

        /// <summary>
        /// Acts only when PhotonResponse is a PhotonResponse instance; the pattern match also fails
        /// on null, leaving the problem untouched. A null problem throws, since only Extensions is
        /// null-checked.
        /// </summary>
        public static void WithProblem(this IActionContext ctx, HttpStatusCode code, ProblemDetails problem)
        {
            if (ctx?.PhotonResponse is PhotonResponse response)
            {
                // TryAdd keeps a "ray-id" entry that is already present rather than overwriting
                // it.
                problem.Extensions?.TryAdd("ray-id", ctx.RayId);
                response.StatusCode = code;
                // Stores the problem as the value the response will carry, in place of the
                // action's own result.
                response.HiddenMethodRet = problem;
                // Status is filled in only when it is null. For example, a problem with Status 422
                // passed with code 400 keeps 422 in its body while the response status becomes
                // 400.
                problem.Status ??= (int)code;
            }
        }

        /// <summary>
        /// Each void shortcut in this group only sets a status through WithStatusCode and carries
        /// no body.
        /// </summary>
        public static void NotImplemented(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.NotImplemented);
        }

        public static void NotFound(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.NotFound);
        }

        public static void BadRequest(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.BadRequest);
        }

        public static void BadGateway(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.BadGateway);
        }

        public static void InternalServerError(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.InternalServerError);
        }

        public static void Unauthorized(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.Unauthorized);
        }

        public static void Forbidden(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.Forbidden);
        }

        public static void ExpectationFailed(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.ExpectationFailed);
        }

        public static void NotAcceptable(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.NotAcceptable);
        }

        public static void Accepted(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.Accepted);
        }

        public static void OK(this IActionContext ctx)
        {
            WithStatusCode(ctx, HttpStatusCode.OK);
        }

        /// <summary>
        /// Each generic shortcut sets its status and returns the response unchanged, so the call
        /// can be the return expression of an action.
        /// </summary>
        public static T NotImplemented<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.NotImplemented, response);
        }

        public static T NotFound<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.NotFound, response);
        }

        public static T BadRequest<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.BadRequest, response);
        }

        public static T BadGateway<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.BadGateway, response);
        }

        public static T InternalServerError<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.InternalServerError, response);
        }

        public static T Unauthorized<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.Unauthorized, response);
        }

        public static T Forbidden<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.Forbidden, response);
        }

        public static T ExpectationFailed<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.ExpectationFailed, response);
        }

        public static T NotAcceptable<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.NotAcceptable, response);
        }

        public static T Accepted<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.Accepted, response);
        }

        public static T OK<T>(this IActionContext ctx, T response)
        {
            return WithStatusCode<T>(ctx, HttpStatusCode.OK, response);
        }

        /// <summary>
        /// Each ProblemDetails shortcut goes through WithProblem, which also stamps the ray id. No
        /// OK or Accepted overload takes a ProblemDetails.
        /// </summary>
        public static void NotImplemented(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.NotImplemented, problem);
        }

        public static void NotFound(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.NotFound, problem);
        }

        public static void BadRequest(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.BadRequest, problem);
        }

        public static void BadGateway(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.BadGateway, problem);
        }

        public static void InternalServerError(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.InternalServerError, problem);
        }

        public static void Unauthorized(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.Unauthorized, problem);
        }

        public static void Forbidden(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.Forbidden, problem);
        }

        public static void ExpectationFailed(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.ExpectationFailed, problem);
        }

        public static void NotAcceptable(this IActionContext ctx, ProblemDetails problem)
        {
            WithProblem(ctx, HttpStatusCode.NotAcceptable, problem);
        }
        #endregion

        /// <summary>
        /// Keyed by MethodInfo instance. Entries are never removed, so the cache grows with each
        /// distinct method passed in.
        /// </summary>
        private readonly static ConcurrentDictionary<MethodInfo, string> _cache_MethodInfo_GetAssemblyQualifiedKey = new ConcurrentDictionary<MethodInfo, string>();
        /// <summary>
        /// The key is the declaring type's assembly-qualified name, then "-&gt;", then the method
        /// name. For a method Run, that gives "&lt;type's assembly-qualified name&gt;-&gt;Run".
        /// Overloads share a name and so share one key. A null MethodInfo returns null.
        /// </summary>
        public static string GetAssemblyQualifiedKey(this MethodInfo m)
        {
            if (m == null)
                return null;

            // Cache hits are read without locking. On a miss, the lock and second lookup make sure
            // only one thread computes and stores the key.
            if (!_cache_MethodInfo_GetAssemblyQualifiedKey.TryGetValue(m, out var key))
            {
                lock (_cache_MethodInfo_GetAssemblyQualifiedKey)
                {
                    if (!_cache_MethodInfo_GetAssemblyQualifiedKey.TryGetValue(m, out key))
                    {
                        // DeclaringType is dereferenced directly, so a method without a declaring
                        // type throws NullReferenceException here.
                        key = m.DeclaringType.AssemblyQualifiedName + "->" + m.Name;
                        _cache_MethodInfo_GetAssemblyQualifiedKey[m] = key;
                    }
                }
            }

            return key;
        }

        /// <summary>
        /// Returns null for anything other than a field or property, such as a method, event or
        /// type.
        /// </summary>
        public static Type GetMemberType(this MemberInfo mi)
        {
            if (mi is FieldInfo fi)
                return fi.FieldType;

            if (mi is PropertyInfo pi)
                return pi.PropertyType;

            return default;
        }

        /// <summary>
        /// A property without a getter returns null, as does any other kind of member. Callers
        /// cannot tell that case from a member whose stored value is null.
        /// </summary>
        public static object GetValue(this MemberInfo mi, object Instance)
        {
            if (mi is FieldInfo fi)
                return fi.GetValue(Instance);

            if (mi is PropertyInfo pi && pi.GetMethod != null)
                return pi.GetValue(Instance);

            return default;
        }

        /// <summary>
        /// Returns false only when nothing was written: the member is not a field, or it is a
        /// property without a set accessor. SetMethod also returns non-public setters, so private
        /// setters are used.
        /// </summary>
        public static bool SetValue(this MemberInfo mi, object Instance, object Value)
        {
            if (mi is FieldInfo fi)
                fi.SetValue(Instance, Value);
            else
            if (mi is PropertyInfo pi && pi.SetMethod != null)
                pi.SetValue(Instance, Value);
            else
                return false;

            return true;
        }

        /// <summary>
        /// For a Type, the answer is IsAbstract. A static class compiles as abstract and sealed, so
        /// it counts as static; so do ordinary abstract classes and interfaces.
        /// </summary>
        public static bool IsStatic(this MemberInfo mi)
        {
            if (mi is Type ti)
                return ti.IsAbstract;

            if (mi is FieldInfo fi)
                return fi.IsStatic;

            // For a property, the setter decides when one exists, and otherwise the getter. A
            // property with neither accessor reports true.
            if (mi is PropertyInfo pi)
            {
                var md = pi.GetSetMethod(nonPublic: true);

                if (md != null)
                    return md.IsStatic;

                md = pi.GetGetMethod(nonPublic: true);

                return md == null || md.IsStatic;
            }

            // Methods, events and other members report false.
            return false;
        }

        /// <summary>
        /// Fields and every member kind other than a property count as readable. A property needs a
        /// getter of any visibility.
        /// </summary>
        public static bool IsReadable(this MemberInfo mi)
        {
            if (mi is FieldInfo fi)
                return true;

            if (mi is PropertyInfo pi)
                return pi.GetGetMethod(nonPublic: true) != null;

            return true;
        }

        /// <summary>
        /// A property needs a set accessor of any visibility. Every field counts as writeable,
        /// readonly ones included, as does any other kind of member.
        /// </summary>
        public static bool IsWriteable(this MemberInfo mi)
        {
            if (mi is FieldInfo fi)
                return true;

            if (mi is PropertyInfo pi)
                return pi.GetSetMethod(nonPublic: true) != null;

            return true;
        }
    }
}
