// Stand-in for the MAUI Blazor sign-in module: no identity server here; it holds the signed-in user (a guest at
// start), signs in by user name and signs out, and tells the app of each change.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Http.Client.IdentityModel.MauiBlazor;

public class AbpHttpClientIdentityModelMauiBlazorModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAuthorizationCore();
        context.Services.AddSingleton<SignInAuthenticationStateProvider>();
        context.Services.AddSingleton<AuthenticationStateProvider>(sp => sp.GetRequiredService<SignInAuthenticationStateProvider>());
    }
}

public class SignInAuthenticationStateProvider : AuthenticationStateProvider
{
    public ClaimsPrincipal User { get; private set; } = new(new ClaimsIdentity());

    public override Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        return Task.FromResult(new AuthenticationState(User));
    }

    public void SignIn(string userName)
    {
        SetUser(new ClaimsPrincipal(new ClaimsIdentity(
            [new Claim(ClaimTypes.NameIdentifier, Guid.NewGuid().ToString()), new Claim(ClaimTypes.Name, userName)],
            "SignIn")));
    }

    public void SignOut()
    {
        SetUser(new ClaimsPrincipal(new ClaimsIdentity()));
    }

    protected virtual void SetUser(ClaimsPrincipal user)
    {
        User = user;
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }
}
