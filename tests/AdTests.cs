/*
 * Checks each ad reward: a test starts a new game, triggers the ad by clicking its button or by
 * calling its handler by name through Run, then reads the player singleton wj and the screen lines
 * Run returns.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class AdTests : Play
{
    [Fact]
    public void GoldAdGivesTenThousand()
    {
        NewGame();
        string screen = Run("点 王都页面/看广告得金币");
        Assert.Contains("王都页面/财产文本: 金币11000", screen);
        Assert.Contains("王都页面/提示文字: 金币+10000", screen);
        // Calling the handler by name pays again: 11000 + 10000 = 21000.
        Run("广告.点击给金币");
        Assert.Equal(21000, wj.金币);
    }

    [Fact]
    public void RecruitAdRollsTheHighTiersForFree()
    {
        NewGame();
        Run("点 王都页面/招募");
        string screen = Run("点 王都页面/招募页面/按钮4");
        Assert.Contains("一队高级职业出现在您的面前!", screen);
        // Gold stays at the starting 1000, so this roll costs nothing.
        Assert.Equal(1000, wj.金币);
        Assert.All(wj.待招募队伍.Concat(wj.待招募队伍2), xb => Assert.InRange(xb.等级, 4, 8));
        Assert.Equal(10, wj.待招募队伍.Count + wj.待招募队伍2.Count);
    }

    [Fact]
    public void ReturnAdPaysTheHeartsAndGoesHome()
    {
        NewGame();
        wj.恶魔之心 = 3;
        wj.所在地图 = 2;
        // Shown directly, because Run refuses clicks on objects that are off screen.
        At("王都页面/出征").SetActive(true);
        string screen = Run("点 王都页面/出征/野外回城");
        // Three hearts sell at 10 gold each: 1000 + 3 × 10 = 1030.
        Assert.Equal(1030, wj.金币);
        Assert.Equal(0, wj.恶魔之心);
        Assert.Equal(0, wj.所在地图);
        Assert.False(At("王都页面/出征").activeSelf);
        Assert.False(At("王都页面/提示弹框").activeSelf);
        Assert.Contains("王都页面/提示文字: 您通过不可思议的力量回到了王城!", screen);
    }

    [Fact]
    public void ShopAdOpensTheMarket()
    {
        NewGame();
        Run("广告.点击野外点开商店");
        Assert.True(At("王都页面/市场").activeSelf);
    }

    [Fact]
    public void FieldRecruitAdUsesTheHighTable()
    {
        NewGame();
        Run("广告.点击野外招募高级兵");
        招募兵种 recruit = Get<招募兵种>();
        Assert.True(recruit.从野外来的);
        Assert.False(recruit.按钮4.interactable);
        Assert.All(wj.待招募队伍.Concat(wj.待招募队伍2), xb => Assert.InRange(xb.等级, 4, 8));
    }

    [Fact]
    public void RescueAdBringsMostOfTheTeamBack()
    {
        小兵[] team = Enumerable.Range(0, 50).Select(i => Unit("民兵")).ToArray();
        NewGame(team);
        Get<战场脚本>().失败();
        At("王都页面/战场").SetActive(true);
        string screen = Run("点 王都页面/提示弹框/失败弹层/救助");
        Assert.False(At("王都页面/提示弹框/失败弹层").activeSelf);
        Assert.False(At("王都页面/战场").activeSelf);
        // Fifty militia go in, and between 35 and 49 must come back.
        Assert.InRange(wj.队伍人数, 35, 49);
        Assert.Contains("您的大部分队员被救了回来!", screen);
    }

    [Fact]
    public void DownloadClientNeedsAndroid()
    {
        StringWriter output = new StringWriter();
        TextWriter before = Console.Out;
        // Captured because the client reports the platform by printing a line.
        Console.SetOut(output);
        new AnyThinkAds.UnityDownloadClient().setListener(null);
        Console.SetOut(before);
        Assert.Equal("Must run on Android platform", output.ToString().Trim());
    }
}
