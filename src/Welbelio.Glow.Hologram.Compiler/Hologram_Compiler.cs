/*
 * Reads custom attributes from Mono.Cecil metadata and rebuilds them as runtime System.Attribute
 * objects through reflection, tests whether one type derives from or implements another by walking
 * Cecil base chains, and gathers a type's action and interop methods into a dictionary keyed by
 * "verb:name". The attribute getters filter with IsAssignableFrom2, which resolves references
 * through ResolveFast and compares names built by AssemblyQualifiedName_Portable.
 * GetAttributeFromData then finds the runtime type through ResolveType, runs the matching
 * constructor and applies the named arguments. CollectModuleMethods and CollectAPIMethods walk
 * from a type up through its bases, and CollectAPIMethods also through its interfaces, reporting
 * conflicts through a caller-supplied callback. Lookups are cached in ConditionalWeakTables keyed
 * by Cecil or reflection objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using global::Mono.Cecil;
using Welbelio;
using Welbelio.Glow.SDK;


// extension methods on this cs file
#nullable disable warnings

namespace Welbelio.Glow.Hologram.Compiler
{
internal static partial class _Exts
{
    /* Get */
	public static List<T> GetCustomAttributes2<T>(this ModuleDefinition asm, bool inherit = true) where T : System.Attribute => asm?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList(); 
	/// <summary>
	/// Each GetCustomAttributes2 overload keeps attributes whose type is T or extends or implements
	/// it, builds each one with GetAttributeFromData, and drops any that could not be built. A null
	/// provider or null attribute collection makes the whole chain yield null, not an empty list.
	/// </summary>
	public static List<T> GetCustomAttributes2<T>(this TypeDefinition type, bool inherit = true) where T : System.Attribute => type?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList(); 
	public static List<T> GetCustomAttributes2<T>(this FieldDefinition mi, bool inherit = true) where T : System.Attribute => mi?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList();
	public static List<T> GetCustomAttributes2<T>(this PropertyDefinition mi, bool inherit = true) where T : System.Attribute => mi?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList(); 
	public static List<T> GetCustomAttributes2<T>(this MethodDefinition mi, bool inherit = true) where T : System.Attribute => mi?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList(); 
	public static List<T> GetCustomAttributes2<T>(this ICustomAttributeProvider mi, bool inherit = true) where T : System.Attribute => mi?.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.ToList(); 
	
	/* Custom Provider */
	public static T GetCustomAttributeExact<T>(this AssemblyDefinition asm, bool inherit = true) where T : System.Attribute => asm is null ? default(T) : asm.CustomAttributes?
		.FirstOrDefault(d => typeof(T).AssemblyQualifiedName_Portable() == d.AttributeType.AssemblyQualifiedName_Portable()) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	/// <summary>
	/// Returns the first attribute in declaration order whose type is T or a subtype.
	/// GetCustomAttributeExact above instead requires the portable names to be equal, so subclasses
	/// of T do not match there.
	/// </summary>
	public static T GetCustomAttribute2<T>(this AssemblyDefinition asm, bool inherit = true) where T : System.Attribute => asm is null ? default(T) : asm.CustomAttributes?
		.FirstOrDefault(d => typeof(T).IsAssignableFrom2(d.AttributeType)) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	public static T GetCustomAttribute2<T>(this TypeDefinition type, bool inherit = true) where T : System.Attribute => type is null ? default(T) : type.CustomAttributes?
		.FirstOrDefault(d => typeof(T).IsAssignableFrom2(d.AttributeType)) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	public static T GetCustomAttribute2<T>(this FieldDefinition mi, bool inherit = true) where T : System.Attribute => mi is null ? default(T) : mi.CustomAttributes?
		.FirstOrDefault(d => typeof(T).IsAssignableFrom2(d.AttributeType)) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	public static T GetCustomAttribute2<T>(this PropertyDefinition mi, bool inherit = true) where T : System.Attribute => mi is null ? default(T) : mi.CustomAttributes?
		.FirstOrDefault(d => typeof(T).IsAssignableFrom2(d.AttributeType)) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	public static T GetCustomAttribute2<T>(this MethodDefinition mi, bool inherit = true) where T : System.Attribute => mi is null ? default(T) : mi.CustomAttributes?
		.FirstOrDefault(d => typeof(T).IsAssignableFrom2(d.AttributeType)) is CustomAttribute data ? data.GetAttributeFromData<T>() : default(T);
	/// <summary>
	/// Unlike the typed overloads, this one uses SingleOrDefault, so two buildable matching
	/// attributes throw InvalidOperationException instead of returning the first.
	/// </summary>
	public static T GetCustomAttribute2<T>(this ICustomAttributeProvider mi, bool inherit = true) where T : System.Attribute => mi is null ? default(T) : mi.CustomAttributes?
		.Where(d => typeof(T).IsAssignableFrom2(d.AttributeType))?
		.Select(d => GetAttributeFromData<T>(d))?
		.WhereNotNull()?
		.SingleOrDefault() ?? default(T);
	
	/* Has CustomAttribute */
	public static bool HasCustomAttribute2<T>(this ICustomAttributeProvider mi, bool inherit = true) where T : System.Attribute => (mi?.CustomAttributes?
		.Any(d => typeof(T).IsAssignableFrom2(d.AttributeType)))
		.GetValueOrDefault();
		
	/* Resolve */
	private static ConditionalWeakTable<TypeReference, TypeDefinition> _cache_resolve_ref2def = new ConditionalWeakTable<TypeReference, TypeDefinition>();
	/// <summary>
	/// Cecil's Resolve result is stored per reference object, including a null result, so an
	/// unresolvable reference is not retried while that reference object is alive.
	/// </summary>
	public static TypeDefinition ResolveFast(this TypeReference t)
	{
		if (t is null) return null;
		if (_cache_resolve_ref2def.TryGetValue(t, out var def))
		{
			return def;
		}
		def = t.Resolve();
		_cache_resolve_ref2def.AddOrUpdate(t, def);
		return def;
	}
		
	/// <summary>
	/// True and False are sentinel values for the assignability caches. ConditionalWeakTable needs
	/// reference-type values, so a result is stored as one of these two instances and read back by
	/// reference comparison.
	/// </summary>
	public static readonly object True = new object();
	public static readonly object False = new object();
	
	/// <summary>
	/// The reference is resolved first. If it cannot be resolved it becomes null, which gives false
	/// unless basetype is also null.
	/// </summary>
	public static bool IsAssignableFrom2(this Type basetype, TypeReference type) => basetype.IsAssignableFrom2(type?.ResolveFast());
	
	/// <summary>
	/// Two-level cache: runtime base type, then candidate definition, then True or False.
	/// </summary>
	private static ConditionalWeakTable<Type, ConditionalWeakTable<TypeDefinition, object>> _cache_isassignable_from2 = new ConditionalWeakTable<Type, ConditionalWeakTable<TypeDefinition, object>>();
	/// <summary>
	/// Walks from type up through its resolved base types and stops at System.Object, so Object
	/// itself is never compared and asking about typeof(object) gives false. At each step it checks
	/// for an equal portable name, an equal name before the backtick when matchGenericBase is set,
	/// and, for interface base types, a direct interface with the same FullName.
	/// </summary>
	public static bool IsAssignableFrom2(this Type basetype, TypeDefinition type, bool matchGenericBase = false)
	{
		if (basetype == null) return type == null;
		if (type == null) return basetype == null;
		if (!_cache_isassignable_from2.TryGetValue(basetype, out var typecache))
		{
			// Only the creation and storing of the inner table is done under the lock. The lookup
			// above runs without it.
			lock (_cache_isassignable_from2)
			{
				typecache = new ConditionalWeakTable<TypeDefinition, object>();
				_cache_isassignable_from2.AddOrUpdate(basetype, typecache);
			}
		}
		if (typecache.TryGetValue(type, out object cache_res))
		{
			return cache_res == True;
		}
		
		// Keeps the part of the name before the generic backtick, so an open generic "Foo`1" and a
		// closed one share the prefix used by matchGenericBase.
		string basetype_fqnn_noncecoeff = basetype.FullName.LeftOf("`");
		string basetype_fqnn = basetype.AssemblyQualifiedName_Portable();
		string objectName = typeof(object).FullName;
		var res = false;
		TypeDefinition curType = type;
		while ((curType != null) && (curType.FullName != objectName))
		{
			if (curType.AssemblyQualifiedName_Portable() == basetype_fqnn)
			{
				res = true;
				break;
			}

			if (matchGenericBase)
			{
				if (curType.FullName.LeftOf("`") == basetype_fqnn_noncecoeff)
				{
					// A matching name alone is not enough. The assembly simple names must also
					// agree, so equally named generics from other assemblies are not matched.
					if (curType.Module.Assembly.Name.Name == basetype.Assembly.Name())
					{
						res = true;
						break;
					}
				}
			}
			
			if (basetype.IsInterface)
			{
				// Only the interfaces listed directly on each type in the chain are compared, by
				// FullName, so an interface inherited only through another interface is not found
				// here.
				if (curType.Interfaces.Any(i=>i.InterfaceType.FullName == basetype.FullName))
				{
					res = true;
					break;
				}
			}
			
			curType = curType.BaseType?.ResolveFast();
		}
		
		// Both outcomes are cached, so later calls with the same pair skip the walk.
		typecache.AddOrUpdate(type, res ? True : False);
		
		return res;
	}
	
	private static ConditionalWeakTable<TypeDefinition, ConditionalWeakTable<TypeDefinition, object>> _cache_isassignable_from1 = new ConditionalWeakTable<TypeDefinition, ConditionalWeakTable<TypeDefinition, object>>();
	/// <summary>
	/// Same walk as the runtime-type overload, but the base type is itself a Cecil definition and
	/// there is no generic-base matching.
	/// </summary>
	public static bool IsAssignableFrom2(this TypeDefinition basetype, TypeDefinition type)
	{
		if (basetype == null) return type == null;
		if (type == null) return basetype == null;

		if (!_cache_isassignable_from1.TryGetValue(basetype, out var typecache))
		{
			lock (_cache_isassignable_from1)
			{
				typecache = new ConditionalWeakTable<TypeDefinition, object>();
				_cache_isassignable_from1.AddOrUpdate(basetype, typecache);
			}
		}
		if (typecache.TryGetValue(type, out object cache_res))
		{
			return cache_res == True;
		}

		string basetype_fqnn = basetype.AssemblyQualifiedName_Portable();
		string objectName = typeof(object).FullName;
		var res = false;
		TypeDefinition curType = type;
		while ((curType != null) && (curType.FullName != objectName))
		{
			if (curType.AssemblyQualifiedName_Portable() == basetype_fqnn)
			{
				res = true;
				break;
			}
			
			if (basetype.IsInterface)
			{
				if (curType.Interfaces.Any(i=>i.InterfaceType.FullName == basetype.FullName))
				{
					res = true;
					break;
				}
			}

			curType = curType.BaseType?.ResolveFast();
		}

		typecache.AddOrUpdate(type, res ? True : False);

		return res;
	}

    /// <summary>
    /// Yields base types from the nearest outward, without System.Object. It moves past a base only
    /// while that base reference is itself a TypeDefinition instance.
    /// </summary>
    public static IEnumerable<TypeReference> BaseTypechain(this TypeDefinition type)
    {
        var curType = type.BaseType;
        var objectName = typeof(object).FullName;
        while ((curType != null) && (curType.FullName != objectName))
        {
            yield return curType;
            curType = ((curType as TypeDefinition)?.BaseType);
        }
    }
	
	private static readonly ConditionalWeakTable<TypeReference, string> __cached_AssemblyQualifiedName_Portable = new ConditionalWeakTable<TypeReference, string>();
	/// <summary>
	/// Builds "FullName, AssemblySimpleName" with no version, culture or key, so names compare
	/// equal across assembly versions and can be passed to Type.GetType. For a generic instance
	/// with two arguments the result is "Name`2[[argA], [argB]], Asm", where each argument is built
	/// by a recursive call.
	/// </summary>
	public static string AssemblyQualifiedName_Portable(this TypeReference type)
	{
		if (type is null) return null;
		if (!__cached_AssemblyQualifiedName_Portable.TryGetValue(type, out var str))
		{
			lock (__cached_AssemblyQualifiedName_Portable)
			{
				// The check is repeated inside the lock so two threads that both missed the cache
				// do not build and store the string twice.
				if (!__cached_AssemblyQualifiedName_Portable.TryGetValue(type, out str))
				{
					if (type.IsGenericInstance)
					{
						var generic_arguments = (type as GenericInstanceType).GenericArguments.Select(t => t.AssemblyQualifiedName_Portable()).ToArray();
						str = type.FullName.LeftOf("`") + "`" + generic_arguments.Length + "[" + string.Join(", ", generic_arguments.Select(a => "[" + a + "]")) + "]" + ", " + type.Module.Assembly.Name.Name;
					}
					else
						str = type.FullName + ", " + type.Module.Assembly.Name.Name;
					__cached_AssemblyQualifiedName_Portable.AddOrUpdate(type, str);
				}
			}
		}
		return str;
	}
	
    /* Compare by name */
	public static bool IsSameType(this TypeReference type1, TypeReference type2) => type1?.FullName == type2?.FullName;
    /// <summary>
    /// The IsSameType overloads compare FullName only and ignore the assembly. Two nulls count as
    /// the same type.
    /// </summary>
    public static bool IsSameType(this Type type1, TypeReference type2) => type1?.FullName == type2?.FullName;
    public static bool IsSameType(this TypeReference type1, Type type2) => type1?.FullName == type2?.FullName;
    public static bool IsSameType(this Type type1, Type type2) => type1?.FullName == type2?.FullName;
	
	/// <summary>
	/// Allocates the attribute without running a constructor, then calls ConstructorInfo.Invoke on
	/// that same instance so the constructor body runs on it. Finally it sets each named field or
	/// property from the metadata. If no constructor matches, the object keeps default field values
	/// and only the named arguments are applied.
	/// </summary>
	public static T GetAttributeFromData<T>(this CustomAttribute data) where T : System.Attribute
	{

		if (data is null) return null;
		
        // If the metadata name equals T's FullName, typeof(T) is used directly and the
        // Type.GetType lookup is skipped. Otherwise the type is looked up by portable name and is
        // null if it cannot be loaded.
        var type = data.AttributeType.IsSameType(typeof(T)) ? typeof(T) : data.AttributeType.ResolveType();
		
		// Abstract types and open generic definitions cannot be instantiated, so they yield null.
		if (type is null || type.IsAbstract) return null;
		if (type.IsGenericTypeDefinition) return null;
		
		var attr = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type) as System.Attribute;
		
        // The constructor is chosen by the exact runtime types of the stored arguments. Array
        // arguments resolve to array types, for example string[], through ResolveType on the
        // argument.
        var ctor = type.GetConstructor(data
				.ConstructorArguments
				.Select(a => a.ResolveType())
				.ToArray());
                
        DebugEx.Assert(ctor != null, "Could not find matching constructor!");

        if (ctor is not null)
        {
            ctor.Invoke(attr, data
				.ConstructorArguments
				.Select(a => a.GetValue())
				.ToArray());
        }

		// Named fields and properties are applied one at a time inside try/catch, so one failing
		// member does not stop the rest.
		foreach (var p in data.Fields.Concat(data.Properties))
		{
			try
			{
				var val = p.Argument.Value;
				// A named argument declared as object stores its value wrapped in another
				// CustomAttributeArgument, so it is unwrapped once here.
				if(val is CustomAttributeArgument vala)
				{
					val = vala.Value;
				}
				if (val is CustomAttributeArgument[] t)
					val = t.Select(_e => _e.Value).ToArrayOfElementType();
				// Names with no matching member on the runtime type are skipped.
				var mi = type.GetMember(p.Name).FirstOrDefault();
				if (mi == null) continue;
				mi.SetValue(attr, val);
			} catch (Exception ex)
			{
                DebugEx.Assert(ex);
			}
		}
		
		// Yields null if the built attribute is not a T.
		return attr as T;
	}
}
}
namespace Welbelio.Glow.Hologram.Compiler
{
internal static partial class _Exts
{
	/// <summary>
	/// Every non-zero Methods value, used to split a flags value into single HTTP methods. The zero
	/// value is left out because HasFlag of zero is always true; names sharing a value (GET, Get)
	/// count once, else one action would clash with itself.
	/// </summary>
	private static readonly Methods[] SDKMethodsValues = Enum.GetValues<Methods>().Where(m=>((ulong)(Int64)m) != 0).Distinct().ToArray();

