// Stand-in for the module system and its host: loads a startup module and its [DependsOn] tree, registers
// each module assembly's services by convention, then configures and initializes the modules in order.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Modularity;

public abstract class AbpModule
{
    internal ServiceConfigurationContext ServiceConfigurationContext { get; set; } = default!;

    /// <summary>
    /// Modules get only this one configuration step here, while ABP also calls PreConfigureServices
    /// and PostConfigureServices.
    /// </summary>
    public virtual void ConfigureServices(ServiceConfigurationContext context)
    {
    }

    public virtual void OnApplicationInitialization(ApplicationInitializationContext context)
    {
    }

    public virtual Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
    {
        return Task.CompletedTask;
    }

    protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class
    {
        ServiceConfigurationContext.Services.Configure(configureOptions);
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class DependsOnAttribute(params Type[] dependedTypes) : Attribute
{
    public Type[] DependedTypes { get; } = dependedTypes;
}

public class ServiceConfigurationContext(IServiceCollection services)
{
    public IServiceCollection Services { get; } = services;
}

public class ApplicationInitializationContext(IServiceProvider serviceProvider)
{
    public IServiceProvider ServiceProvider { get; } = serviceProvider;
}

public class AbpApplication
{
    protected List<AbpModule> Modules { get; } = new();

    /// <summary>
    /// Loads the startup module's tree (each module once, dependencies first) and configures its services.
    /// </summary>
    public static AbpApplication Create<TStartupModule>(IServiceCollection services) where TStartupModule : AbpModule
    {
        var application = new AbpApplication();
        application.Load(typeof(TStartupModule));
        var context = new ServiceConfigurationContext(services);
        var assemblies = new HashSet<Assembly>();
        foreach (var module in application.Modules)
        {
            if (assemblies.Add(module.GetType().Assembly))
            {
                AddConventionalServices(services, module.GetType().Assembly);
            }

            module.ServiceConfigurationContext = context;
            module.ConfigureServices(context);
        }

        return application;
    }

    public void Initialize(IServiceProvider serviceProvider)
    {
        var context = new ApplicationInitializationContext(serviceProvider);
        foreach (var module in Modules)
        {
            // Only the synchronous OnApplicationInitialization runs here, so an override of
            // OnApplicationInitializationAsync is never called. There is also no pre- or
            // post-initialization step, which ABP has.
            module.OnApplicationInitialization(context);
        }
    }

    protected virtual void Load(Type moduleType)
    {
        if (Modules.Any(m => m.GetType() == moduleType))
        {
            return;
        }

        foreach (var dependency in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes))
        {
            Load(dependency);
        }

        Modules.Add((AbpModule)Activator.CreateInstance(moduleType)!);
    }

    /// <summary>
    /// Registers, as transient, each class that is <see cref="ITransientDependency"/> or carries a dependency
    /// attribute: as the types [ExposeServices] names, else as itself and each interface whose name less its
    /// "I" ends the class name.
    /// </summary>
    protected static void AddConventionalServices(IServiceCollection services, Assembly assembly)
    {
        foreach (var type in assembly.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false, IsGenericTypeDefinition: false }))
        {
            var dependency = type.GetCustomAttribute<DependencyAttribute>();
            var exposed = type.GetCustomAttribute<ExposeServicesAttribute>();
            if (!typeof(ITransientDependency).IsAssignableFrom(type) && dependency == null && exposed == null)
            {
                continue;
            }

            var serviceTypes = exposed?.ServiceTypes ??
                type.GetInterfaces().Where(i => type.Name.EndsWith(i.Name.Substring(1))).Prepend(type);
            foreach (var serviceType in serviceTypes)
            {
                // Every matched class is registered as transient here, whatever its marker or
                // attribute. ABP takes the lifetime from ISingletonDependency, IScopedDependency
                // or the attribute's Lifetime.
                var descriptor = ServiceDescriptor.Transient(serviceType, type);
                if (dependency?.ReplaceServices == true)
                {
                    services.Replace(descriptor);
                }
                else
                {
                    services.Add(descriptor);
                }
            }
        }
    }
}
