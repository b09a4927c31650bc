/*
 * Sets up a MAUI Blazor app to use the Lepton theme on MudBlazor. At service configuration it adds
 * this assembly's routable components to the router and registers the Lepton toolbar contributor.
 * It also registers a Mapperly object mapper for this module and swaps the web Lepton theme for
 * its MAUI variant. At startup, the synchronous hook blocks on the async one, which initializes
 * the language manager.
 */
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components.MauiBlazor.Theming.MudBlazor;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Routing;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Theming;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Toolbars;
using Volo.Abp.Http.Client.IdentityModel.MauiBlazor;
using Volo.Abp.Modularity;
using Volo.Abp.Threading;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

[DependsOn(
    typeof(AbpAspNetCoreComponentsMauiBlazorThemingMudBlazorModule),
    typeof(AbpAspNetCoreComponentsWebMudBlazorLeptonThemeModule),
    typeof(AbpHttpClientIdentityModelMauiBlazorModule)
    )]
public class AbpAspNetCoreComponentsMauiBlazorMudBlazorLeptonThemeModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpRouterOptions>(options =>
        {
            options.AdditionalAssemblies.Add(typeof(AbpAspNetCoreComponentsMauiBlazorMudBlazorLeptonThemeModule).Assembly);
        });

        Configure<AbpToolbarOptions>(options =>
        {
            options.Contributors.Add(new LeptonThemeToolbarContributor());
        });

        context.Services.AddMapperlyObjectMapper<AbpAspNetCoreComponentsMauiBlazorMudBlazorLeptonThemeModule>();

        Configure<AbpThemingOptions>(options =>
        {
            // The web Lepton theme type is taken out of the theme list before the MAUI variant is
            // added, so the MAUI theme takes its place.
            options.Themes.Remove(typeof(Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.MudBlazorLeptonTheme));
            options.Themes.Add<MudBlazorLeptonMauiBlazorTheme>();

            // The default moves to the MAUI theme only when it is unset or still names the web
            // Lepton theme; a default naming any other theme is left unchanged.
            if (options.DefaultThemeName == Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.MudBlazorLeptonTheme.Name || options.DefaultThemeName == null)
            {
                options.DefaultThemeName = MudBlazorLeptonMauiBlazorTheme.Name;
            }
        });
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        // Blocks the calling thread until the async initialization below has finished.
        AsyncHelper.RunSync(() => OnApplicationInitializationAsync(context));
    }

    public async override Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        await context.ServiceProvider.GetRequiredService<LanguageMauiBlazorManager>().InitializeAsync();
    }
}
