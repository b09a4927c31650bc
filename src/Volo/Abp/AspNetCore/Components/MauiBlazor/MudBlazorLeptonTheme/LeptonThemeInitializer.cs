/*
 * Applies the stored Lepton settings to the running page through the utils service. When the boxed
 * setting is on, it adds a class to the body. It then points the link with id LeptonStyle at the
 * stylesheet for the selected style. LeptonThemeBundleContributor gives the Lepton stylesheet link
 * that id when it adds the stylesheet without a StylePath parameter.
 */
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme;
using Volo.Abp.DependencyInjection;
using Volo.Abp.LeptonTheme.Management;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

public class LeptonThemeInitializer : ITransientDependency, ILeptonThemeInitializer
{
    protected IAbpUtilsService UtilsService { get; }
    protected ILeptonSettingsProvider LeptonSettings { get; }

    public LeptonThemeInitializer(IAbpUtilsService utilsService, ILeptonSettingsProvider leptonSettings)
    {
        this.UtilsService = utilsService;
        this.LeptonSettings = leptonSettings;
    }
    
    /// <summary>
    /// The boxed class is only ever added and never removed here. Setting it to false leaves a
    /// class added by an earlier call in place.
    /// </summary>
    public virtual async Task InitializeAsync()
    {
        if (await LeptonSettings.IsBoxedAsync())
        {
            await UtilsService.AddClassToTagAsync("body", "lp-boxed");
        }

        var stylePath = await GetStylePathAsync();
        await UtilsService.ReplaceLinkHrefByIdAsync("LeptonStyle", stylePath);
    }

    /// <summary>
    /// Maps each of the six LeptonStyle values to the stylesheet with the matching number, for
    /// example Style4 to lepton4.css.
    /// </summary>
    protected virtual async Task<string> GetStylePathAsync()
    {
        var selected = await LeptonSettings.GetStyleAsync();
        switch (selected)
        {
            case LeptonStyle.Style1:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton1.css";
            case LeptonStyle.Style2:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton2.css";
            case LeptonStyle.Style3:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton3.css";
            case LeptonStyle.Style4:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton4.css";
            case LeptonStyle.Style5:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton5.css";
            case LeptonStyle.Style6:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton6.css";
            // Any other value falls back to lepton1.css, which is also the stylesheet the bundle
            // contributor picks when no style parameter is given.
            default:
                return "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton1.css";
        }
    }
}