	/// <summary>
	/// Scans the type and then each base, stopping at names beginning with "System.", and keeps
	/// only public instance methods that are not accessors or constructors. Interop methods get the
	/// key "interop:name", and action methods get one "&lt;flag&gt;:name" key per set Methods flag,
	/// with the name lowercased. A method carrying two flags therefore yields two keys for the same
	/// MethodDefinition.
	/// </summary>
	public static Dictionary<string, MethodDefinition>  CollectModuleMethods(this TypeDefinition type, Action<string> AddError)
	{
		HashSet<string> names = new HashSet<string>();
		HashSet<string> curNames = new HashSet<string>();
		Dictionary<string, MethodDefinition> res = new Dictionary<string, MethodDefinition>();

		while (type != null && !type.FullName.StartsWith("System."))
		{
			// curNames holds only the current type's keys. A clash inside one type is reported,
			// while a key already taken by a derived type is skipped silently, so the derived
			// method wins.
			curNames.Clear();
			foreach(var method in type.Methods)
			{
                if (method.IsGetter) continue;
                if (method.IsSetter) continue;
                if (method.IsConstructor) continue;

                if (!method.IsPublic) continue;
                if (!method.IsPublic) continue;
                if (method.IsStatic) continue;
                
                var interop = method.GetCustomAttributes2<InteropAttribute>(false)?.FirstOrDefault();
                var interopBody = method.GetCustomAttributes2<InteropBodyAttribute>(false)?.FirstOrDefault();
                if (interop is not null || interopBody is not null)
                {
                    var functionName = $"interop:" + method.Name.ToLower();
                    if (curNames.Contains(functionName))
                    {
                        AddError($"Module action name conflict. {method.Name} already exists (action names are case-insensitive and overloading is not allowed)");
                        // After an interop name conflict this continue also skips the method's
                        // action attributes.
                        continue;
                    }
                    else if(!names.Contains(functionName))
                    {
                        names.Add(functionName);
                        curNames.Add(functionName);
                        res.Add(functionName, method);
                    }
                }

                var action = method.GetCustomAttributes2<ActionAttribute>(false)?.FirstOrDefault();
                var actionBody = method.GetCustomAttributes2<ActionBodyAttribute>(false)?.FirstOrDefault();
                if (action is not null || actionBody is not null)
                {
                    // ActionAttribute takes precedence over ActionBodyAttribute. With neither set,
                    // the value is 0 and no flag in SDKMethodsValues matches.
                    var methods = (action is not null ? action.Method : actionBody is not null ? actionBody.Method : 0);
                    foreach (var i in SDKMethodsValues)
                    {
                        if (methods.HasFlag(i))
                        {
                            var functionName = $"{i}:{method.Name.ToLowerInvariant()}";
                            if (curNames.Contains(functionName))
                            {
                                AddError($"Module action name conflict. {method.Name} already exists (action names are case-insensitive and overloading is not allowed)");
                            }
                            else if (!names.Contains(functionName))
                            {
                                names.Add(functionName);
                                curNames.Add(functionName);
                                res.Add(functionName, method);
                            }
                        }
                    }
                }
            }
			
			type = type.BaseType?.ResolveFast();
		}
		return res;
	}

