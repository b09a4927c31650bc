/*
 * Reads the selected language from MAUI Preferences under the key Abp.SelectedLanguage and
 * replaces any other registered provider. An unset key gives String.Empty, not null.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

[Dependency(ReplaceServices = true)]
public class MauiBlazorSelectedLanguageProvider : IMauiBlazorSelectedLanguageProvider, ITransientDependency
{
    public Task<string?> GetSelectedLanguageAsync()
    {
        return Task.FromResult<string?>(Microsoft.Maui.Storage.Preferences.Get("Abp.SelectedLanguage", String.Empty));
    }
}
