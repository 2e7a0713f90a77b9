/*
 * Maps VerifyCodeCaptcha to VerifyCodeCaptchaDto for AutoMapper.
 */
using AutoMapper;

namespace IxvoLio.Abp.Captcha;

public class AbpCaptchaApplicationAutoMapperProfile : Profile
{
    public AbpCaptchaApplicationAutoMapperProfile()
    {
        CreateMap<VerifyCodeCaptcha, VerifyCodeCaptchaDto>()
            .ForMember(p => p.WordList, opt =>
            {
                // Only the keys of WordList are copied, so its values never reach the DTO.
                opt.MapFrom(src => src.WordList.Keys);
            });
    }
}
