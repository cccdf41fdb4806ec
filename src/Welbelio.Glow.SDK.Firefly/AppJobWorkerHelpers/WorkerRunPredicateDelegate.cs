/*
 * Declares parameterless predicates, one synchronous and one asynchronous, each yielding a
 * boolean.
 */
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.AppJobWorkerHelpers;

public delegate Task<bool> WorkerRunAsyncPredicateDelegate();
public delegate bool WorkerRunPredicateDelegate();
