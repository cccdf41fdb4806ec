// Fast method invocation: a compiled delegate per MethodInfo instead of MethodInfo.Invoke.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Welbelio.Tools.FastInvoke;

/// <summary>
/// Calls the method on target (ignored for static methods) with the first N entries of args, N
/// being the method's parameter count; returns the method's result, or null for void methods.
/// </summary>
public delegate object? FastInvokerDelegate(object? target, object?[] args);

public static class FastInvoke
{
    /// <summary>
    /// Builds and compiles the invoker for method.
    /// </summary>
    public static FastInvokerDelegate GetInvoker(MethodInfo method)
    {
        var target = Expression.Parameter(typeof(object), "target");
        var args = Expression.Parameter(typeof(object[]), "args");

        var callArgs = method.GetParameters().Select((p, i) =>
        {
            var type = p.ParameterType.IsByRef ? p.ParameterType.GetElementType()! : p.ParameterType;
            return (Expression)Expression.Convert(Expression.ArrayIndex(args, Expression.Constant(i)), type);
        }).ToArray();

        Expression call = method.IsStatic
            ? Expression.Call(method, callArgs)
            : Expression.Call(Expression.Convert(target, method.DeclaringType!), method, callArgs);

        Expression body = method.ReturnType == typeof(void)
            ? Expression.Block(call, Expression.Constant(null, typeof(object)))
            : Expression.Convert(call, typeof(object));

        return Expression.Lambda<FastInvokerDelegate>(body, target, args).Compile();
    }
}
