using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

/// <summary>
/// Keeps the language the user picks on the device, under the key that
/// <see cref="MauiBlazorSelectedLanguageProvider"/> reads, and applies it to the app's culture.
/// </summary>
[ExposeServices(typeof(LanguageMauiBlazorManager), typeof(ILanguagePlatformManager))]
public class LanguageMauiBlazorManager : ILanguagePlatformManager, ITransientDependency
{
    protected ILanguageProvider LanguageProvider { get; }
    protected IMauiBlazorSelectedLanguageProvider SelectedLanguageProvider { get; }
    // NavigationManager is looked up when a page is reloaded: at start the app's root services have none.
    protected IServiceProvider ServiceProvider { get; }

    public LanguageMauiBlazorManager(
        ILanguageProvider languageProvider,
        IMauiBlazorSelectedLanguageProvider selectedLanguageProvider,
        IServiceProvider serviceProvider)
    {
        LanguageProvider = languageProvider;
        SelectedLanguageProvider = selectedLanguageProvider;
        ServiceProvider = serviceProvider;
    }

    /// <summary>
    /// Applies the stored language, if any, at start.
    /// </summary>
    public virtual async Task InitializeAsync()
    {
        var language = await FindSelectedLanguageAsync();
        if (language != null)
        {
            ApplyCulture(language);
        }
    }

    /// <summary>
    /// The stored language, else the one of the current UI culture, else the first; always one of
    /// the language provider's instances.
    /// </summary>
    public virtual async Task<LanguageInfo?> GetCurrentAsync()
    {
        var languages = await LanguageProvider.GetLanguagesAsync();
        return await FindSelectedLanguageAsync() ??
               languages.FirstOrDefault(l => l.UiCultureName == CultureInfo.CurrentUICulture.Name) ??
               languages.FirstOrDefault();
    }

    /// <summary>
    /// Stores the choice, applies it and reloads the page so that every component shows it.
    /// </summary>
    public virtual Task ChangeAsync(LanguageInfo language)
    {
        Preferences.Set("Abp.SelectedLanguage", language.CultureName);
        ApplyCulture(language);

        var navigationManager = ServiceProvider.GetRequiredService<NavigationManager>();
        navigationManager.NavigateTo(navigationManager.Uri, forceLoad: true);
        return Task.CompletedTask;
    }

    protected virtual async Task<LanguageInfo?> FindSelectedLanguageAsync()
    {
        var selected = await SelectedLanguageProvider.GetSelectedLanguageAsync();
        return (await LanguageProvider.GetLanguagesAsync()).FirstOrDefault(l => l.CultureName == selected);
    }

    /// <summary>
    /// Sets the app-wide default cultures, which every thread without its own culture uses.
    /// </summary>
    protected virtual void ApplyCulture(LanguageInfo language)
    {
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(language.CultureName);
        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language.UiCultureName);
    }
}
