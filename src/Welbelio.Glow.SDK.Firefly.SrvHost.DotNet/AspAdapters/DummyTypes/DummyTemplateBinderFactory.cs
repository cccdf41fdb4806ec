/*
 * Template binder factory whose Create overloads both return null, so no TemplateBinder is ever
 * produced from a template or a pattern.
 */
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Routing.Patterns;
using Microsoft.AspNetCore.Routing.Template;
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AspAdapters.DummyTypes;

internal class DummyTemplateBinderFactory : TemplateBinderFactory
{
  public override TemplateBinder Create(RouteTemplate template, RouteValueDictionary defaults) => null;

  public override TemplateBinder Create(RoutePattern pattern) => null;
}
