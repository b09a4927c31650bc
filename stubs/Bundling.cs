// Stand-in for bundling: the context a bundle contributor adds its files to; the app writes its page from it.
namespace Volo.Abp.Bundling;

public interface IBundleContributor
{
    void AddScripts(BundleContext context);

    void AddStyles(BundleContext context);
}

public class BundleDefinition
{
    public string Source { get; set; } = default!;

    public bool ExcludeFromBundle { get; set; }

    public Dictionary<string, string> AdditionalProperties { get; set; } = new();
}

public class BundleContext
{
    public List<BundleDefinition> BundleDefinitions { get; } = new();

    public Dictionary<string, string> Parameters { get; set; } = new();

    public void Add(string source, bool excludeFromBundle = false, Dictionary<string, string>? additionalProperties = null)
    {
        BundleDefinitions.Add(new BundleDefinition
        {
            Source = source,
            ExcludeFromBundle = excludeFromBundle,
            AdditionalProperties = additionalProperties ?? new()
        });
    }
}
