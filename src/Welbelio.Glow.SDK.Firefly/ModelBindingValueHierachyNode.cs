/*
 * A tree node for bound values: the value at this node, child nodes by name, and named groups of
 * keyed child nodes.
 */
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly;

public class ModelBindingValueHierachyNode {
    public StringValues Value;
    public Dictionary<string, ModelBindingValueHierachyNode>? Children;
    public Dictionary<string, Dictionary<string, ModelBindingValueHierachyNode>>? ChildrenCollections;
}
