/*
 * Registers the captcha application layer with ABP on top of the captcha domain and contracts
 * modules, and makes AutoMapper the object mapper using this assembly's profiles.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Captcha;

[DependsOn(
    typeof(AbpCaptchaDomainModule),
    typeof(AbpCaptchaApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
)]
public class AbpCaptchaApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<AbpCaptchaApplicationAutoMapperProfile>();

        Configure<AbpAutoMapperOptions>(options =>
        {
            // validate: true has the mapping configuration of each profile found here checked.
            options.AddMaps<AbpCaptchaApplicationModule>(validate: true);
        });
    }
}
