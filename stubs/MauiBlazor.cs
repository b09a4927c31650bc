// Stand-in for the MAUI Blazor selected-language contract.
namespace Volo.Abp.AspNetCore.Components.MauiBlazor;

public interface IMauiBlazorSelectedLanguageProvider
{
    Task<string?> GetSelectedLanguageAsync();
}
