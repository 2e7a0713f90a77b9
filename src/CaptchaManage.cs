/*
 * Builds click captchas by picking four distinct letters and drawing each in its own 80-pixel
 * column of a 320x160 SVG. It keeps the letter-to-box map in a singleton concurrent dictionary
 * under a new token. Verification looks up the token and needs exactly one point per letter, each
 * inside its box, taken in the order the boxes are stored. Captchas stay stored until
 * RemoveCaptcha drops them, even after they are verified.
 */
using System.Collections.Concurrent;
using System.Drawing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Captcha;

public class AbpCaptchaDomainModule : AbpModule;

public class AbpCaptchaApplicationContractsModule : AbpModule;

public interface ICaptchaAppService
{
    Task<VerifyCodeCaptchaDto> GenerateCaptcha();

    Task<bool> VerifyCaptcha(CheckCaptchaDto dto);

    Task RemoveCaptcha(Guid token);
}

public class VerifyCodeCaptchaDto
{
    public Guid Token { get; set; }

    public string Image { get; set; }

    public List<string> WordList { get; set; }
}

public record CheckCaptchaDto(Guid Token, List<Point> Points);

public record VerifyCodeCaptcha(Guid Token, string Image, Dictionary<string, Rectangle> WordList);

public interface ICaptchaManage
{
    Task<VerifyCodeCaptcha> GenerateCaptcha();

    Task<bool> VerifyCaptcha(Guid token, List<Point> points);

    Task RemoveCaptcha(Guid token);
}

public class CaptchaManage : ICaptchaManage, ISingletonDependency
{
    private readonly ConcurrentDictionary<Guid, VerifyCodeCaptcha> _captchas = new();

    public Task<VerifyCodeCaptcha> GenerateCaptcha()
    {
        // Shuffling by random keys and taking four gives distinct letters, since the source has
        // none repeated. Index 2 with Next(40)=15 gives X=175, a box from 175 to 214 that stays in
        // column 160–239; Y below 120 keeps the 40-high box inside 160.
        var wordList = "ABCDEFGHJKLMNPQRSTUVWXYZ".OrderBy(_ => Random.Shared.Next()).Take(4).Index()
            .ToDictionary(p => p.Item.ToString(), p => new Rectangle(p.Index * 80 + Random.Shared.Next(40), Random.Shared.Next(120), 40, 40));
        var image = "<svg xmlns='http://www.w3.org/2000/svg' width='320' height='160'>"
            + string.Concat(wordList.Select(p => $"<text x='{p.Value.X}' y='{p.Value.Bottom}' font-size='40'>{p.Key}</text>")) + "</svg>";
        var captcha = new VerifyCodeCaptcha(Guid.NewGuid(), image, wordList);
        _captchas[captcha.Token] = captcha;
        return Task.FromResult(captcha);
    }

    public Task<bool> VerifyCaptcha(Guid token, List<Point> points)
    {
        // The count check matters because Zip stops at the shorter list. Rectangle.Contains counts
        // the left and top edges as inside and the right and bottom edges as outside.
        return Task.FromResult(_captchas.TryGetValue(token, out var captcha) && points.Count == captcha.WordList.Count
            && captcha.WordList.Values.Zip(points).All(p => p.First.Contains(p.Second)));
    }

    public Task RemoveCaptcha(Guid token)
    {
        _captchas.TryRemove(token, out _);
        return Task.CompletedTask;
    }
}
