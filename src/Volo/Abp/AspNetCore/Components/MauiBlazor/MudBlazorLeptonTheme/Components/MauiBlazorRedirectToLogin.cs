/*
 * Replaces the theme's RedirectToLogin component with one that renders no markup and only
 * navigates.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components;

[Dependency(ReplaceServices = true)]
[ExposeServices(typeof(RedirectToLogin))]
public class MauiBlazorRedirectToLogin : RedirectToLogin
{
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }

    protected override void OnInitialized()
    {
        // Runs once when the component initializes; the relative route "account/login" resolves
        // against the NavigationManager base URI.
        NavigationManager.NavigateTo("account/login");
    }
}
