/*
 * Renders the account layout with the example's settings and drives its tenant switch dialog
 * through four names. After each save it checks the alert text, whether the dialog stays open, the
 * current tenant and the tenant name shown. SaveTenant opens the dialog only when none is open,
 * because a refused name leaves it open, and then types the name and presses Save.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.AccountLayout;
using Volo.Abp.MultiTenancy;

namespace Tests;

public class AccountLayoutTests : AppTest
{
    [Fact]
    public void Switch_tenant_refuses_unknown_and_inactive_names_and_switches_to_an_active_one_or_the_host()
    {
        Start();
        var layout = Render<AccountLayout>(p => p.Add(l => l.Body, "<p>page</p>"));
        var currentTenant = Services.GetRequiredService<ICurrentTenant>();
        Assert.Contains("Lepton Example", layout.Markup);
        // No tenant is set at start, so the layout shows the placeholder for the host.
        Assert.Contains("Not selected", layout.Markup);

        SaveTenant(layout, "nobody");
        Assert.Equal("There is no tenant named nobody.", layout.Find(".mud-alert").TextContent.Trim());
        Assert.NotEmpty(layout.FindAll(".mud-dialog"));

        // A refused switch keeps the host, and the tenant id stays null.
        SaveTenant(layout, "oldco");
        Assert.Equal("The tenant oldco is not available.", layout.Find(".mud-alert").TextContent.Trim());
        Assert.Null(currentTenant.Id);

        SaveTenant(layout, "acme");
        Assert.Empty(layout.FindAll(".mud-dialog"));
        Assert.Equal("acme", currentTenant.Name);
        Assert.Contains("<strong>acme</strong>", layout.Markup);

        // An empty name switches back to the host and clears the tenant id.
        SaveTenant(layout, "");
        Assert.Null(currentTenant.Id);
        Assert.Contains("Not selected", layout.Markup);
    }

    private static void SaveTenant(IRenderedComponent<AccountLayout> layout, string name)
    {
        if (layout.FindAll(".mud-dialog").Count == 0)
        {
            layout.FindAll("button").Single(b => b.TextContent == "Switch").Click();
        }

        layout.Find(".mud-dialog input").Change(name);
        layout.FindAll("button").Single(b => b.TextContent == "Save").Click();
    }
}
