// Stand-in for menus: a named menu is built by running the menu contributors the app registers.
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.UI.Navigation;

public static class StandardMenus
{
    public const string User = "User";
}

public class ApplicationMenu(string name)
{
    public string Name { get; } = name;

    public List<ApplicationMenuItem> Items { get; } = new();
}

public class ApplicationMenuItem
{
    public string DisplayName { get; init; } = default!;

    public string? Url { get; init; }

    public string? Target { get; init; }

    public string? ElementId { get; init; }

    /// <summary>A component that renders the entry in place of a link.</summary>
    public Type? ComponentType { get; init; }

    public Type? GetComponentTypeOrDefault() => ComponentType;
}

public interface IMenuContributor
{
    Task ConfigureMenuAsync(ApplicationMenu menu);
}

public class AbpNavigationOptions
{
    public List<IMenuContributor> MenuContributors { get; } = new();
}

public interface IMenuManager
{
    Task<ApplicationMenu> GetAsync(string name);
}

public class MenuManager(IOptions<AbpNavigationOptions> options) : IMenuManager, ITransientDependency
{
    public async Task<ApplicationMenu> GetAsync(string name)
    {
        var menu = new ApplicationMenu(name);
        // Contributors here are instances that get the bare menu. In ABP they are types resolved
        // on each call, each gets a MenuConfigurationContext, and the items are then ordered.
        foreach (var contributor in options.Value.MenuContributors)
        {
            await contributor.ConfigureMenuAsync(menu);
        }

        return menu;
    }
}
