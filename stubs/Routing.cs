// Stand-in for the router options: the assemblies the app's router searches besides its own.
using System.Reflection;

namespace Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Routing;

public class AbpRouterOptions
{
    public List<Assembly> AdditionalAssemblies { get; } = new();
}
