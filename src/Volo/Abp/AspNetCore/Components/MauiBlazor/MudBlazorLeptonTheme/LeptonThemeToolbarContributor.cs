/*
 * Adds Lepton header items to the main toolbar only. It adds a language switch when more than one
 * language is available, then the user menu.
 */
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.ApplicationLayout.MainHeader;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Toolbars;
using Volo.Abp.LeptonTheme.Management;
using Volo.Abp.Localization;
using Microsoft.Extensions.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

public class LeptonThemeToolbarContributor : IToolbarContributor
{
    public async Task ConfigureToolbarAsync(IToolbarConfigurationContext context)
    {
        if (context.Toolbar.Name == StandardToolbars.Main)
        {
            // With zero languages or just one, for example only "en" giving Count 1, no switch is
            // added.
            if ((await context.ServiceProvider.GetRequiredService<ILanguageProvider>().GetLanguagesAsync()).Count > 1)
            {
                context.Toolbar.Items.Add(new ToolbarItem(typeof(MainHeaderToolbarLanguageSwitch)));
            }

            // Added after the switch, so it follows it in item order.
            context.Toolbar.Items.Add(new ToolbarItem(typeof(MainHeaderToolbarUserMenu)));
        }
    }
}
