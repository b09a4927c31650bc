using System.Globalization;
using Example;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Maui.Storage;
using Volo.Abp.AspNetCore.Components.Web.MudBlazorLeptonTheme.Themes.Lepton;
using Volo.Abp.Modularity;

// Preferences and the default cultures are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// Boots the example's modules with the example's settings, as the example does, in a bUnit context.
/// </summary>
public abstract class AppTest : BunitContext, IAsyncLifetime
{
    protected AppTest()
    {
        DevicePreferences.Install(Path.Combine(Path.GetTempPath(), "theme-test-preferences.json"));
        Preferences.Clear();
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    protected void Start(Dictionary<string, string?>? settings = null)
    {
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddJsonFile("appsettings.json")
            .AddInMemoryCollection(settings ?? new())
            .Build());
        Services.AddCascadingAuthenticationState();
        // bUnit's placeholder would keep the module's authorization service out.
        Services.RemoveAll<IAuthorizationService>();
        AbpApplication.Create<ExampleModule>(Services).Initialize(Services);
    }

    protected IRenderedComponent<MudBlazorDefaultLayout> RenderLayout()
    {
        return Render<MudBlazorDefaultLayout>(p => p.Add(l => l.Body, "<p>page</p>"));
    }

    public Task InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();
}
