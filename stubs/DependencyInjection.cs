// Stand-in for the dependency-injection markers that AbpApplication's convention registration reads.
namespace Volo.Abp.DependencyInjection;

public interface ITransientDependency
{
}

[AttributeUsage(AttributeTargets.Class)]
public class DependencyAttribute : Attribute
{
    public bool ReplaceServices { get; set; }
}

[AttributeUsage(AttributeTargets.Class)]
public class ExposeServicesAttribute(params Type[] serviceTypes) : Attribute
{
    public Type[] ServiceTypes { get; } = serviceTypes;
}
