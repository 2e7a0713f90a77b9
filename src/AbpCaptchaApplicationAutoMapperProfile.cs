using AutoMapper;

namespace IxvoLio.Abp.Captcha;

public class AbpCaptchaApplicationAutoMapperProfile : Profile
{
    public AbpCaptchaApplicationAutoMapperProfile()
    {
        // Only the keys of WordList reach the client, so the values held in the dictionary are not
        // part of the returned challenge.
        CreateMap<IxvoLio.Abp.Captcha.VerifyCodeCaptcha, IxvoLio.Abp.Captcha.VerifyCodeCaptchaDto>()
            .ForMember(p => p.WordList, opt =>
            {
                opt.MapFrom(src => src.WordList.Keys);
            });
    }
}
