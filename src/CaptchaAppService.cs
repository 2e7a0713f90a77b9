/*
 * Exposes captcha generation, checking and removal without authorization, forwarding each call to
 * ICaptchaManage; only GenerateCaptcha reshapes its result, mapping it to a DTO.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Microsoft.AspNetCore.Authorization;

namespace IxvoLio.Abp.Captcha;

[AllowAnonymous]
public class CaptchaAppService : ApplicationService, ICaptchaAppService
{
    private readonly ICaptchaManage _captchaManage;
    public CaptchaAppService(
        ICaptchaManage captchaManage
        )
    {
        _captchaManage = captchaManage;
    }

    public async Task<VerifyCodeCaptchaDto> GenerateCaptcha()
    {
        VerifyCodeCaptcha result = await _captchaManage.GenerateCaptcha();
        // The profile sends only the WordList keys to the caller.
        return ObjectMapper.Map<VerifyCodeCaptcha, VerifyCodeCaptchaDto>(result);
    }

    public async Task<bool> VerifyCaptcha(CheckCaptchaDto dto)
    {
        // Token and Points pass through as received, and the manager's answer is returned
        // unchanged.
        return await _captchaManage.VerifyCaptcha(dto.Token, dto.Points);
    }

    public async Task RemoveCaptcha(Guid token)
    {
        await _captchaManage.RemoveCaptcha(token);
    }
}
