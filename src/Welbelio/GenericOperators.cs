/*
 * Supplies arithmetic, comparison, construction and interpolation for a type parameter T through
 * delegate fields, so generic code can add, scale or compare values without constraints. Each
 * field starts as a delegate that throws NotSupportedException. The static constructor runs once
 * per closed T before first use; it compiles expression trees for T and replaces each default it
 * can build, silently keeping the throwing default when building fails. For bool, Add and Divide
 * map to OR, Subtract and Multiply map to AND, and scaling, length and ordering throw. Lerp and
 * NewDynamic call other fields only when they are invoked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace Welbelio
{
	/// <summary>
	///	This class contains expressions that will assign add and subtract operators to same operations they do not have them
	///	I.e. "string cannot be added to string" -> "How nice" ;)
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class GenericOperators<T>
	{
		/// <summary>
		/// Per closed T, maps a runtime type to its compiled constructor delegate; it is read and
		/// written only under a lock on this dictionary inside NewDynamicCreator.
		/// </summary>
		static Dictionary<Type, Func<T>> NewDynamic_Cache = new();
		/// <summary>
		/// Each default below is overwritten only when an expression for T compiles, so callers get
		/// NotSupportedException for any operation T lacks.
		/// </summary>
		public static Func<T> New = () => throw new NotSupportedException();
		public static Func<Type, T> NewDynamic = (type) => throw new NotSupportedException();
		public static Func<Type, Func<T>> NewDynamicCreator = (Type type) => throw new NotSupportedException();
		public static Func<T, T, float, T> Lerp = (v1, v2, w) => throw new NotSupportedException();
		public static Func<T, T, T> Add = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, T, T> Add3 = (v1, v2, v3) => throw new NotSupportedException();
		public static Func<T, T, T> Subtract = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, T> Multiply = (v1, v2) => throw new NotSupportedException();
		public static Func<T, float, T> MultiplyWithFloat = (v1, v2) => throw new NotSupportedException();
		public static Func<T, double, T> MultiplyWithDouble = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, T> Divide = (v1, v2) => throw new NotSupportedException();
		public static Func<T, float, T> DivideWithFloat = (v1, v2) => throw new NotSupportedException();
		public static Func<T, double, T> DivideWithDouble = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, bool> AGreaterB = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, bool> AGreaterOrEqualB = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, bool> ALessB = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, bool> ALessOrEqualB = (v1, v2) => throw new NotSupportedException();
		public static Func<T, T, bool> AEqualB = (v1, v2) => throw new NotSupportedException();
		public static Func<T, float> Length = (v1) => throw new NotSupportedException();

		/// <summary>
		/// Field initializers run before this body, and every exception from building or compiling
		/// inside a try is swallowed, so a failed operation keeps its default.
		/// </summary>
		static GenericOperators()
		{
			// define params
			ParameterExpression first = Expression.Parameter(typeof(T), "a");
			ParameterExpression second = Expression.Parameter(typeof(T), "b");
			ParameterExpression second_float = Expression.Parameter(typeof(float), "b");
			ParameterExpression second_double = Expression.Parameter(typeof(double), "b");
			// The names only label the trees; Lambda binds parameters by object identity, so
			// first, second and third stay distinct although two share the name b.
			ParameterExpression third = Expression.Parameter(typeof(T), "b");

			// New = () => new T();
			#region New
			try
			{
				// Expression.New needs a value type or a public parameterless constructor;
				// otherwise building throws and New keeps throwing.
				New = Expression.Lambda<Func<T>>(Expression.New(typeof(T))).Compile();
			}
			catch { }
			#endregion

			#region NewDynamic
			// Builds one constructor delegate per concrete type and caches it; if the type has no
			// usable parameterless constructor, building throws to the caller and nothing is
			// cached, so the next call tries again.
			NewDynamicCreator = (type) =>
			{
				Func<T> generator;
				// The lock makes the lookup and the Add one step, so concurrent callers compile a
				// type once and never write the dictionary at the same time.
				lock (NewDynamic_Cache)
				{
					if (!NewDynamic_Cache.TryGetValue(type, out generator))
					{
						// TypeAs behaves like the as operator: for a reference T, an instance that
						// is not a T comes back as null rather than throwing.
						generator = Expression.Lambda<Func<T>>(Expression.TypeAs(Expression.New(type), typeof(T))).Compile();
						NewDynamic_Cache.Add(type, generator);
					}
				}
				return generator;
			};
			// Returns a fresh instance on every call, reusing the cached delegate after the first
			// call for that type.
			NewDynamic = (type) => NewDynamicCreator(type)();
			#endregion

			// Why people these days still use bool?...
			#region Or

			if (typeof(T) == typeof(bool))
			{
				// Expression.Add has no bool operator, so addition becomes logical OR: true +
				// false gives true.
				Add = Expression.Lambda<Func<T, T, T>>(Expression.Or(first, second), first, second).Compile();
			}
			else
			{
				try
				{
					// Compiles for numeric primitives and types defining operator +; integer
					// addition is unchecked, so int.MaxValue + 1 wraps to int.MinValue.
					Add = Expression.Lambda<Func<T, T, T>>(Expression.Add(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			// Sum of three
			#region Add3

			if (typeof(T) == typeof(bool))
			{
				// Three-way OR, evaluated as (a OR b) OR c.
				Add3 = Expression.Lambda<Func<T, T, T, T>>(Expression.Or(Expression.Or(first, second), third), first, second, third).Compile();
			}
			else
			{
				try
				{
					// Evaluated as (a + b) + c, so a user-defined operator sees operands in that
					// order.
					Add3 = Expression.Lambda<Func<T, T, T, T>>(Expression.Add(Expression.Add(first, second), third), first, second, third).Compile();
				}
				catch { }
			}

			#endregion

			// Why people these days still use bool?...
			#region AND

			if (typeof(T) == typeof(bool))
			{
				// Subtraction becomes logical AND: true - false gives false.
				Subtract = Expression.Lambda<Func<T, T, T>>(Expression.And(first, second), first, second).Compile();
			}
			else
			{
				try
				{
					Subtract = Expression.Lambda<Func<T, T, T>>(Expression.Subtract(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			// Yep ... bool.....
			#region Multiply

			if (typeof(T) == typeof(bool))
			{
				// Multiplication also becomes AND, so only true * true gives true.
				Multiply = Expression.Lambda<Func<T, T, T>>(Expression.And(first, second), first, second).Compile();
			}
			else
			{
				try
				{
					Multiply = Expression.Lambda<Func<T, T, T>>(Expression.Multiply(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region MultiplyWithFloat
			if (typeof(T) == typeof(bool))
			{
				MultiplyWithFloat = (v1, v2) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(int))
			{
				// Expression.Multiply needs matching operand types, so the int is widened to
				// float, multiplied, and converted back; Convert rounds to nearest even and throws
				// OverflowException out of range: 3 * 0.5f = 1.5 gives 2, 5 * 0.5f = 2.5 gives 2.
				MultiplyWithFloat = (v1, v2) => (T)Convert.ChangeType(Convert.ToSingle(v1, CultureInfo.InvariantCulture) * v2, typeof(T), CultureInfo.InvariantCulture);
			} else 
			if (typeof(T) == typeof(double))
			{
				// The arithmetic runs in double and the float factor widens implicitly, avoiding
				// the double-by-float operand mismatch.
				MultiplyWithFloat = (v1, v2) => (T)Convert.ChangeType(Convert.ToDouble(v1, CultureInfo.InvariantCulture) * v2, typeof(T), CultureInfo.InvariantCulture);
			}
			else
			{
				try
				{
					// Compiles for float and for types defining operator *(T, float).
					MultiplyWithFloat = Expression.Lambda<Func<T, float, T>>(Expression.Multiply(first, second_float), first, second_float).Compile();
				}
				catch { }
			}
			#endregion

			#region MultiplyWithDouble
			if (typeof(T) == typeof(bool))
			{
				MultiplyWithDouble = (v1, v2) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(int))
			{
				MultiplyWithDouble = (v1, v2) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(float))
			{
				// The float is widened to double for the product and then narrowed back to float.
				MultiplyWithDouble = (v1, v2) => (T)Convert.ChangeType(Convert.ToDouble(v1, CultureInfo.InvariantCulture) * v2, typeof(T), CultureInfo.InvariantCulture);
			}
			else
			{
				try
				{
					MultiplyWithDouble = Expression.Lambda<Func<T, double, T>>(Expression.Multiply(first, second_double), first, second_double).Compile();
				}
				catch { }
			}
			#endregion

			#region Lerp
			if (typeof(T) == typeof(bool))
			{
				// A weight below 0.5 picks start; exactly 0.5 or more picks end.
				Lerp = (start, end, weight) => weight < 0.5 ? start : end;
			}
			else
			{
				try
				{
					// Computes start + (end - start) * weight using the current Add, Subtract and
					// MultiplyWithFloat. For int with start 10, end 20 and weight 0.25, the
					// difference is 10, scaling gives 2.5, rounding gives 2, and the result is 12.
					Lerp = (start, end, weight) => Add(start, MultiplyWithFloat(Subtract(end, start), weight));
				}
				catch { }
			}
			#endregion

			// Yep ... bool.....
			#region Divide

			if (typeof(T) == typeof(bool))
			{
				// Division on bool becomes OR, the same as Add.
				Divide = Expression.Lambda<Func<T, T, T>>(Expression.Or(first, second), first, second).Compile();
			}
			else
			{
				try
				{
					// Integer division truncates (7 / 2 gives 3), and an int divisor of zero
					// throws DivideByZeroException.
					Divide = Expression.Lambda<Func<T, T, T>>(Expression.Divide(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region DivideWithFloat
			if (typeof(T) == typeof(bool))
			{
				DivideWithFloat = (v1, v2) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(int))
			{
				DivideWithFloat = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					// Only types whose division accepts a float right operand compile, such as
					// float itself; all others keep the throwing default.
					DivideWithFloat = Expression.Lambda<Func<T, float, T>>(Expression.Divide(first, second_float), first, second_float).Compile();
				}
				catch { }
			}
			#endregion

			#region DivideWithDouble
			if (typeof(T) == typeof(bool))
			{
				DivideWithDouble = (v1, v2) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(int))
			{
				DivideWithDouble = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					// Only types whose division accepts a double right operand compile, such as
					// double itself.
					DivideWithDouble = Expression.Lambda<Func<T, double, T>>(Expression.Divide(first, second_double), first, second_double).Compile();
				}
				catch { }
			}
			#endregion

			#region Length
			if (typeof(T) == typeof(bool))
			{
				Length = (v1) => throw new NotSupportedException();
			}
			else
			if (typeof(T) == typeof(TimespanEx))
			{
				// T is TimespanEx here, so the cast through object always succeeds and yields its
				// seconds as float.
				Length = (v1) => ((TimespanEx)(object)v1).SecondsF;
			}
			else
			{
				try
				{
					// Numeric primitives convert directly, with double losing precision as float;
					// other types need a conversion operator to float.
					Length = Expression.Lambda<Func<T, float>>(Expression.Convert(first, typeof(float)), first).Compile();
				}
				catch { }
			}

			#endregion

			#region AGreaterB
			if (typeof(T) == typeof(bool))
			{
				AGreaterB = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					// Ordered comparisons compile for numeric primitives and for types defining
					// the matching operator.
					AGreaterB = Expression.Lambda<Func<T, T, bool>>(Expression.GreaterThan(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region AGreaterOrEqualB
			if (typeof(T) == typeof(bool))
			{
				AGreaterOrEqualB = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					AGreaterOrEqualB = Expression.Lambda<Func<T, T, bool>>(Expression.GreaterThanOrEqual(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region ALessB
			if (typeof(T) == typeof(bool))
			{
				ALessB = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					ALessB = Expression.Lambda<Func<T, T, bool>>(Expression.LessThan(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region ALessOrEqualB
			if (typeof(T) == typeof(bool))
			{
				ALessOrEqualB = (v1, v2) => throw new NotSupportedException();
			}
			else
			{
				try
				{
					ALessOrEqualB = Expression.Lambda<Func<T, T, bool>>(Expression.LessThanOrEqual(first, second), first, second).Compile();
				}
				catch { }
			}

			#endregion

			#region AEqualB
			try
			{
				// Not excluded for bool, so bools compare by value; reference types without
				// operator == compare by reference, and structs lacking it keep the throwing
				// default.
				AEqualB = Expression.Lambda<Func<T, T, bool>>(Expression.Equal(first, second), first, second).Compile();
			}
			catch { }
			#endregion
		}
	}
}
