/*
 * Declares the REST entry points for building a call from an API delegate plus its argument
 * values. Each Call overload takes a delegate of up to nine parameters with the matching arguments
 * and returns a fluent builder: IRestActionCallVoidBuilder for Action delegates, finished with
 * InvokeAsync, and IRestActionCallBuilder<TResp> for Func delegates. Each CallOperation overload
 * does the same with an operation id in front. Overloads marked new hide same-signature members
 * inherited from IGlowClient, so callers holding IGlowRestClient get the REST builder type.
 */
using System;
using System.Net.Http.Headers;

using Polly;

namespace Welbelio.Glow.SDK.Client.REST;

/// <summary>
///   REST Specific Client Interface
/// </summary>
public interface IGlowRestClient : IGlowClient
{
  /// <summary>
  /// Zero-argument form for a void API member; the delegate is the only input, and the returned
  /// void builder is awaited through InvokeAsync after any With settings.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call( Action ApiAction );

  /// <summary>
  /// Zero-argument form for a value-returning member; TResp is inferred from the delegate's return
  /// type, so a method returning Order gives an IRestActionCallBuilder&lt;Order&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> Call<TResp>( Func<TResp> ApiAction );

  /// <summary>
  /// Takes the operation id as an OperationId value, while the CallOperation overloads with
  /// arguments take it as a plain string; the void builder returned is the same type Call(Action)
  /// gives.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation( OperationId OperationID, Action ApiAction );

  /// <summary>
  /// Value-returning counterpart of the OperationId overload above; WithOperationId on the builder
  /// takes the same OperationId type.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TResp>( OperationId OperationID, Func<TResp> ApiAction );

  /// <summary>
  /// Arg1 travels as a separate value next to the delegate instead of being captured in a lambda,
  /// so the builder receives the argument itself; TArg1 is inferred from Arg1.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1>( Action<TArg1> Action, TArg1 Arg1 );

  /// <summary>
  /// Same as the one-argument Call, but with a string operation id first, unlike the OperationId
  /// used by the zero-argument CallOperation overloads.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1>( string OperationID, Action<TArg1> Action, TArg1 Arg1 );

