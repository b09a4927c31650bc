// Stand-in for the web Lepton theme module: MudBlazor's services, and its theme as the default when none is set.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Theming;
using Volo.Abp.DependencyInjection;
using Volo.Abp.LeptonTheme.Management;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;

public class AbpAspNetCoreComponentsWebMudBlazorLeptonThemeModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddMudServices();
        Configure<AbpThemingOptions>(options =>
        {
            options.Themes.Add<MudBlazorLeptonTheme>();
            options.DefaultThemeName ??= MudBlazorLeptonTheme.Name;
        });
    }
}

[ThemeName(Name)]
public class MudBlazorLeptonTheme : ITheme
{
    public const string Name = "MudBlazorLepton";

    /// <summary>
    /// Both arguments are ignored, so even an unknown name with fallbackToDefault false gives the
    /// default layout, whereas ABP's own themes give NullLayout there.
    /// </summary>
    public Type GetLayout(string name, bool fallbackToDefault = true) => typeof(MudBlazorDefaultLayout);
}

public interface ILanguagePlatformManager
{
    Task ChangeAsync(LanguageInfo language);

    Task<LanguageInfo?> GetCurrentAsync();
}

public interface ILeptonThemeInitializer
{
    Task InitializeAsync();
}

public interface ILeptonSettingsProvider
{
    Task<bool> IsBoxedAsync();

    Task<LeptonStyle> GetStyleAsync();
}

/// <summary>Reads the theme settings "LeptonTheme:Boxed" and "LeptonTheme:Style" from configuration.</summary>
public class ConfigurationLeptonSettingsProvider(IConfiguration configuration) : ILeptonSettingsProvider, ITransientDependency
{
    public Task<bool> IsBoxedAsync() => Task.FromResult(configuration.GetValue<bool>("LeptonTheme:Boxed"));

    public Task<LeptonStyle> GetStyleAsync() => Task.FromResult(configuration.GetValue<LeptonStyle>("LeptonTheme:Style"));
}
