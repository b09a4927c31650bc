// Stand-in for the language list: the configured "Languages", read once so each caller gets the same instances.
using Microsoft.Extensions.Configuration;

namespace Volo.Abp.Localization;

public class LanguageInfo
{
    public string CultureName { get; set; } = default!;

    public string UiCultureName { get; set; } = default!;

    public string DisplayName { get; set; } = default!;
}

public interface ILanguageProvider
{
    Task<IReadOnlyList<LanguageInfo>> GetLanguagesAsync();
}

public class ConfigurationLanguageProvider(IConfiguration configuration) : ILanguageProvider
{
    private readonly Lazy<IReadOnlyList<LanguageInfo>> _languages =
        new(() => configuration.GetSection("Languages").Get<List<LanguageInfo>>() ?? new());

    public Task<IReadOnlyList<LanguageInfo>> GetLanguagesAsync()
    {
        return Task.FromResult(_languages.Value);
    }
}
