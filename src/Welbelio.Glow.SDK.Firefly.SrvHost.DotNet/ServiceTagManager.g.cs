using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// ServiceTagManager
/// This class is responsible for:
/// - Storing tag values.
/// - Keeping available tags (which are known at application build)
/// </summary>
[HideApiDocumentation]
internal sealed class ServiceTagManager : IServiceTagManager
{
    sealed class TagInfo
    {
        public Type     Type;
        public uint     KeyCode;
        public string   Name;
        public string   Value;
        public string   FixedValue;
    }

    readonly DictionaryTS<Type, ServiceTagManager.TagInfo>  Tags             = new();
    internal bool registered = false;

    public int Count => Tags.Count;

    public async Task SetValue<TTag>(string value) where TTag : ServiceTagAttribute
    {
        if(registered)
        {
            throw new NotImplementedException("You can only change values during service configuration/initialization stage. Changing values after service init is not yet supported");
        }
#pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously
        var type = typeof(TTag);
        if (!typeof(ServiceTagAttribute).IsAssignableFrom(type))
        {
            throw new InvalidOperationException("Invalid type for ServiceTag detected (" + type.FullName + ")");
        }

        if (!Tags.ContainsKey(type))
        {
            throw new InvalidOperationException("Undeclared type for ServiceTag detected (" + type.FullName + ")");
        }

        Tags[type].Value    = value;
        Tags[type].FixedValue = API.Internal.Helpers.ServiceTagHelpers.FixTagValue(value);
#pragma warning restore CS1998 // Async method lacks 'await' operators and will run synchronously
    }


    internal void initTagsFromServiceType(Type serviceMainType)
    {
        var attribs = serviceMainType.GetCustomAttributes(typeof(ServiceTagAttribute), true);

        if (attribs == null || attribs.Length == 0)
        {
            return;
        }

        Dictionary<Type, string> tagtypes = new Dictionary<Type, string>();
        Dictionary<string, uint> nameCodes = new Dictionary<string, uint>();

        foreach (var attrib in attribs)
        {
            if (attrib is ServiceTagAttribute sta)
            {
                var cursor = attrib.GetType();
                var tagName = API.Internal.Helpers.ServiceTagHelpers.GetTagName(cursor);
                tagtypes[cursor] = tagName;
                nameCodes[tagName] = 0;
            }
        }

        API.Internal.Helpers.ServiceTagHelpers.FillTagKeyCodes(nameCodes);

        foreach (var (type, tagName) in tagtypes)
        {
            Tags[type] = new TagInfo()
            {
                Type = type,
                Name = tagName,
                KeyCode = nameCodes[tagName],
                Value = null
            };
        }
    }


    internal List<ValueTuple<string, uint, string>> CollectRoutingKeys()
    {
        registered = true;
        return Tags.Select(kv => new ValueTuple<string, uint, string>(kv.Value.Name, kv.Value.KeyCode, kv.Value.FixedValue)).ToList();
    }
}
