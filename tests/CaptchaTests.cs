/*
 * Runs the captcha module end to end: an app-service captcha must draw its first word into the
 * image, and a captcha made through ICaptchaManage is checked with swapped, correct and too few
 * points, then after removal.
 */
#:package xunit.v3@3.2.2
#:project ../src/IxvoLio.Abp.Captcha.csproj
using System.Drawing;
using IxvoLio.Abp.Captcha;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Xunit;

public class CaptchaAppServiceTests
{
    [Fact]
    public async Task GeneratesVerifiesAndRemoves()
    {
        using var application = AbpApplicationFactory.Create<AbpCaptchaApplicationModule>();
        application.Initialize();
        var service = application.ServiceProvider.GetRequiredService<ICaptchaAppService>();
        var dto = await service.GenerateCaptcha();
        Assert.Contains($">{dto.WordList[0]}<", dto.Image);
        var captcha = await application.ServiceProvider.GetRequiredService<ICaptchaManage>().GenerateCaptcha();
        // Each box's top-left corner counts as inside it.
        var points = captcha.WordList.Values.Select(area => area.Location).ToList();
        // Each box lies in a different column, so moving the second point to the end misplaces
        // three points.
        Assert.False(await service.VerifyCaptcha(new CheckCaptchaDto(captcha.Token, [points[0], .. points[2..], points[1]])));
        Assert.True(await service.VerifyCaptcha(new CheckCaptchaDto(captcha.Token, points)));
        Assert.False(await service.VerifyCaptcha(new CheckCaptchaDto(captcha.Token, [points[0]])));
        await service.RemoveCaptcha(captcha.Token);
        // The earlier success shows verifying leaves the token stored; only removal makes it fail.
        Assert.False(await service.VerifyCaptcha(new CheckCaptchaDto(captcha.Token, points)));
    }
}
