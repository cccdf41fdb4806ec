// The scope picker of the App pages (Jobs, State Machines, Caches): the space-shared scope or one of
// the space's services, as their view models hold them (Services, SelectedService).
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

public static class ServicePicker
{
    public static void Add<T>(RenderTreeBuilder builder, int sequence, object receiver, IEnumerable<T> services, T selected, Func<T, string> label, Func<T, Task> pick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<T>>(0);
        builder.AddComponentParameter(1, "Label", "Scope");
        builder.AddComponentParameter(2, "Variant", Variant.Filled);
        builder.AddComponentParameter(3, "Value", selected);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<T>(receiver, pick));
        builder.AddComponentParameter(5, "ToStringFunc", label);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(items =>
        {
            foreach (var service in services)
            {
                items.OpenComponent<MudSelectItem<T>>(0);
                items.AddComponentParameter(1, "Value", service);
                items.AddComponentParameter(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, label(service))));
                items.CloseComponent();
            }
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
