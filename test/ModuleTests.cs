/*
 * Boots the example app and checks what the MAUI Blazor theme module sets up. The MAUI theme
 * becomes current in place of the web Lepton theme, and its toolbar contributor, router assembly
 * and service replacements are registered. A default theme the app chose before start is kept. A
 * stored language is applied at start, and the current theme gives known layouts with and without
 * fallback.
 */
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.Maui.Storage;
using Volo.Abp.AspNetCore.Components.MauiBlazor;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Routing;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Theming;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Toolbars;

namespace Tests;

public class ModuleTests : AppTest
{
    [Fact]
    public void Module_makes_the_maui_theme_current_and_registers_its_parts()
    {
        Start();

        Assert.IsType<MudBlazorLeptonMauiBlazorTheme>(Services.GetRequiredService<IThemeManager>().CurrentTheme);
        // The web module's stub adds MudBlazorLeptonTheme, and the MAUI module takes it out of the
        // theme list.
        Assert.DoesNotContain(typeof(MudBlazorLeptonTheme), Services.GetRequiredService<IOptions<AbpThemingOptions>>().Value.Themes);
        // Single means the contributor is registered once, not again by each module.
        Assert.Single(Services.GetRequiredService<IOptions<AbpToolbarOptions>>().Value.Contributors.OfType<LeptonThemeToolbarContributor>());
        Assert.Contains(typeof(LeptonThemeToolbarContributor).Assembly, Services.GetRequiredService<IOptions<AbpRouterOptions>>().Value.AdditionalAssemblies);
        Assert.IsType<LanguageMauiBlazorManager>(Services.GetRequiredService<ILanguagePlatformManager>());
        Assert.IsType<LeptonThemeInitializer>(Services.GetRequiredService<ILeptonThemeInitializer>());
    }

    [Fact]
    public void Module_keeps_a_default_theme_the_app_chose()
    {
        // Configured before Start. The web module's ??= leaves a name already set, and this test
        // checks that the MAUI module keeps it too.
        Services.Configure<AbpThemingOptions>(options => options.DefaultThemeName = "Other");
        Start();

        Assert.Equal("Other", Services.GetRequiredService<IOptions<AbpThemingOptions>>().Value.DefaultThemeName);
    }

    [Fact]
    public void Module_applies_the_stored_language_at_start()
    {
        // Stored before Start, so the module finds it while initializing and sets both default
        // cultures from it.
        Preferences.Set("Abp.SelectedLanguage", "tr");
        Start();

        Assert.Equal("tr", CultureInfo.DefaultThreadCurrentCulture?.Name);
        Assert.Equal("tr", CultureInfo.DefaultThreadCurrentUICulture?.Name);
    }

    [Fact]
    public async Task Selected_language_is_the_stored_one_or_empty()
    {
        Start();
        var provider = Services.GetRequiredService<IMauiBlazorSelectedLanguageProvider>();

        // With nothing stored, the provider gives an empty string rather than null.
        Assert.Equal("", await provider.GetSelectedLanguageAsync());
        Preferences.Set("Abp.SelectedLanguage", "tr");
        Assert.Equal("tr", await provider.GetSelectedLanguageAsync());
    }

    [Fact]
    public void Current_theme_gives_the_default_layout_or_the_null_layout()
    {
        Start();
        var theme = Services.GetRequiredService<IThemeManager>().CurrentTheme;

        // With fallback, every name, known or not, gives the default layout.
        Assert.All(new[] { "Application", "Account", "Public", "Empty", "Unknown" },
            name => Assert.Equal(typeof(MudBlazorDefaultLayout), theme.GetLayout(name)));
        Assert.Equal(typeof(MudBlazorDefaultLayout), theme.GetLayout("Application", fallbackToDefault: false));
        // Without fallback, an unknown name gives NullLayout, while a known name still gives the
        // default layout.
        Assert.Equal(typeof(NullLayout), theme.GetLayout("Unknown", fallbackToDefault: false));
    }
}
