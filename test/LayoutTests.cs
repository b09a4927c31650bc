/*
 * Boots the example app and checks what the MAUI theme adds to the default layout: the main
 * toolbar's items, the language switch, the user menu, the redirect-to-login component, and the
 * theme settings applied through the page utilities. The class is also a menu contributor, and one
 * test registers it so that the user menu gains an entry rendered by MenuEntry, which shows the
 * parameter the menu passes it. A menu is opened by clicking its app-bar button. Clicks start
 * async work, so results are awaited with WaitForAssertion.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Storage;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme;
using Volo.Abp.AspNetCore.Components.MauiBlazor.MudBlazorLeptonTheme.Components.ApplicationLayout.MainHeader;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.AspNetCore.Components.Web.Theming.MudBlazor.Toolbars;
using Volo.Abp.Http.Client.IdentityModel.MauiBlazor;
using Volo.Abp.Localization;
using Volo.Abp.MultiTenancy;
using Volo.Abp.UI.Navigation;

namespace Tests;

public class LayoutTests : AppTest, IMenuContributor
{
    [Fact]
    public async Task Main_toolbar_gets_the_language_switch_with_two_languages_then_the_user_menu()
    {
        Start();
        var toolbars = Services.GetRequiredService<IToolbarManager>();
        // A separate provider with one configured language, for which the contributor should leave
        // out the language switch.
        var oneLanguage = new ServiceCollection().AddSingleton<ILanguageProvider>(new ConfigurationLanguageProvider(
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["Languages:0:CultureName"] = "en" }).Build()));
        var context = new ToolbarConfigurationContext(new Toolbar(StandardToolbars.Main), oneLanguage.BuildServiceProvider());
        // Run directly on its own context rather than through the manager, so the one-language
        // case is checked apart from the app's two languages.
        await new LeptonThemeToolbarContributor().ConfigureToolbarAsync(context);

        // The app's settings have two languages, so the switch comes first, then the user menu.
        Assert.Equal([typeof(MainHeaderToolbarLanguageSwitch), typeof(MainHeaderToolbarUserMenu)],
            (await toolbars.GetAsync(StandardToolbars.Main)).Items.Select(i => i.ComponentType));
        // Contributors add items only to the main toolbar.
        Assert.Empty((await toolbars.GetAsync("Other")).Items);
        Assert.Equal([typeof(MainHeaderToolbarUserMenu)], context.Toolbar.Items.Select(i => i.ComponentType));
    }

    [Fact]
    public void Language_switch_lists_the_languages_and_picking_one_changes_it()
    {
        Start();
        var layout = RenderLayout();
        // For a guest the first, and only, app-bar menu is the language switch.
        layout.FindAll(".mud-appbar .mud-menu button")[0].Click();
        var items = layout.FindAll(".mud-menu-item");

        Assert.Equal(["English", "Türkçe"], items.Select(i => i.TextContent.Trim()));
        // The current language, English at start, is listed but disabled.
        Assert.Contains("disabled", items[0].ClassName);
        items[1].Click();
        // Picking Türkçe goes through LanguageMauiBlazorManager.ChangeAsync, which stores the
        // culture name, sets the default cultures and reloads the page once with forceLoad.
        layout.WaitForAssertion(() => Assert.Equal("tr", Preferences.Get("Abp.SelectedLanguage", "")));
        Assert.Equal("tr", CultureInfo.DefaultThreadCurrentUICulture?.Name);
        Assert.True(Services.GetRequiredService<BunitNavigationManager>().History.Single().Options.ForceLoad);
    }

    [Fact]
    public void User_menu_shows_login_to_a_guest_and_the_menu_to_a_signed_in_user()
    {
        // Registers this class as a menu contributor, so its MenuEntry component joins the user
        // menu.
        Services.Configure<AbpNavigationOptions>(options => options.MenuContributors.Add(this));
        Start();
        var layout = RenderLayout();
        Assert.Equal("account/login", layout.Find(".mud-appbar a").GetAttribute("href"));

        // Sets a tenant and signs a user in. The sign-in notifies the layout, which then replaces
        // the login link with the user menu as a second app-bar menu.
        Services.GetRequiredService<ICurrentTenantAccessor>().Current = new BasicTenantInfo(Guid.NewGuid(), "acme");
        Services.GetRequiredService<SignInAuthenticationStateProvider>().SignIn("bob");
        layout.WaitForAssertion(() => Assert.Equal(2, layout.FindAll(".mud-appbar .mud-menu").Count));
        var items = OpenUserMenu(layout);

        // The first item joins the tenant and user names with a backslash.
        Assert.Equal(["acme\\bob", "My profile", "Home in a new window", "Logout"], items.Select(i => i.TextContent.Trim()));
        // The custom entry renders through its own component, with UseNativeMudMenuItem set to
        // true.
        Assert.Contains("entry UseNativeMudMenuItem=True", layout.Markup);
        items[2].Click();
        // An item with Target _blank is opened through the JS function open with its URL and
        // target.
        layout.WaitForAssertion(() => Assert.Equal(["/", "_blank"], JSInterop.VerifyInvoke("open").Arguments));
        // The menu closes after each pick, so it is reopened every time; items 1 and 3 navigate to
        // the profile and logout pages.
        OpenUserMenu(layout)[1].Click();
        layout.WaitForAssertion(() => Assert.EndsWith("/profile", Services.GetRequiredService<NavigationManager>().Uri));
        OpenUserMenu(layout)[3].Click();
        layout.WaitForAssertion(() => Assert.EndsWith("/account/logout", Services.GetRequiredService<NavigationManager>().Uri));
    }

    /// <summary>
    /// Once a user is signed in, the user menu is the second app-bar menu.
    /// </summary>
    private static IReadOnlyList<AngleSharp.Dom.IElement> OpenUserMenu(IRenderedComponent<MudBlazorDefaultLayout> layout)
    {
        layout.FindAll(".mud-appbar .mud-menu button")[1].Click();
        return layout.FindAll(".mud-menu-item");
    }

    [Fact]
    public void Redirect_to_login_is_the_maui_one_and_goes_to_the_login_page()
    {
        Start();
        // The container resolves RedirectToLogin to the MAUI theme's replacement, because
        // ServiceProviderComponentActivator creates components through it.
        Render<RedirectToLogin>();

        Assert.Equal("http://localhost/account/login", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void Layout_applies_the_stored_theme_settings_after_its_first_render()
    {
        Start();
        RenderLayout();

        // The example's settings ask for a boxed layout and Style3, so after the first render
        // lp-boxed is added to body and the LeptonStyle link points to lepton3.css.
        Assert.Equal(["body", "lp-boxed"], JSInterop.VerifyInvoke("abpUtils.addClassToTag").Arguments);
        Assert.Equal(["LeptonStyle", "_content/Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme/styles/lepton3.css"],
            JSInterop.VerifyInvoke("abpUtils.replaceLinkHrefById").Arguments);
    }

    [Fact]
    public void Layout_adds_no_boxed_class_when_not_boxed()
    {
        // With Boxed off no class is added, but the style link is still replaced.
        Start(new() { ["LeptonTheme:Boxed"] = "false" });
        RenderLayout();

        JSInterop.VerifyNotInvoke("abpUtils.addClassToTag");
        JSInterop.VerifyInvoke("abpUtils.replaceLinkHrefById");
    }

    /// <summary>
    /// Adds the entry to every menu that is built, not only the user menu.
    /// </summary>
    Task IMenuContributor.ConfigureMenuAsync(ApplicationMenu menu)
    {
        menu.Items.Add(new ApplicationMenuItem { DisplayName = "entry", ComponentType = typeof(MenuEntry) });
        return Task.CompletedTask;
    }

    /// <summary>
    /// Prints UseNativeMudMenuItem so that the test can read the value the user menu passed.
    /// </summary>
    public class MenuEntry : ComponentBase
    {
        [Parameter] public bool UseNativeMudMenuItem { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, $"entry UseNativeMudMenuItem={UseNativeMudMenuItem}");
        }
    }
}
