/*
 * Turns flat query-style key/value pairs into the node tree that GenericBinder reads, and splits
 * comma-separated inline values into separate entries.
 */
using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ModelBinders
{
	internal static class Helpers
	{
		/// <summary>
		/// Example: 'a,b\,c,,d' becomes a, 'b,c', d. Escaped commas are masked with a NUL before
		/// splitting and restored afterwards, empty entries are dropped, and at most 1024 entries
		/// are made, the last one keeping any further commas.
		/// </summary>
		public static void RebuildInlineCollection(ref StringValues valueStr)
		{
			string[] values = valueStr.ToString().Replace(@"\,", "\0").Split(',', 1024, StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < values.Length; i++)
			{
				values[i] = values[i].Replace("\0", ",");
			}
			valueStr = new StringValues(values);
		}

		/// <summary>
		/// Keeps only keys that start with name plus a dot, or all keys when name is null. It
		/// strips that prefix, lower-cases the rest and walks it segment by segment, creating nodes
		/// as needed, and the key's values land on the last node. Example: name 'filter' and key
		/// 'filter.page.size' give Children[page].Children[size]. found is true only when the root
		/// gained a child.
		/// </summary>
		public static ModelBindingValueHierachyNode buildValueHierarchy(Dictionary<string, StringValues> Query, string name, out bool found)
		{
			found = false;
			if (Query == null || Query.Count == 0)
			{
				return null;
			}
			var prefix = name != null ? (name + ".") : null;
			int prefixLenght = prefix?.Length ?? 0;

			ModelBindingValueHierachyNode result = new();

			foreach (var kv in Query)
			{
				if (kv.Key == null)
				{
					continue;
				}
				if (prefix != null && !Welbelio.Extensions.StartsWith(kv.Key, prefix, false))
				{
					continue;
				}

				if (kv.Value.Count <= 0)
				{
					continue;
				}

				StringValues value = kv.Value;
				// At most 16 segments are made, and the last one keeps any remaining dots.
				var parts = kv.Key.Substring(prefixLenght).ToLowerInvariant().Split('.', 16, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0)
				{
					continue;
				}
				ModelBindingValueHierachyNode target = result;
				foreach (var part in parts)
				{
					// A bracket at position 0 does not count, so such a segment is treated as a
					// plain child name.
					if (part.IndexOf('[') > 0)
					{
						if (part[part.Length - 1] != ']')
						{
							throw new Exception($"No closing bracket detected for '{part}'");
						}

						var partName = part.LeftOf('[', 1, 0);
						var partValue = part.RightOf('[', 1, true).RemoveLast();


						// Empty brackets mark an inline list: the value is comma-split and any
						// later segments of the key are ignored.
						if (partValue == string.Empty)
						{
							target.Children ??= new();
							var childtarget = target.Children.TryGetOrDefault(partName);
							if (childtarget == null)
							{
								target.Children[partName] = childtarget = new();
							}
							target = childtarget;
							RebuildInlineCollection(ref value);
							break;
						}
						else
						{
							// Non-empty brackets create one node per index under
							// ChildrenCollections, which GenericBinder later orders by key and
							// flattens.
							target.ChildrenCollections ??= new();
							var childtargetcoll = target.ChildrenCollections.TryGetOrDefault(partName);
							if (childtargetcoll == null)
							{
								target.ChildrenCollections[partName] = childtargetcoll = new();
							}

							var childtarget = childtargetcoll.TryGetOrDefault(partValue);
							if (childtarget == null)
							{
								childtargetcoll[partValue] = childtarget = new();
							}
							target = childtarget;
						}
					}
					else
					{
						target.Children ??= new();
						var childtarget = target.Children.TryGetOrDefault(part);
						if (childtarget == null)
						{
							target.Children[part] = childtarget = new();
						}
						target = childtarget;
					}
				}
				// When two keys reach the same node, the key enumerated last overwrites the value.
				target.Value = value;
			}

			if (result.Children != null && result.Children.Count > 0 || result.ChildrenCollections != null && result.ChildrenCollections.Count>0)
			{
				found = true;
			}
			return result;
		}


		/// <summary>
		/// A fixed list of scalar types: string, bool, every integral and floating type, decimal,
		/// and the common identifier, date, time, Uri and Version types.
		/// </summary>
		public static readonly Type[] Primitives = new Type[]
		{
			typeof(string),
			typeof(bool),
			typeof(byte),
			typeof(sbyte),
			typeof(ushort),
			typeof(uint),
			typeof(ulong),
			typeof(short),
			typeof(int),
			typeof(long),
			typeof(float),
			typeof(double),
			typeof(decimal),
			typeof(Guid),
			typeof(DateTime),
			typeof(DateTimeOffset),
			typeof(TimeSpan),
			typeof(DateOnly),
			typeof(TimeOnly),
			typeof(Uri),
			typeof(Version)
		};
	}
}
