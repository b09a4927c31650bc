// Stand-in for the Mapperly object-mapper registration: nothing in this module maps objects, so it adds nothing.
namespace Microsoft.Extensions.DependencyInjection;

public static class MapperlyObjectMapperExtensions
{
    public static IServiceCollection AddMapperlyObjectMapper<TContext>(this IServiceCollection services)
    {
        return services;
    }
}
