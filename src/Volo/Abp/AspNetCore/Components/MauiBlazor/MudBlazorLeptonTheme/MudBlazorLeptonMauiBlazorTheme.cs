/*
 * Theme registered under the name MudBlazorLeptonMauiBlazor. It maps layout names to a layout
 * component type.
 */
using System;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Theming;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

[ThemeName(Name)]
public class MudBlazorLeptonMauiBlazorTheme : ITheme, ITransientDependency
{
    public const string Name = "MudBlazorLeptonMauiBlazor";

    /// <summary>
    /// The four known names all resolve to MudBlazorDefaultLayout. Unknown names get the same
    /// layout unless fallbackToDefault is false; then NullLayout is returned, so GetLayout("Other",
    /// false) gives NullLayout.
    /// </summary>
    public virtual Type GetLayout(string name, bool fallbackToDefault = true)
    {
        switch (name)
        {
            case "Application":
            case "Account":
            case "Public":
            case "Empty":
                return typeof(MudBlazorDefaultLayout);
            default:
                return fallbackToDefault ? typeof(MudBlazorDefaultLayout) : typeof(NullLayout);
        }
    }
}
