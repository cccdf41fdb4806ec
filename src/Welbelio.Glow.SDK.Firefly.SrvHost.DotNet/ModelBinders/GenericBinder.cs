/*
 * Binds a value of type T by picking, at construction, which binder interface to resolve from the
 * request's services. Enums, nullables, sets, string-keyed dictionaries, arrays, lists and other
 * typed sequences each get a dedicated binder, and object gets IModelBinder<object>. Every other
 * type falls back to JSON binding plus per-property binding. TryGetModelFromString delegates plain
 * string input to the chosen binder. TryGetModelFromHierarchy takes a key tree from
 * Helpers.buildValueHierarchy, creates T and fills each public property from the matching child
 * node, recursing into nested objects.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal sealed class GenericBinder<T> : ModelBinderBase<T>, IModelBindFromHierarchy
	{
		/// <summary>
		/// Reflection data for one public property, captured once in the constructor so each bind
		/// only resolves binders and sets values.
		/// </summary>
		class MemberInfo
		{
			public string Name;
			public string NameLower;
			public Type Type;
			public PropertyInfo PropertyInfo;
			public Type BinderType;
		}

		private readonly Type binderType;
		/// <summary>
		/// Filled only in the fallback case; for enum, nullable, collection and object T it stays
		/// null, so hierarchy binding refuses those types.
		/// </summary>
		private readonly List<MemberInfo> memberBinderTypes;
		private readonly Type jsonBinderType = typeof(IJsonBinder<T>);


		public GenericBinder(IServiceProvider services)
		{
			// The checks run in a fixed order and the first match wins, so a T that is both an
			// array and a typed sequence is bound as an array.
			if (typeof(T).IsEnum)
			{
				this.binderType = typeof(IModelBinderEnum<>).MakeGenericType(typeof(T));
				return;
			}
			if (typeof(T).IsNullable())
			{
				this.binderType = typeof(IModelBinderNullable<>).MakeGenericType(typeof(T).TryGetUnderlyingTypeNullableType(true));
				return;
			}

			if (typeof(T).IsSet(out Type setInnerType))
			{
				if (setInnerType != null)
				{
					this.binderType = typeof(IModelBinderSet<>).MakeGenericType(setInnerType);
					return;
				}
			}
			if (typeof(T).IsDictionary(out Type dictionaryKeyType, out Type dictionaryValueType) && dictionaryKeyType == typeof(string))
			{
				if (dictionaryValueType != null)
				{
					this.binderType = typeof(IModelBinderDictionary<>).MakeGenericType(dictionaryValueType);
					return;
				}
			}

			if (typeof(T).IsArray)
			{
				this.binderType = typeof(IModelBinderArray<>).MakeGenericType(typeof(T).GetElementType());
				return;
			}
			if (typeof(T).IsList(out Type listInnerType))
			{
				if (listInnerType != null)
				{
					this.binderType = typeof(IModelBinderList<>).MakeGenericType(listInnerType);
					return;
				}
			}
			if (typeof(T).IsStrongIEnumerable(out Type ienumerableType))
			{
				if (ienumerableType != null)
				{
					this.binderType = typeof(IModelBinderList<>).MakeGenericType(ienumerableType);
					return;
				}
			}
			if (typeof(T).Equals(typeof(object)))
			{
				this.binderType = typeof(IModelBinder<object>);
				return;
			}
			else
			{
				// Plain strings for such a T are JSON-deserialized, while hierarchy input is bound
				// through the property list built below.
				this.binderType = jsonBinderType;
				memberBinderTypes = new();
				// Lower-cased names are stored because buildValueHierarchy lower-cases every key
				// it places in the tree.
				foreach (var prop in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy))
				{
					memberBinderTypes.Add(new()
					{
						NameLower = prop.Name.ToLowerInvariant(),
						Name = prop.Name,
						Type = prop.PropertyType,
						PropertyInfo = prop,
						BinderType = getBinderType(prop.PropertyType)
					});
				}
				return;
			}
		}


		/// <summary>
		/// Uses the same order as the constructor, but the last case resolves
		/// IModelBinder&lt;forType&gt; from services instead of the JSON binder, so a complex
		/// property is bound by whatever is registered for its type.
		/// </summary>
		private static Type getBinderType(Type forType)
		{
			if (forType.IsEnum)
			{
				return typeof(IModelBinderEnum<>).MakeGenericType(forType);
			}
			if (forType.IsNullable())
			{
				return typeof(IModelBinderNullable<>).MakeGenericType(forType.TryGetUnderlyingTypeNullableType(true));
			}

			if (forType.IsSet(out Type setInnerType))
			{
				if (setInnerType != null)
				{
					return typeof(IModelBinderSet<>).MakeGenericType(setInnerType);
				}
			}
			if (forType.IsDictionary(out Type dictionaryKeyType, out Type dictionaryValueType) && dictionaryKeyType == typeof(string))
			{
				if (dictionaryValueType != null)
				{
					return typeof(IModelBinderDictionary<>).MakeGenericType(dictionaryValueType);
				}
			}

			if (forType.IsArray)
			{
				return typeof(IModelBinderArray<>).MakeGenericType(forType.GetElementType());
			}
			if (forType.IsList(out Type listInnerType))
			{
				if (listInnerType != null)
				{
					return typeof(IModelBinderList<>).MakeGenericType(listInnerType);
				}
			}
			if (forType.IsStrongIEnumerable(out Type ienumerableType))
			{
				if (ienumerableType != null)
				{
					return typeof(IModelBinderList<>).MakeGenericType(ienumerableType);
				}
			}
			if (forType.Equals(typeof(object)))
			{
				return typeof(IModelBinder<object>);
			}
			else
			{
				return typeof(IModelBinder<>).MakeGenericType(forType);
			}
		}


		public bool TryGetModelFromHierarchy(IActionContext context, ModelBindingParameterInfo paramInfo, ModelBindingValueHierachyNode value, ref object result)
		{
			if (memberBinderTypes == null)
			{
				return false;
			}

			// A node with no children is a leaf: with exactly one value it is JSON-deserialized as
			// the whole object; with any other count true is returned and result is left as passed
			// in.
			if (value.ChildrenCollections == null && value.Children == null)
			{
				if (value.Value.Count == 1)
				{
					object res = null;
					if (!(context.Services.GetService(this.jsonBinderType) as IModelBinder).TryGetModelFromString(context, null, value.Value, ref res))
					{
						return false;
					}
					result = res;
					return true;
				}
				else
				{
					return true;
				}
			}

			// result is set before any property is bound, so when a property fails the caller
			// still holds the partly filled instance alongside the false return.
			T instance = ActivatorUtilities.CreateInstance<T>(context.Services);
			result = instance;

			foreach (var memberBinderType in this.memberBinderTypes)
			{
				var memberBinderTypeObj = context.Services.GetService(memberBinderType.BinderType) as IModelBinder;
				object res = null;
				bool bound;

				// Collection binders prefer indexed children such as tags[0] and tags[1], and
				// otherwise use a plain child whose value was already comma-split.
				if (memberBinderTypeObj is IModelBinderCollection)
				{
					var v = value.ChildrenCollections?.TryGetOrDefault(memberBinderType.NameLower);
					if (v != null)
					{
						// Example: indexed children '1' -> [b] and '0' -> [a, c] are ordered by
						// key to 0, 1 and flattened into the single input a, c, b.
						var orderedValues = v.OrderAlphaNumeric2(k => k.Key).Select(kv => kv.Value.Value).Select(sv => (IList<string>)sv).Expand<string>().ToArray();
						var values = new StringValues(orderedValues);
						bound = memberBinderTypeObj.TryGetModelFromString(context, null, values, ref res);
					}
					else
					{
						var child = value.Children?.TryGetOrDefault(memberBinderType.NameLower);
						// A property with no matching key is skipped and keeps whatever value T's
						// constructor gave it.
						if (child == null)
							continue;
						bound = memberBinderTypeObj.TryGetModelFromString(context, null, child.Value, ref res);
					}
				}
				else if (memberBinderTypeObj is IModelBindFromHierarchy binder)
				{
					var child = (value.Children?.TryGetOrDefault(memberBinderType.NameLower));
					if (child == null)
						continue;
					bound = binder.TryGetModelFromHierarchy(context, paramInfo, child, ref res);
				}
				else
				{
					var child = value.Children?.TryGetOrDefault(memberBinderType.NameLower);
					if (child == null)
						continue;
					bound = memberBinderTypeObj.TryGetModelFromString(context, null, child.Value, ref res);
				}

				// The first failing property logs its name and aborts the whole bind.
				if (!bound)
				{
					if (context != null)
						context.Logger?.LogError($"Could not bind parameter '{memberBinderType.Name}'");
					return false;
				}
				memberBinderType.PropertyInfo.SetValue(instance, res);
			}

			return true;
		}

		/// <summary>
		/// Resolves the binder chosen in the constructor on every call and delegates to it; returns
		/// false if that service is not an IModelBinder.
		/// </summary>
		public override bool TryGetModelFromString(IActionContext context, ModelBindingParameterInfo paramInfo, StringValues value, ref object result)
		{
			if (binderType != null)
			{
				var binderObj = context.Services.GetService(this.binderType);
				return binderObj is IModelBinder binder
				? binder.TryGetModelFromString(context, null, value, ref result)
				: false;
			}
			else return false;

		}
	}
}
