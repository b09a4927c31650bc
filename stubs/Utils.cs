// Stand-in for the page utilities: calls the two functions of wwwroot/abp-utils.js, which the app's page loads.
using Microsoft.JSInterop;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.AspNetCore.Components.Web;

public interface IAbpUtilsService
{
    Task AddClassToTagAsync(string tagName, string className);

    Task ReplaceLinkHrefByIdAsync(string linkId, string hrefValue);
}

public class AbpUtilsService(IJSRuntime jsRuntime) : IAbpUtilsService, ITransientDependency
{
    public Task AddClassToTagAsync(string tagName, string className)
    {
        return jsRuntime.InvokeVoidAsync("abpUtils.addClassToTag", tagName, className).AsTask();
    }

    public Task ReplaceLinkHrefByIdAsync(string linkId, string hrefValue)
    {
        return jsRuntime.InvokeVoidAsync("abpUtils.replaceLinkHrefById", linkId, hrefValue).AsTask();
    }
}
