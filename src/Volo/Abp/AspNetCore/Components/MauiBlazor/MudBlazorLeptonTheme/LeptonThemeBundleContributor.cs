/*
 * Supplies bundle entries for the MAUI Blazor Lepton theme: a patch script placed first and one
 * Lepton stylesheet chosen from the bundle parameters.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Bundling;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;

public class LeptonThemeBundleContributor : IBundleContributor
{

    public void AddScripts(BundleContext context)
    {
        // Inserting at index 0 puts the patch script ahead of every definition already in the
        // list.
        context.BundleDefinitions.Insert(0, new BundleDefinition
        {
            Source = "scripts/maui-blazor-patch.js"
        });
    }

    public void AddStyles(BundleContext context)
    {
        // A non-empty StylePath parameter is used as is and skips the style lookup below.
        var styleFileName = context.Parameters.GetOrDefault("LeptonTheme.StylePath");
        if (!styleFileName.IsNullOrEmpty())
        {
            context.Add(styleFileName);   
            return;
        }

        var style = context.Parameters.GetOrDefault("LeptonTheme.Style") ?? "Style1";
        var changeStyle = context.Parameters.GetOrDefault("LeptonTheme.ChangeStyleDynamically") ?? "false";

        // For example "Style3" (any casing) becomes "3" and gives lepton3.css.
        var styleSheet = "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton" + style.Replace("Style", string.Empty, StringComparison.OrdinalIgnoreCase) + ".css";
        // bool.Parse throws unless the parameter reads true or false, ignoring case.
        context.Add(styleSheet, bool.Parse(changeStyle), new Dictionary<string, string>
        {
            { "id", "LeptonStyle" }
        });
    }
}
