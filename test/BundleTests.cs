/*
 * Runs the theme's bundle contributor on fresh bundle contexts. The scripts call must put the
 * patch script ahead of any script already added, and the styles call picks its single style sheet
 * from the context parameters.
 */
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;
using Volo.Abp.Bundling;

namespace Tests;

public class BundleTests
{
    [Fact]
    public void Bundle_puts_the_patch_script_first_and_adds_the_style_sheet()
    {
        var scripts = new BundleContext();
        scripts.Add("app.js");
        new LeptonThemeBundleContributor().AddScripts(scripts);

        Assert.Equal(["scripts/maui-blazor-patch.js", "app.js"], scripts.BundleDefinitions.Select(d => d.Source));
        // An explicit LeptonTheme.StylePath wins over LeptonTheme.Style.
        Assert.Equal("my.css", Assert.Single(Styles(new() { ["LeptonTheme.StylePath"] = "my.css", ["LeptonTheme.Style"] = "Style3" })).Source);
        // Style3 maps to lepton3.css under the web theme's content path, with the id LeptonStyle
        // that the layout later uses to swap the link's href.
        var style = Assert.Single(Styles(new() { ["LeptonTheme.Style"] = "Style3" }));
        Assert.Equal("_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton3.css", style.Source);
        Assert.Equal("LeptonStyle", style.AdditionalProperties["id"]);
        Assert.False(style.ExcludeFromBundle);
        // With ChangeStyleDynamically the sheet is kept out of the bundle.
        Assert.True(Assert.Single(Styles(new() { ["LeptonTheme.ChangeStyleDynamically"] = "true" })).ExcludeFromBundle);
    }

    private static List<BundleDefinition> Styles(Dictionary<string, string> parameters)
    {
        var context = new BundleContext { Parameters = parameters };
        new LeptonThemeBundleContributor().AddStyles(context);
        return context.BundleDefinitions;
    }
}
