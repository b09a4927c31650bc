/*
 * Loads the MAUI Blazor Lepton theme module and adds a menu contributor that appends a profile
 * link and a link that opens the home page in a new window whenever the user menu is built.
 */
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;
using Volo.Abp.Modularity;
using Volo.Abp.UI.Navigation;

namespace Example;

[DependsOn(typeof(AbpAspNetCoreComponentsMauiBlazorMudBlazorLeptonThemeModule))]
public class ExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpNavigationOptions>(options => options.MenuContributors.Add(new ExampleUserMenuContributor()));
    }
}

public class ExampleUserMenuContributor : IMenuContributor
{
    public Task ConfigureMenuAsync(ApplicationMenu menu)
    {
        // The contributor is also called for other menus, and only the user menu gets these items.
        if (menu.Name == StandardMenus.User)
        {
            menu.Items.Add(new ApplicationMenuItem { DisplayName = "My profile", Url = "/profile", ElementId = "MenuItem_Profile" });
            menu.Items.Add(new ApplicationMenuItem { DisplayName = "Home in a new window", Url = "/", Target = "_blank" });
        }

        return Task.CompletedTask;
    }
}
