/*
 * Builds a header language switch: on first initialization it fetches all languages and the
 * current one, keeps every language other than the current as a choice, and passes a picked
 * language to the platform language manager.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using MudBlazor;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;
using Volo.Abp.Localization;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.ApplicationLayout.MainHeader;

public partial class MainHeaderToolbarLanguageSwitch : ComponentBase
{
    private IReadOnlyList<LanguageInfo>? Languages { get; set; }

    private LanguageInfo? CurrentLanguage { get; set; }

    [Inject]
    protected ILanguagePlatformManager LanguagePlatformManager { get; set; } = default!;

    [Inject] 
    private ILanguageProvider LanguageProvider { get; set; } = default!;
    
    protected override async Task OnInitializedAsync()
    {
        var languages = await LanguageProvider.GetLanguagesAsync();
        // Must be read before the filter below, which compares each language against it.
        CurrentLanguage = await LanguagePlatformManager.GetCurrentAsync();
        // Stored as an immutable snapshot; ChangeAsync does not rebuild it after a switch.
        Languages = languages.Where(e=>e != CurrentLanguage).ToImmutableList();
    }

    private async Task ChangeAsync(LanguageInfo language)
    {
        await LanguagePlatformManager.ChangeAsync(language);
    }
}
