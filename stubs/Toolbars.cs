// Stand-in for toolbars: a named toolbar is built by running every toolbar contributor.
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Toolbars;

public static class StandardToolbars
{
    public const string Main = "Main";
}

public class Toolbar(string name)
{
    public string Name { get; } = name;

    public List<ToolbarItem> Items { get; } = new();
}

public class ToolbarItem(Type componentType)
{
    public Type ComponentType { get; } = componentType;
}

public interface IToolbarConfigurationContext
{
    Toolbar Toolbar { get; }

    IServiceProvider ServiceProvider { get; }
}

public record ToolbarConfigurationContext(Toolbar Toolbar, IServiceProvider ServiceProvider) : IToolbarConfigurationContext;

public interface IToolbarContributor
{
    Task ConfigureToolbarAsync(IToolbarConfigurationContext context);
}

public class AbpToolbarOptions
{
    public List<IToolbarContributor> Contributors { get; } = new();
}

public interface IToolbarManager
{
    Task<Toolbar> GetAsync(string name);
}

public class ToolbarManager(IOptions<AbpToolbarOptions> options, IServiceProvider serviceProvider) : IToolbarManager, ITransientDependency
{
    public async Task<Toolbar> GetAsync(string name)
    {
        // Contributors here share the manager's own provider, whereas ABP's ToolbarManager runs
        // them in a new scope and then removes items whose required permissions are not granted.
        var context = new ToolbarConfigurationContext(new Toolbar(name), serviceProvider);
        foreach (var contributor in options.Value.Contributors)
        {
            await contributor.ConfigureToolbarAsync(context);
        }

        return context.Toolbar;
    }
}
