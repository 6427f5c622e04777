/*
 * Covers the start screen and saving: each test starts from the scene Play began, clicks buttons
 * or calls 首页 handlers through Run, and checks the save file WZEMC.txt in the test's own folder,
 * the continue button and the player singleton.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : Play
{
    string Save => Path.Combine(folder, "WZEMC.txt");
    bool CanContinue => At("首页/继续游戏按钮").GetComponent<Button>().interactable;

    [Fact]
    public void StartLoadsTheDataAndShowsTheKingdomUnits()
    {
        Assert.Contains("首页/数据库文本: 民兵： 等级1 血量3 战斗力2 负重10 价格10", started);
        Assert.Equal(16, 数据.单例.王国单位.Count);
        Assert.Equal("冰霜诅咒", 数据.单例.技能列表[Unit("冰霜学徒").技能].名称);
        Assert.False(CanContinue);
    }

    [Fact]
    public void StartWithASaveLetsTheGameContinue()
    {
        NewGame();
        Run("首页.从游戏页面返回首页");
        // A second Game on the same folder starts again and finds the save left there.
        new Game(folder).Begin();
        Assert.True(CanContinue);
    }

    [Fact]
    public void DatabaseTabsShowEachGroup()
    {
        // Tab 1 lists demons, 2 beasts, 3 spells, and 0 returns to the kingdom units.
        Assert.Contains("小恶魔： 等级1 血量2 战斗力2 种族恶魔", Run("首页.点击数据库 1"));
        Assert.Contains("野狼： 等级1 血量2 战斗力2 种族野兽", Run("点 首页/数据库按钮2"));
        Assert.Contains("冰墙术： 等级6 冰系魔法 所需蓝量20", Run("首页.点击数据库 3"));
        Assert.Contains("弓手： 等级1 血量2 战斗力2 射击间隔2 价格15", Run("首页.点击数据库 0"));
    }

    [Fact]
    public void NewGameShowsTheCapitalWithItsTips()
    {
        string screen = Run("点 首页/开始游戏按钮");
        Assert.Contains("王都页面/财产文本: 金币1000 食物0 箭矢0 恶魔之心0 日期0 队伍0/50", screen);
        Assert.Contains("开始游戏提示文字页面/提示", screen);
        Assert.Equal(50, wj.队伍.Length);
        Assert.Equal(1, wj.倍速);
    }

    [Fact]
    public void ReturningHomeSavesAndContinueRestoresThePlayer()
    {
        NewGame(Unit("骑士"));
        wj.金币 = 1234;
        wj.所在地图 = 3;
        Run("点 王都页面/返回首页");
        Assert.True(File.Exists(Save));
        Assert.False(At("王都页面").activeSelf);
        Assert.True(CanContinue);

        // A second new game replaces the live player but not the file, so continue must bring back
        // 1234 gold and the knight.
        NewGame();
        string screen = Run("点 首页/继续游戏按钮");
        Assert.Contains("王都页面/财产文本: 金币1234 食物0 箭矢0 恶魔之心0 日期0 队伍1/50", screen);
        Assert.Equal("骑士", wj.队伍[0].名称);
        // Map 3 is outside the capital, so continue reopens the field page.
        Assert.True(At("王都页面/出征").activeSelf);
    }

    [Fact]
    public void ContinueInTheCapitalHidesTheFieldPage()
    {
        NewGame();
        Run("首页.从游戏页面返回首页");
        wj.所在地图 = 5;
        Run("首页.点击继续游戏直接进入王都页面");
        // Entering the capital this way resets map 5 to 0 and hides the field page.
        Assert.Equal(0, wj.所在地图);
        Assert.False(At("王都页面/出征").activeSelf);
    }

    [Fact]
    public void DeleteSaveRemovesTheFile()
    {
        NewGame();
        Run("首页.从游戏页面返回首页");
        Run("点 首页/删除存档按钮");
        Assert.False(File.Exists(Save));
        Assert.False(CanContinue);
    }

    [Fact]
    public void HiddenButtonsAndUnknownCommandsAreRefused()
    {
        Assert.Equal("不在屏幕上: 王都页面/招募\n", Run("点 王都页面/招募"));
        Assert.False(At("王都页面/招募页面").activeSelf);
        Assert.Equal("未知命令: 首页.飞\n", Run("首页.飞"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Run("点 首页/退出游戏按钮");
        Assert.True(game.Quit);
    }

    [Fact]
    public void GroupLinkReachesOpenUrl()
    {
        StringWriter output = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(output);
        try
        {
            Run("点 首页/加群按钮");
        }
        finally
        {
            // Restored in finally so a failed click still leaves the console as it was.
            Console.SetOut(before);
        }
        Assert.Contains("OpenURL: mqqopensdkapi://bizAgent/qm/qr?url=", output.ToString());
    }

    [Fact]
    public void BlackBarGoesOnATapAndAfterThreeSeconds()
    {
        Run("点 黑条");
        Assert.Null(At("黑条"));
        Game other = new Game(folder);
        other.Begin();
        // A fresh game still shows the bar at 2.5 seconds and has dropped it by 3.5.
        other.Run("等 2.5");
        Assert.NotNull(other.Find("黑条"));
        other.Run("等 1");
        Assert.Null(other.Find("黑条"));
    }
}
