/*
 * Builds and caches compiled expression-tree delegates that read or write an instance field or
 * property given its reflection MemberInfo, so repeated access skips per-call reflection. There
 * are two families: strongly typed generic delegates cached per TTarget/TValue pair in a nested
 * static class, and object-typed delegates cached in two DictionaryTS instances keyed by member.
 * Each public FieldGetter/FieldSetter checks its cache, then locks and checks again before
 * compiling and adding, so concurrent first calls share one cached entry. The object-typed getter
 * and setter, and the generic getter, cache null for members they cannot handle instead of
 * retrying later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Welbelio
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class GetterSetter
    {
        /// <summary>
        /// Compiles a lambda that casts the object argument to the method's declaring type, calls
        /// the parameterless instance method on it, and boxes the return value, so a method
        /// returning int yields a boxed int.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Func<object, object>? BuildGetAccessor(MethodInfo method)
        {
            ParameterExpression obj = Expression.Parameter(typeof(object), "o");
            // The inner Convert throws InvalidCastException at call time if the argument is not of
            // the declaring type.
            return Expression.Lambda<Func<object, object>>(Expression.Convert(Expression.Call(Expression.Convert(obj, method.DeclaringType!), method), typeof(object)), new ParameterExpression[] { obj }).Compile();
        }
        /// <summary>
        /// Same shape as the method overload, but the accessor comes from GetGetMethod(), which
        /// only finds a public getter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Func<object, object>? BuildGetAccessor(PropertyInfo prop)
        {
            (ParameterExpression obj, MethodInfo getter) = (Expression.Parameter(typeof(object), "o"), prop.GetGetMethod()!);
            return Expression.Lambda<Func<object, object>>(Expression.Convert(Expression.Call(Expression.Convert(obj, getter.DeclaringType!), getter), typeof(object)), new ParameterExpression[] { obj }).Compile();
        }
        /// <summary>
        /// The value argument is converted to the method's first parameter type, so the method must
        /// take at least one parameter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Action<object, object>? BuildSetAccessor(MethodInfo method)
        {
            ParameterExpression obj = Expression.Parameter(typeof(object), "o");
            ParameterExpression value = Expression.Parameter(typeof(object));
            return Expression.Lambda<Action<object, object>>(Expression.Call(Expression.Convert(obj, method.DeclaringType!), method, Expression.Convert(value, method.GetParameters()[0].ParameterType)), new ParameterExpression[] { obj, value }).Compile();
        }
        /// <summary>
        /// Uses the public set accessor only; GetSetMethod() without arguments does not return
        /// non-public setters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static Action<object, object>? BuildSetAccessor(PropertyInfo prop)
        {
            ParameterExpression o = Expression.Parameter(typeof(object), "o");
            ParameterExpression value = Expression.Parameter(typeof(object));
            MethodInfo setter = prop.GetSetMethod()!;
            return Expression.Lambda<Action<object, object>>(Expression.Call(Expression.Convert(o, setter.DeclaringType!), setter, Expression.Convert(value, setter.GetParameters()[0].ParameterType)), new ParameterExpression[] { o, value }).Compile();
        }

        #region Cached Getter and Setter
        /// <summary>
        /// Entries may hold null, recording that no delegate could be built for that member so
        /// later calls return null at once.
        /// </summary>
        static DictionaryTS<MemberInfo, MemberGetterDelegate> cacheGet = new DictionaryTS<MemberInfo, MemberGetterDelegate>(true);
        static DictionaryTS<MemberInfo, MemberSetterDelegate> cacheSet = new DictionaryTS<MemberInfo, MemberSetterDelegate>(true);

        /// <summary>
        /// Returns the member value through an out parameter rather than a return value.
        /// </summary>
        public delegate void MemberGetterDelegate<TTarget, TValue>(
          TTarget Target, out TValue result);

        /// <summary>
        /// The target is passed by ref so that assigning a member of a struct target changes the
        /// caller's variable, not a copy.
        /// </summary>
        public delegate void MemberSetterDelegate<TTarget, TValue>(
          ref TTarget Target, ref TValue result);

        public delegate Object? MemberGetterDelegate(Object? Target);

        /// <summary>
        /// Target is by ref so that for boxed structs the caller's variable can be replaced with a
        /// new box holding the updated value.
        /// </summary>
        public delegate void MemberSetterDelegate(ref Object? Target, Object? value);
        /// <summary>
        /// Used by the struct path of the object setter: assigns on a typed copy, then returns that
        /// copy boxed.
        /// </summary>
        delegate object _InnerSetterDelegate<TTarget, TValue>(TTarget Target, TValue result);

        /// <summary>
        /// Each closed TTarget/TValue pair gets its own static dictionaries, since static fields of
        /// a generic type are separate per instantiation.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static class GetterSetterCache<TTarget, TValue>
        {
            public static Dictionary<MemberInfo, MemberGetterDelegate<TTarget, TValue>> cacheGet = new Dictionary<MemberInfo, MemberGetterDelegate<TTarget, TValue>>();
            public static Dictionary<MemberInfo, MemberSetterDelegate<TTarget, TValue>> cacheSet = new Dictionary<MemberInfo, MemberSetterDelegate<TTarget, TValue>>();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static MemberGetterDelegate<TTarget, TValue>? FieldGetter<TTarget, TValue>(this MemberInfo memberInfo)
        {
            // Double-checked lookup: the unlocked read covers the common hit, and the second check
            // under the lock stops two threads from both compiling and adding.
            if (!GetterSetterCache<TTarget, TValue>.cacheGet.TryGetValue(memberInfo, out MemberGetterDelegate<TTarget, TValue>? result))
                lock (GetterSetterCache<TTarget, TValue>.cacheGet)
                {
                    if (!GetterSetterCache<TTarget, TValue>.cacheGet.TryGetValue(memberInfo, out result))
                    {

                        // If the member is neither property nor field, or its type does not match
                        // TTarget/TValue, building throws; the exception is swallowed and result
                        // stays null.
                        try
                        {
                            var targetParameter = Expression.Parameter(typeof(TTarget));
                            var resultParameter = Expression.Parameter(typeof(TValue).MakeByRefType());

                            result = Expression.Lambda<MemberGetterDelegate<TTarget, TValue>>(
                                Expression.Assign(resultParameter, memberInfo is PropertyInfo ? Expression.Property(targetParameter, memberInfo as PropertyInfo) : Expression.Field(targetParameter, memberInfo as FieldInfo)),
                              targetParameter, resultParameter).Compile();
                        }
                        catch { }

                        // Null is cached as well, so a member that failed once is not compiled
                        // again.
                        GetterSetterCache<TTarget, TValue>.cacheGet.Add(memberInfo, result);
                    }
                }
            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static MemberGetterDelegate? FieldGetter(this MemberInfo memberInfo)
        {

            if (!cacheGet.TryGetValue(memberInfo, out MemberGetterDelegate? result))
                lock (cacheGet)
                {
                    if (!cacheGet.TryGetValue(memberInfo, out result))

                    {
                        // Only instance members that can be read are handled, and a generic
                        // declaring type must be closed with every type argument having a
                        // FullName; anything else caches null.
                        if (!memberInfo.IsStatic() && memberInfo.IsReadable() && (!memberInfo.DeclaringType!.IsGenericType || (memberInfo.DeclaringType.GenericTypeArguments.Length != 0 && memberInfo.DeclaringType.GenericTypeArguments.All(p => p.FullName != null))))
                        {
                            try
                            {
                                var targetParameter = Expression.Parameter(typeof(object), "target");
                                // For a class target, TypeAs yields null on a wrong type, so the
                                // compiled getter then fails with NullReferenceException instead
                                // of InvalidCastException.
                                var castedTarget = GetCastOrConvertExpression(targetParameter, memberInfo.DeclaringType!);
                                var getValueExpression = memberInfo is PropertyInfo ? Expression.Property(castedTarget, memberInfo as PropertyInfo) : Expression.Field(castedTarget, memberInfo as FieldInfo);

                                Expression body;
                                // Value-typed results need Convert to box them; TypeAs to object
                                // is enough for reference types.
                                if (memberInfo.GetMemberType().IsValueType)
                                {
                                    body = Expression.Convert(getValueExpression, typeof(object));
                                }
                                else
                                {
                                    body = Expression.TypeAs(getValueExpression, typeof(object));
                                }

                                result = Expression.Lambda<MemberGetterDelegate>(
                                    body,
                                  targetParameter).Compile();
                            }
                            catch { }
                        }


                        cacheGet.Add(memberInfo, result);

                    }
                }
            return result;
        }


        /// <summary>
        /// Unlike the getters, there is no try here: build errors propagate to the caller and
        /// nothing is cached for that member.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static MemberSetterDelegate<TTarget, TValue>? FieldSetter<TTarget, TValue>(this MemberInfo memberInfo)
        {
            if (!GetterSetterCache<TTarget, TValue>.cacheSet.TryGetValue(memberInfo, out MemberSetterDelegate<TTarget, TValue>? result))
                lock (GetterSetterCache<TTarget, TValue>.cacheGet)
                {
                    if (!GetterSetterCache<TTarget, TValue>.cacheSet.TryGetValue(memberInfo, out result))
                    {
                        // Both parameters are by ref so struct targets are updated in the caller's
                        // variable.
                        var paramObject = Expression.Parameter(typeof(TTarget).MakeByRefType(), "target");
                        var paramValue = Expression.Parameter(typeof(TValue).MakeByRefType(), "value");
                        var convert = Expression.Assign(memberInfo is PropertyInfo ? Expression.Property(paramObject, memberInfo as PropertyInfo) : Expression.Field(paramObject, memberInfo as FieldInfo), paramValue);

                        result = Expression.Lambda<MemberSetterDelegate<TTarget, TValue>>(convert, paramObject, paramValue).Compile();

                        GetterSetterCache<TTarget, TValue>.cacheSet.Add(memberInfo, result);
                    }
                }
            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static MemberSetterDelegate? FieldSetter(this MemberInfo memberInfo)
        {

            if (!cacheSet.TryGetValue(memberInfo, out MemberSetterDelegate? result))
                lock (cacheSet)
                {
                    if (!cacheSet.TryGetValue(memberInfo, out result))
                    {

                        // Members other than properties and fields throw here, before anything is
                        // cached.
                        if (memberInfo is PropertyInfo)
                        {
                            var t = ((PropertyInfo)memberInfo).PropertyType;
                        }
                        else if (memberInfo is FieldInfo)
                        {
                            var t = ((FieldInfo)memberInfo).FieldType;
                        }
                        else
                        {
                            throw new Exception("Can only create set methods for properties and fields.");
                        }

                        // Read-only properties, static properties and static fields get a cached
                        // null setter instead of an exception.
                        if (memberInfo is PropertyInfo pinfo && (!pinfo.CanWrite || pinfo.GetSetMethod(true)!.IsStatic))
                            result = null;
                        else if (memberInfo is FieldInfo finfo && finfo.IsStatic)
                            result = null;
                        else
                        {
                            // Arguments for the lambda expression.
                            var paramObject = Expression.Parameter(typeof(object).MakeByRefType(), "target");
                            // The target is ref object while the value is passed by value.
                            var paramValue = Expression.Parameter(typeof(object), "value");

                            // For a struct declaring type this Convert unboxes into a copy, which
                            // is why the struct branch below must write the result back.
                            var castedObj = GetCastOrConvertExpression(paramObject, memberInfo.DeclaringType!);
                            var castedValue = GetCastOrConvertExpression(paramValue, memberInfo.GetMemberType());
                            Expression body;
                            // For classes the assignment goes straight through the reference, so
                            // no write-back is needed.
                            if (memberInfo.DeclaringType!.IsClass)
                                body = Expression.Assign(memberInfo is PropertyInfo ? Expression.Property(castedObj, memberInfo as PropertyInfo) : Expression.Field(castedObj, memberInfo as FieldInfo), castedValue);
                            else
                            {
                                // for value types we need to use an "inner setter" that takes in the object by reference and return it back as an object. For value types this avoids boxing through the closure. it handles object output through "return"
                                var targetParameter = Expression.Parameter(memberInfo.DeclaringType!, "target");
                                var valueParameter = Expression.Parameter(memberInfo.GetMemberType(), "value");

                                // Assigns the member on targetParameter, a local typed copy of the
                                // struct.
                                var innerBlockBody = Expression.Assign(memberInfo is PropertyInfo ? Expression.Property(targetParameter, memberInfo as PropertyInfo) : Expression.Field(targetParameter, memberInfo as FieldInfo), valueParameter);
                                var returnLabel = Expression.Label(typeof(object));

                                // Boxes the modified copy and returns it from the inner lambda.
                                var returnTarget = Expression.Return(returnLabel, GetCastOrConvertExpression(targetParameter, typeof(object)), typeof(object));

                                // The label's null default is never reached, because the Return
                                // jumps to it with the boxed struct.
                                var labelResult = Expression.Label(returnLabel, Expression.Constant(null));

                                var innerLambdaBody = Expression.Block(innerBlockBody, returnTarget, labelResult);

                                // The delegate type is closed over the declaring and member types
                                // so its parameters match targetParameter and valueParameter.
                                var innerLambda = Expression.Lambda(typeof(_InnerSetterDelegate<,>).MakeGenericType(new Type[] { memberInfo.DeclaringType, memberInfo.GetMemberType() }), innerLambdaBody, targetParameter, valueParameter);


                                // Compiled once here and embedded as a constant in the outer
                                // lambda, so each call invokes the already compiled inner
                                // delegate.
                                var innerFunc = innerLambda.Compile();

                                // Stores the returned box back into the ref target. Example: with
                                // object o holding a struct whose field X is 1, calling the setter
                                // with 5 leaves o pointing to a new box with X equal to 5, while
                                // the old box still holds 1.
                                body = Expression.Assign(paramObject, Expression.Invoke(Expression.Constant(innerFunc), castedObj, castedValue));
                            }
                            result = Expression.Lambda<MemberSetterDelegate>(body, paramObject, paramValue).Compile();
                        }

                        // Null setters for read-only or static members are cached too, so they are
                        // not checked again.
                        cacheSet.Add(memberInfo, result);
                    }
                }
            return result;
        }


        /// <summary>
        /// Returns the expression unchanged when types already match. Classes use TypeAs, giving
        /// null on a mismatch; interfaces and value types are not classes and go through Convert,
        /// which unboxes or converts and throws on a mismatch.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static Expression GetCastOrConvertExpression(Expression expression, Type targetType)
        {
            if (expression.Type == targetType)
                return expression;
            else if (targetType.IsClass)
                return Expression.TypeAs(expression, targetType);
            else
                return Expression.Convert(expression, targetType);
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt; types: int? gives true, while int and string give false;
        /// the open typeof(Nullable&lt;&gt;) also gives true, since its generic definition is
        /// itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Boolean IsNullableType(Type type)
        {
            if (type == null) { throw new ArgumentNullException("type"); }
            Boolean result = false;
            if (
                type.IsGenericType &&
                type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                result = true;
            }
            return result;
        }


        #endregion
    }
}
