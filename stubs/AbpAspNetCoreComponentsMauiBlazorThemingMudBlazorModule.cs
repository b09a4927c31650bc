// Stand-in for the MAUI Blazor theming module: registers the stand-ins that are not registered by convention,
// and creates components through the container so that an exposed replacement is what renders.
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Components.Messages;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.AspNetCore.Components.MauiBlazor.Theming.MudBlazor;

public class AbpAspNetCoreComponentsMauiBlazorThemingMudBlazorModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddLocalization();
        context.Services.AddOptions<AbpMultiTenancyOptions>().BindConfiguration("MultiTenancy");
        context.Services.AddSingleton<ICurrentTenantAccessor, CurrentTenantAccessor>();
        context.Services.AddSingleton<ILanguageProvider, ConfigurationLanguageProvider>();
        context.Services.AddScoped<UiMessageService>();
        context.Services.AddScoped<IUiMessageService>(sp => sp.GetRequiredService<UiMessageService>());
        context.Services.AddScoped<IComponentActivator, ServiceProviderComponentActivator>();
    }
}

public class ServiceProviderComponentActivator(IServiceProvider serviceProvider) : IComponentActivator
{
    public IComponent CreateInstance(Type componentType)
    {
        return (IComponent)ActivatorUtilities.GetServiceOrCreateInstance(serviceProvider, componentType);
    }
}
