// Stand-in for branding: the app name and logos from the configured "Branding" section.
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Ui.Branding;

public interface IBrandingProvider
{
    string AppName { get; }

    string? LogoUrl { get; }

    string? LogoReverseUrl { get; }
}

public class ConfigurationBrandingProvider(IConfiguration configuration) : IBrandingProvider, ITransientDependency
{
    public string AppName => configuration["Branding:AppName"] ?? "";

    public string? LogoUrl => configuration["Branding:LogoUrl"];

    public string? LogoReverseUrl => configuration["Branding:LogoReverseUrl"];
}