	/// <summary>
	/// Processes the class chain first, then every interface reached from it, depth-first through a
	/// stack. Keys already taken by an earlier type are skipped silently, so class methods beat
	/// interface methods. Private also admits private methods. Only ActionAttribute and
	/// InteropAttribute are read here, each as the first matching attribute.
	/// </summary>
	public static Dictionary<string, MethodDefinition> CollectAPIMethods(this TypeDefinition type, Action<string> AddError, bool Private = false)
    {
        Dictionary<string, MethodDefinition> res = new Dictionary<string, MethodDefinition>();

        HashSet<string> names = new HashSet<string>();
        
		HashSet<string> typeNames = new HashSet<string>();
		
		Stack<TypeDefinition> types = new Stack<TypeDefinition>();
		
        while (type != null && !type.FullName.StartsWith("System."))
        {
			processTypeMethods(type, res, names, Private, AddError);

			if(type.HasInterfaces)
			foreach (var interfaceImpl in type.Interfaces)
			{
				var interfaceDef = interfaceImpl.InterfaceType.ResolveFast();
				if (interfaceDef != null)
				{
					types.Push(interfaceDef);
				}
			}

			type = type.BaseType?.ResolveFast();
        }
		
		while(types.Count > 0)
		{
			var interfType = types.Pop();
			
			// Interfaces are de-duplicated by portable name, so a diamond of interfaces is
			// processed once.
			if(typeNames.Contains(interfType.AssemblyQualifiedName_Portable())) continue;
			typeNames.Add(interfType.AssemblyQualifiedName_Portable());
			
			processTypeMethods(interfType, res, names, Private, AddError);
			
			if(interfType.HasInterfaces)
			foreach (var interfaceImpl in interfType.Interfaces)
			{
				var interfaceDef = interfaceImpl.InterfaceType.ResolveFast();
				if (interfaceDef != null)
				{
					// An interface already processed is not pushed again. One that is pushed twice
					// before being processed is caught by the check after Pop.
					if(typeNames.Contains(interfaceDef.AssemblyQualifiedName_Portable())) continue;
					types.Push(interfaceDef);
				}
			}
		}
		
        return res;

        // The set of names is rebuilt for each type, so conflict errors are raised only for two
        // methods of the same type that produce the same key.
        static void processTypeMethods(TypeDefinition curType, Dictionary<string, MethodDefinition> res, HashSet<string> names, bool Private, Action<string> AddError)
        {
            var currentNames = new HashSet<string>();
            
            foreach (var method in curType.Methods)
            {
                if (method.IsGetter) continue;
                if (method.IsSetter) continue;
                if (method.IsConstructor) continue;

                if (!method.IsPublic && !(Private && method.IsPrivate)) continue;

                var actionAttr = method.GetCustomAttribute2<ActionAttribute>(true);
                if (actionAttr is not null)
                {
                    var methods = actionAttr.Method;
                    foreach (var i in SDKMethodsValues)
                    {
                        if (methods.HasFlag(i))
                        {
                            var functionName = $"{i}:{method.Name.ToLowerInvariant()}";
                            if (currentNames.Contains(functionName))
                            {
                                AddError($"Module action name conflict. {method.Name} already exists (action names are case-insensitive and overloading is not allowed)");
                            }
                            else if (!names.Contains(functionName))
                            {
                                names.Add(functionName);
                                currentNames.Add(functionName);
                                res.Add(functionName, method);
                            }
                        }
                    }
                }

                var interopAttr = method.GetCustomAttribute2<InteropAttribute>(true);
                if (interopAttr is not null)
                {
                    var functionName = $"interop:" + method.Name.ToLower();
                    if (currentNames.Contains(functionName))
                    {
                        AddError($"Module action name conflict. {method.Name} already exists (action names are case-insensitive and overloading is not allowed)");
                    }
                    else if (!names.Contains(functionName))
                    {
                        names.Add(functionName);
                        currentNames.Add(functionName);
                        res.Add(functionName, method);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first public method with the exact, case-sensitive name, searching the type and
    /// then its bases up to the "System." prefix. With overloads, the first one in the method list
    /// is returned.
    /// </summary>
    public static MethodDefinition GetMethod(this TypeDefinition type, string Name, bool IsPublic = true, bool IsStatic = true)
    {
        while (type != null && !type.FullName.StartsWith("System."))
        {
            foreach (var method in type.Methods)
            {
                if (!method.IsPublic) continue;
                if (method.Name != Name) continue;
                return method;
            }

            type = type.BaseType?.ResolveFast();
        }

        return null;
    }
	
	/// <summary>
	/// Non-generic ICollection is checked through the whole base chain, but generic
	/// ICollection&lt;T&gt; only by a name prefix among the type's own direct interfaces.
	/// </summary>
	public static bool IsCollection(this TypeDefinition type) => typeof(ICollection).IsAssignableFrom2(type) || type.Interfaces.Any(x=>x.InterfaceType.FullName.StartsWith("System.Collections.Generic.ICollection`1"));
	
    /// <summary>
    /// First tries the reference's portable name. It then tries the resolved definition's name,
    /// whose module is the defining one, so this helps when the reference's own module names a
    /// different assembly.
    /// </summary>
    public static Type ResolveType(this TypeReference t) => t == null ? null :
		    Type.GetType(t.AssemblyQualifiedName_Portable())
			?? Type.GetType(t.ResolveFast().AssemblyQualifiedName_Portable());
    /// <summary>
    /// An array type is resolved through its element type, then MakeArrayType is applied, for
    /// example String becomes String[].
    /// </summary>
    public static Type ResolveType(this CustomAttributeArgument arg)
    {
		if(arg.Type == null) return null;
		if (arg.Type.IsArray)
		{
			return arg.Type.GetElementType().ResolveType().MakeArrayType();
		}
		return arg.Type.ResolveFast().ResolveType();
    }
    /// <summary>
    /// Array arguments are copied into an array of the declared element type so reflection gets,
    /// for example, int[3] rather than an array of CustomAttributeArgument. Other values are
    /// returned as stored.
    /// </summary>
    public static object GetValue(this CustomAttributeArgument arg)
    {
        if (arg.Value is CustomAttributeArgument[] args)
        {
            var res = Array.CreateInstance(arg.Type.GetElementType().ResolveType(), args.Length);
            for (var i = 0; i < args.Length; i++)
            {
                res.SetValue(args[i].Value, i);
            }
            return res;
        }

        return arg.Value;
    }
}
}
