// Stand-in for Volo.Abp.Ddd.Application and Volo.Abp.AutoMapper, which no registry serves.
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Services;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Application
{
    public class AbpDddApplicationModule : AbpModule;
}

namespace Volo.Abp.Application.Services
{
    public abstract class ApplicationService : ITransientDependency
    {
        /// <summary>
        /// Static and shared by every service here, set by AddMaps; ABP's ApplicationService
        /// exposes an instance ObjectMapper of type IObjectMapper instead.
        /// </summary>
        public static IMapper ObjectMapper { get; set; }
    }
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperModule : AbpModule
    {
        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            // Reading Value runs the Configure delegates, which is what builds the mapper in this
            // stub.
            _ = context.ServiceProvider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
        }
    }

    public class AbpAutoMapperOptions
    {
        public void AddMaps<TModule>(bool validate = false)
        {
            var configuration = new MapperConfiguration(c => c.AddMaps(typeof(TModule)));
            if (validate)
            {
                configuration.AssertConfigurationIsValid();
            }
            // Builds and publishes a mapper immediately, so the last call wins; ABP's AddMaps only
            // records the module's profiles for a mapper built later.
            ApplicationService.ObjectMapper = configuration.CreateMapper();
        }
    }

    public static class ObjectMapperExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.Configure<AbpAutoMapperOptions>(options => options.AddMaps<TContext>());
        }
    }
}
