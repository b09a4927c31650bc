// Stand-in for multi-tenancy: the current tenant kept for the app, and a tenant store over the configured
// "Tenants" (Id, Name, IsActive).
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public class AbpMultiTenancyOptions
{
    public bool IsEnabled { get; set; }
}

public record BasicTenantInfo(Guid? TenantId, string? Name);

public interface ICurrentTenantAccessor
{
    BasicTenantInfo? Current { get; set; }
}

/// <summary>One per app, so that a switch lasts.</summary>
public class CurrentTenantAccessor : ICurrentTenantAccessor
{
    /// <summary>
    /// This is a plain property, shared by every caller of the one registered instance. ABP's
    /// accessor keeps the tenant in an AsyncLocal, one per async flow.
    /// </summary>
    public BasicTenantInfo? Current { get; set; }
}

public interface ICurrentTenant
{
    Guid? Id { get; }

    string? Name { get; }
}

public class CurrentTenant(ICurrentTenantAccessor accessor) : ICurrentTenant, ITransientDependency
{
    public Guid? Id => accessor.Current?.TenantId;

    public string? Name => accessor.Current?.Name;
}

public class TenantConfiguration
{
    public Guid Id { get; set; }

    public string Name { get; set; } = default!;

    public bool IsActive { get; set; }
}

public interface ITenantStore
{
    Task<TenantConfiguration?> FindAsync(string name);
}

public class ConfigurationTenantStore(IConfiguration configuration) : ITenantStore, ITransientDependency
{
    public Task<TenantConfiguration?> FindAsync(string name)
    {
        var tenants = configuration.GetSection("Tenants").Get<List<TenantConfiguration>>() ?? new();
        return Task.FromResult(tenants.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)));
    }
}
