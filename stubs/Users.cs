// Stand-in for the current user: reads the user that the sign-in stand-in holds.
using System.Security.Claims;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Http.Client.IdentityModel.MauiBlazor;

namespace Volo.Abp.Users;

public interface ICurrentUser
{
    Guid? Id { get; }

    string? UserName { get; }

    string? Name { get; }

    string? SurName { get; }
}

public class CurrentUser(SignInAuthenticationStateProvider signIn) : ICurrentUser, ITransientDependency
{
    public Guid? Id => Guid.TryParse(signIn.User.FindFirst(ClaimTypes.NameIdentifier)?.Value, out var id) ? id : null;

    public string? UserName => signIn.User.FindFirst(ClaimTypes.Name)?.Value;

    public string? Name => signIn.User.FindFirst(ClaimTypes.GivenName)?.Value;

    public string? SurName => signIn.User.FindFirst(ClaimTypes.Surname)?.Value;
}
