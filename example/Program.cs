// The example host: does the MAUI host's part in a Blazor Server app, loading the theme module as an app does.
using Example;
using Microsoft.Maui.Storage;
using Volo.Abp.Modularity;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

var application = AbpApplication.Create<ExampleModule>(builder.Services);
DevicePreferences.Install(Path.Combine(AppContext.BaseDirectory, "preferences.json"));
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddCascadingAuthenticationState();

var app = builder.Build();
app.UseStaticFiles();
app.UseAntiforgery();
// No HTTP sign-in here: the router renders RedirectToLogin where a page needs a signed-in user.
app.MapRazorComponents<App>().AddInteractiveServerRenderMode().AllowAnonymous();
application.Initialize(app.Services);
app.Run();
