/*
 * Declares a service for enum-typed state machines that are stored in buckets and addressed by
 * Guid within a GlowAppScope, which defaults to Service throughout. Create, set-state and complete
 * calls return builders: options are chained onto them, and the result comes from ApplyAsync or
 * from awaiting the builder through GetAwaiter. ManageBucket and ManageStateMachine return
 * handles, one for bucket-wide operations and one for a single machine chosen by id. The nested
 * structs carry the results, and the listing options class drives the count queries.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly {
  public partial interface IAppStateMachineService {
      /// <summary>
      /// Result of a create: where the new machine lives (bucket name, display name and scope) and
      /// the Guid that later set-state, complete and manage calls take as fsmId.
      /// </summary>
      public readonly struct AppStateMachineCreateResult {
        public string BucketName{get;init;}
        public string BucketDisplayName{get;init;}
        public Welbelio.Glow.SDK.GlowAppScope Scope{get;init;}
        public System.Guid StateMachineId{get;init;}
      }
      /// <summary>
      /// Result of a transition. It repeats the create fields and adds NewstateId plus the states
      /// moved from and to, typed as the caller's enum T.
      /// </summary>
      public readonly struct AppStateMachineSetStateResult<T>
      where T : struct, Enum
      {
        public string BucketName{get;init;}
        public string BucketDisplayName{get;init;}
        public Welbelio.Glow.SDK.GlowAppScope Scope{get;init;}
        public System.Guid StateMachineId{get;init;}
        public long NewstateId{get;init;}
        public T FromState{get;init;}
        public T ToState{get;init;}
      }
      /// <summary>
      /// Filters and ordering for the bucket CountAsync overloads. Limit and both dates start null
      /// and Filter_Tags starts empty. LoadData and the four status flags start true. SortingRule
      /// starts at Added_New2Old, the enum's zero value.
      /// </summary>
      public class AppStateMachineListingOptions {
        public enum SortingRules
        {
          Added_New2Old=(0),
          Added_Old2New=(1)
        }
        public System.Nullable<long> Limit{get;set;}
        public Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineListingOptions.SortingRules SortingRule{get;set;}
        public System.Nullable<System.DateTimeOffset> Filter_Date_From{get;set;}
        public System.Nullable<System.DateTimeOffset> Filter_Date_To{get;set;}
        /// <summary>
        /// Get-only, so the dictionary cannot be replaced and tags are added to the existing
        /// instance, for example options.Filter_Tags["region"] = "eu".
        /// </summary>
        public System.Collections.Generic.Dictionary<string,string> Filter_Tags{get;}=(new System.Collections.Generic.Dictionary<string,string>());
        public bool LoadData{get;set;}=(true);
        public bool Filter_Completed{get;set;}=(true);
        public bool Filter_Running{get;set;}=(true);
        public bool Filter_Faulted{get;set;}=(true);
        public bool Filter_Canceled{get;set;}=(true);
      }
      public interface IAppStateMachineBucketManagment {
        System.Threading.Tasks.Task EnableAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task DisableAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task PauseAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task ResumeAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task<long> CountAsync(System.Threading.CancellationToken cancellationToken);
        /// <summary>
        /// Callback form of the options overload below.
        /// </summary>
        System.Threading.Tasks.Task<long> CountAsync(System.Action<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineListingOptions> options,System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task<long> CountAsync(Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineListingOptions options,System.Threading.CancellationToken cancellationToken);
      }
      /// <summary>
      /// Options here apply to the machine being created. Each setter returns the builder type so
      /// calls chain, and the create result comes from ApplyAsync or from awaiting the builder.
      /// </summary>
      public interface IAppStateMachineCreateBuilder {
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder WithDescription(string description);
        /// <summary>
        /// Both switches default their argument to true, so calling SuppressIncidents() or
        /// AutoDelete() with no argument passes true.
        /// </summary>
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder SuppressIncidents(bool suppressIncidents=(true));
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder AutoDelete(bool autoDelete=(true));
        /// <summary>
        /// Tags come either as bare strings or as key/value pairs, singly or as sequences; the pair
        /// form takes (string, string) tuples.
        /// </summary>
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder WithTag(string tag);
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder WithTags(System.Collections.Generic.IEnumerable<string> tags);
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder WithTag(string tag,string value);
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder WithTags(System.Collections.Generic.IEnumerable<(string,string)> tags);
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder MaxStateTransitions(int maxTransitions);
        /// <summary>
        /// The two ApplyAsync overloads differ only in taking a CancellationToken; CreateAsync
        /// itself already takes one.
        /// </summary>
        System.Threading.Tasks.Task<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineCreateResult> ApplyAsync();
        System.Threading.Tasks.Task<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineCreateResult> ApplyAsync(System.Threading.CancellationToken cancellationToken);
        System.Runtime.CompilerServices.TaskAwaiter<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineCreateResult> GetAwaiter();
      }
      /// <summary>
      /// Per-machine operations reached through ManageStateMachine&lt;T&gt;, where T types the
      /// states in the returned AppStateMachineInfo&lt;T&gt;.
      /// </summary>
      public interface IAppStateMachineManagment<T> where T : struct, Enum {
        System.Threading.Tasks.Task DeleteStateMachineAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task CancelStateMachineAsync(System.Threading.CancellationToken cancellationToken);
        System.Threading.Tasks.Task<Welbelio.Glow.SDK.Firefly.AppStateMachineInfo<T>> GetStateMachineInfoAsync(System.Threading.CancellationToken cancellationToken,bool loadDataPayload=(false));
      }
      /// <summary>
      /// Transition builder returned by every SetStateAsync and CompleteAsync overload. It extends
      /// the non-generic IAppStateMachineSetStateBuilder and yields
      /// AppStateMachineSetStateResult&lt;T&gt;.
      /// </summary>
      public interface IAppStateMachineSetStateBuilder<T> : Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder
      where T : struct, Enum
      {
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> WithRetries(System.Nullable<int> retries);
        Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> AllowSameStateTransition();
        System.Threading.Tasks.Task<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineSetStateResult<T>> ApplyAsync();
        System.Threading.Tasks.Task<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineSetStateResult<T>> ApplyAsync(System.Threading.CancellationToken cancellationToken);
        System.Runtime.CompilerServices.TaskAwaiter<Welbelio.Glow.SDK.Firefly.IAppStateMachineService.AppStateMachineSetStateResult<T>> GetAwaiter();
      }
    /// <summary>
    /// CreateAsync returns a builder, not a Task. The second overload adds initial state data
    /// together with an AppDataSerializer, which is Json by default.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder CreateAsync<T>(T initState,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineCreateBuilder CreateAsync<T>(T initState,object? initStateData,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    /// <summary>
    /// The SetStateAsync overloads come in three shapes, each with and without a data payload: a
    /// target state alone, a fromState and a toState, or a sequence of fromStates and a toState.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,T state,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,T state,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,T fromState,T toState,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,T fromState,T toState,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,IEnumerable<T> fromStates,T toState,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> SetStateAsync<T>(System.Guid fsmId,IEnumerable<T> fromStates,T toState,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    /// <summary>
    /// CompleteAsync mirrors the six SetStateAsync overloads parameter for parameter and returns
    /// the same builder type.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,T state,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,T state,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,T fromState,T toState,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,T fromState,T toState,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,IEnumerable<T> fromStates,T toState,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineSetStateBuilder<T> CompleteAsync<T>(System.Guid fsmId,IEnumerable<T> fromStates,T toState,object? data,System.Threading.CancellationToken cancellationToken,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service,Welbelio.Glow.SDK.AppDataSerializer serializer=(Welbelio.Glow.SDK.AppDataSerializer.Json))
    where T : struct, Enum
    ;
    /// <summary>
    /// A bucket is named by a type argument, by a System.Type or by a plain string, and all three
    /// forms return the same bucket management interface.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineBucketManagment ManageBucket<TStateMachineType>(Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service);
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineBucketManagment ManageBucket(System.Type fsmType,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service);
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineBucketManagment ManageBucket(string bucket,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service);
    /// <summary>
    /// Returns a handle for the machine with id fsmId in the given scope.
    /// </summary>
    Welbelio.Glow.SDK.Firefly.IAppStateMachineService.IAppStateMachineManagment<T> ManageStateMachine<T>(System.Guid fsmId,Welbelio.Glow.SDK.GlowAppScope scope=Welbelio.Glow.SDK.GlowAppScope.Service)
    where T : struct, Enum
    ;
  }
}
