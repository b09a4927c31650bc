// Stand-in for the remote-service configuration: "RemoteServices:{name}", else "RemoteServices:Default".
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Http.Client;

public class RemoteServiceConfiguration
{
    public string BaseUrl { get; set; } = default!;
}

public interface IRemoteServiceConfigurationProvider
{
    Task<RemoteServiceConfiguration?> GetConfigurationOrDefaultOrNullAsync(string name);
}

public class RemoteServiceConfigurationProvider(IConfiguration configuration) : IRemoteServiceConfigurationProvider, ITransientDependency
{
    public Task<RemoteServiceConfiguration?> GetConfigurationOrDefaultOrNullAsync(string name)
    {
        return Task.FromResult(
            configuration.GetSection($"RemoteServices:{name}").Get<RemoteServiceConfiguration>() ??
            configuration.GetSection("RemoteServices:Default").Get<RemoteServiceConfiguration>());
    }
}