  /// <summary>
  /// Marked new, so through IGlowRestClient this hides the inherited IGlowClient overload of the
  /// same shape and returns the REST builder; TArg1 comes from Arg1, then TResp from the delegate's
  /// return type.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TResp>( Func<TArg1, TResp>                 Action,
                                                        TArg1 Arg1 );

  /// <summary>
  /// One-argument value-returning call with a string operation id; for a Func&lt;int, Order&gt; and
  /// Arg1 = 7, TArg1 is int and the builder is IRestActionCallBuilder&lt;Order&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TResp>( string OperationID,
                                                             Func<TArg1, TResp>  Action,
                                                             TArg1 Arg1 );

  /// <summary>
  /// Two-argument void form; Arg1 and Arg2 must follow the delegate's parameter order, since TArg1
  /// and TArg2 are tied to its first and second parameters.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2>( Action<TArg1, TArg2> Action,
                                                 TArg1 Arg1,
                                                 TArg2 Arg2 );

  /// <summary>
  /// Two-argument void form with a leading string operation id; the remaining parameters follow the
  /// same order as Call&lt;TArg1, TArg2&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2>( string OperationID,
                                                          Action<TArg1, TArg2> Action,
                                                          TArg1 Arg1,
                                                          TArg2 Arg2 );


  /// <summary>
  /// Two-argument value-returning form, declared new over the IGlowClient member; for a
  /// Func&lt;string, int, Order&gt; called with "a" and 2, TArg1 is string, TArg2 int and TResp
  /// Order.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TResp>( Func<TArg1, TArg2, TResp> Action,
                                                               TArg1 Arg1,
                                                               TArg2 Arg2 );

  /// <summary>
  /// String operation id, then a two-parameter Func and its two arguments; the returned builder is
  /// typed by the Func's result.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TResp>( string OperationID,
                                                                    Func<TArg1, TArg2, TResp> Action,
                                                                    TArg1 Arg1,
                                                                    TArg2 Arg2 );


  /// <summary>
  /// Three-argument void form; the arguments are evaluated once, at this call, before any builder
  /// setting is applied.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3>( Action<TArg1, TArg2, TArg3> Action,
                                                        TArg1 Arg1,
                                                        TArg2 Arg2,
                                                        TArg3 Arg3 );

  /// <summary>
  /// Three-argument void form with a string operation id placed ahead of the delegate.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3>( string OperationID,
                                                                 Action<TArg1, TArg2, TArg3> Action,
                                                                 TArg1 Arg1,
                                                                 TArg2 Arg2,
                                                                 TArg3 Arg3 );


  /// <summary>
  /// Three-argument value-returning form, declared new over the matching IGlowClient overload, so
  /// callers holding IGlowRestClient get REST options such as WithHeader and WithBearerToken.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TResp>( Func<TArg1, TArg2, TArg3, TResp> Action,
                                                                      TArg1 Arg1,
                                                                      TArg2 Arg2,
                                                                      TArg3 Arg3 );

  /// <summary>
  /// String operation id, a three-parameter Func and its arguments; TResp is fixed by the Func, so
  /// the builder's WithResiliencePolicy expects an IAsyncPolicy of that same type.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TResp>(
                                                                          string OperationID,
                                                                          Func<TArg1, TArg2, TArg3, TResp> Action,
                                                                          TArg1 Arg1,
                                                                          TArg2 Arg2,
                                                                          TArg3 Arg3 );


  /// <summary>
  /// Four-argument void form; since the delegate returns nothing, the result is the void builder,
  /// which extends IRestActionCallBuilderBase&lt;object&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4>( Action<TArg1, TArg2, TArg3, TArg4> Action,
                                                               TArg1 Arg1,
                                                               TArg2 Arg2,
                                                               TArg3 Arg3,
                                                               TArg4 Arg4 );

  /// <summary>
  /// Four-argument void form preceded by a string operation id.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4>(
                                                                       string OperationID,
                                                                       Action<TArg1, TArg2, TArg3, TArg4> Action,
                                                                       TArg1 Arg1,
                                                                       TArg2 Arg2,
                                                                       TArg3 Arg3,
                                                                       TArg4 Arg4 );


  /// <summary>
  /// Four-argument value-returning form, declared new. A bare null argument gives its TArg nothing
  /// to infer from when the delegate is a method group, so the type arguments must then be written
  /// out or the null cast.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TResp>(
                                                                            Func<TArg1, TArg2, TArg3, TArg4, TResp>
                                                                              Action,
                                                                            TArg1 Arg1,
                                                                            TArg2 Arg2,
                                                                            TArg3 Arg3,
                                                                            TArg4 Arg4 );

  /// <summary>
  /// String operation id, then a four-parameter Func and its four arguments, returning a builder
  /// typed by the Func's result.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TResp>(
                                                                                 string OperationID,
                                                                                 Func<TArg1, TArg2, TArg3, TArg4, TResp>
                                                                                   Action,
                                                                                 TArg1 Arg1,
                                                                                 TArg2 Arg2,
                                                                                 TArg3 Arg3,
                                                                                 TArg4 Arg4 );

  /// <summary>
  /// Five-argument void form; Arg1 through Arg5 line up one to one with the Action's parameters.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5>( Action<TArg1, TArg2, TArg3, TArg4, TArg5> Action,
                                                                      TArg1 Arg1,
                                                                      TArg2 Arg2,
                                                                      TArg3 Arg3,
                                                                      TArg4 Arg4,
                                                                      TArg5 Arg5 );

  /// <summary>
  /// Five-argument void form with a leading string operation id.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5>(
                                                                              string OperationID,
                                                                              Action<TArg1, TArg2, TArg3, TArg4, TArg5>
                                                                                Action,
                                                                              TArg1 Arg1,
                                                                              TArg2 Arg2,
                                                                              TArg3 Arg3,
                                                                              TArg4 Arg4,
                                                                              TArg5 Arg5 );

  /// <summary>
  /// Five-argument value-returning form, declared new over the IGlowClient member of the same
  /// shape.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(
                                                                                   Func<TArg1, TArg2, TArg3, TArg4, TArg5,
                                                                                     TResp> Action,
                                                                                   TArg1 Arg1,
                                                                                   TArg2 Arg2,
                                                                                   TArg3 Arg3,
                                                                                   TArg4 Arg4,
                                                                                   TArg5 Arg5 );

  /// <summary>
  /// String operation id, a five-parameter Func and its arguments, returning
  /// IRestActionCallBuilder&lt;TResp&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TResp>(
                                                                                        string OperationID,
                                                                                        Func<TArg1, TArg2, TArg3, TArg4,
                                                                                          TArg5, TResp> Action,
                                                                                        TArg1 Arg1,
                                                                                        TArg2 Arg2,
                                                                                        TArg3 Arg3,
                                                                                        TArg4 Arg4,
                                                                                        TArg5 Arg5 );

  /// <summary>
  /// Six-argument void form; the returned void builder is completed by awaiting InvokeAsync.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(
                                                                            Action<TArg1, TArg2, TArg3, TArg4, TArg5,
                                                                              TArg6> Action,
                                                                            TArg1 Arg1,
                                                                            TArg2 Arg2,
                                                                            TArg3 Arg3,
                                                                            TArg4 Arg4,
                                                                            TArg5 Arg5,
                                                                            TArg6 Arg6 );

  /// <summary>
  /// Six-argument void form with a string operation id first.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(
                                                                                     string OperationID,
                                                                                     Action<TArg1, TArg2, TArg3, TArg4,
                                                                                       TArg5, TArg6>
                                                                                       Action,
                                                                                     TArg1 Arg1,
                                                                                     TArg2 Arg2,
                                                                                     TArg3 Arg3,
                                                                                     TArg4 Arg4,
                                                                                     TArg5 Arg5,
                                                                                     TArg6 Arg6 );

  /// <summary>
  /// Six-argument value-returning form, declared new like the other Func overloads that take
  /// arguments.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(
                                                                                          Func<TArg1, TArg2, TArg3, TArg4,
                                                                                            TArg5, TArg6, TResp> Action,
                                                                                          TArg1 Arg1,
                                                                                          TArg2 Arg2,
                                                                                          TArg3 Arg3,
                                                                                          TArg4 Arg4,
                                                                                          TArg5 Arg5,
                                                                                          TArg6 Arg6 );

  /// <summary>
  /// String operation id, a six-parameter Func and its six arguments.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResp>(
                                                                                               string OperationID,
                                                                                               Func<TArg1, TArg2, TArg3,
                                                                                                 TArg4, TArg5, TArg6,
                                                                                                 TResp>
                                                                                                 Action,
                                                                                               TArg1 Arg1,
                                                                                               TArg2 Arg2,
                                                                                               TArg3 Arg3,
                                                                                               TArg4 Arg4,
                                                                                               TArg5 Arg5,
                                                                                               TArg6 Arg6 );

  /// <summary>
  /// Seven-argument void form. As with every overload here, a delegate whose parameter count
  /// differs from the number of ArgN values does not fit, and with no other fitting overload the
  /// call fails to compile rather than at run time.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(
                                                                                   Action<TArg1, TArg2, TArg3, TArg4,
                                                                                     TArg5, TArg6, TArg7> Action,
                                                                                   TArg1 Arg1,
                                                                                   TArg2 Arg2,
                                                                                   TArg3 Arg3,
                                                                                   TArg4 Arg4,
                                                                                   TArg5 Arg5,
                                                                                   TArg6 Arg6,
                                                                                   TArg7 Arg7 );

  /// <summary>
  /// Seven-argument void form with a string operation id; the id comes before the delegate, and the
  /// arguments follow it in the delegate's parameter order.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(
                                                                                            string OperationID,
                                                                                            Action<TArg1, TArg2, TArg3, TArg4,
                                                                                              TArg5, TArg6, TArg7>
                                                                                              Action,
                                                                                            TArg1 Arg1,
                                                                                            TArg2 Arg2,
                                                                                            TArg3 Arg3,
                                                                                            TArg4 Arg4,
                                                                                            TArg5 Arg5,
                                                                                            TArg6 Arg6,
                                                                                            TArg7 Arg7 );

  /// <summary>
  /// Seven-argument value-returning form, declared new; TArg1 to TArg7 come from the seven
  /// arguments and TResp from the Func's return type, so the type arguments can usually be left
  /// implicit.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(
    Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7 );

  /// <summary>
  /// String operation id, a seven-parameter Func and its arguments; the builder it returns is
  /// IRestActionCallBuilder&lt;TResp&gt;, so WithResiliencePolicy on it expects
  /// IAsyncPolicy&lt;TResp&gt;.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp>(
    string OperationID,
    Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResp> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7 );

  /// <summary>
  /// Eight-argument void form; with an Action delegate, the void builder's InvokeAsync returns a
  /// plain Task, so there is no response value to read.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(
                                                                                         Action<TArg1, TArg2, TArg3, TArg4,
                                                                                           TArg5, TArg6, TArg7, TArg8> Action,
                                                                                         TArg1 Arg1,
                                                                                         TArg2 Arg2,
                                                                                         TArg3 Arg3,
                                                                                         TArg4 Arg4,
                                                                                         TArg5 Arg5,
                                                                                         TArg6 Arg6,
                                                                                         TArg7 Arg7,
                                                                                         TArg8 Arg8 );

  /// <summary>
  /// Eight-argument void form with a leading string operation id, otherwise in the same argument
  /// order as the eight-argument Call.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(
                                                                                                  string OperationID,
                                                                                                  Action<TArg1, TArg2, TArg3,
                                                                                                    TArg4, TArg5, TArg6,
                                                                                                    TArg7, TArg8>
                                                                                                    Action,
                                                                                                  TArg1 Arg1,
                                                                                                  TArg2 Arg2,
                                                                                                  TArg3 Arg3,
                                                                                                  TArg4 Arg4,
                                                                                                  TArg5 Arg5,
                                                                                                  TArg6 Arg6,
                                                                                                  TArg7 Arg7,
                                                                                                  TArg8 Arg8 );

  /// <summary>
  /// Eight-argument value-returning form, declared new over the IGlowClient overload of the same
  /// shape, so the REST builder type is kept when called through IGlowRestClient.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(
                                                                                                        Func<TArg1, TArg2,
                                                                                                          TArg3, TArg4, TArg5,
                                                                                                          TArg6, TArg7, TArg8,
                                                                                                          TResp> Action,
                                                                                                        TArg1 Arg1,
                                                                                                        TArg2 Arg2,
                                                                                                        TArg3 Arg3,
                                                                                                        TArg4 Arg4,
                                                                                                        TArg5 Arg5,
                                                                                                        TArg6 Arg6,
                                                                                                        TArg7 Arg7,
                                                                                                        TArg8 Arg8 );

  /// <summary>
  /// String operation id, an eight-parameter Func and its eight arguments, returning a builder
  /// typed by the Func's result.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp>(
    string OperationID,
    Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TResp> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7,
    TArg8 Arg8 );

  /// <summary>
  /// Nine-argument void form, the largest arity declared; an API member with ten or more parameters
  /// has no matching Call overload.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(
                                                                                                Action<TArg1, TArg2, TArg3,
                                                                                                  TArg4, TArg5, TArg6, TArg7,
                                                                                                  TArg8, TArg9> Action,
                                                                                                TArg1 Arg1,
                                                                                                TArg2 Arg2,
                                                                                                TArg3 Arg3,
                                                                                                TArg4 Arg4,
                                                                                                TArg5 Arg5,
                                                                                                TArg6 Arg6,
                                                                                                TArg7 Arg7,
                                                                                                TArg8 Arg8,
                                                                                                TArg9 Arg9 );

  /// <summary>
  /// Nine-argument void form with a string operation id ahead of the delegate.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallVoidBuilder CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(
    string OperationID,
    Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7,
    TArg8 Arg8,
    TArg9 Arg9 );

  /// <summary>
  /// Nine-argument value-returning form, declared new like the other Func overloads with arguments;
  /// nine int arguments and a Func returning bool give IRestActionCallBuilder&lt;bool&gt;.
  /// </summary>
  [HideApiDocumentation]
  new IRestActionCallBuilder<TResp> Call<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(
    Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7,
    TArg8 Arg8,
    TArg9 Arg9 );

  /// <summary>
  /// Nine-argument value-returning form with a string operation id, completing the pairing in which
  /// each Call overload has a CallOperation twin that takes an id first.
  /// </summary>
  [HideApiDocumentation]
  IRestActionCallBuilder<TResp> CallOperation<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp>(
    string OperationID,
    Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9, TResp> Action,
    TArg1 Arg1,
    TArg2 Arg2,
    TArg3 Arg3,
    TArg4 Arg4,
    TArg5 Arg5,
    TArg6 Arg6,
    TArg7 Arg7,
    TArg8 Arg8,
    TArg9 Arg9 );
}
