/*
 * Plays battles frame by frame: Fight or a click opens a battle, Until advances the frame loop
 * until a condition holds or its seconds run out, and assertions read unit stats, fighters on the
 * board and the win or loss dialogs. Dummy enemies have 100 health and no strength, so they leave
 * the player's units unhurt unless a test raises it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    bool Won => At("王都页面/提示弹框/胜利弹层").activeSelf;
    bool Lost => At("王都页面/提示弹框/失败弹层").activeSelf;

    [Fact]
    public void DragonBattleWithoutATeamIsLostAtOnce()
    {
        NewGame();
        // Speed 8 is set first to check that the loss puts Time.timeScale back to 1.
        wj.倍速 = 8;
        Run("点 王都页面/巨龙");
        战场脚本 battle = Get<战场脚本>();
        Assert.NotNull(battle.敌人小兵容器[2].Find("队伍兵种(Clone)").GetComponent<巨龙领主>());
        Assert.Equal(1, battle.敌人小兵数量);
        Assert.Equal("巨龙领主", wj.首页巨龙领主.名称);
        Assert.True(Lost);
        Assert.False(battle.战斗中);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Faction 1 pays food, 2 demon hearts and 7 gold; the expected loot sums 奖励粮食 + 5 per enemy
    /// for food, 10000000 per enemy for gold, and 奖励恶魔之心 + 5 otherwise, so two food enemies worth 3
    /// each give 16.
    /// </summary>
    [Theory]
    [InlineData(1, "食物")]
    [InlineData(2, "恶魔之心")]
    [InlineData(7, "金币")]
    public void AWonBattleGivesItsLootAndCountsTheLosses(int 势力, string 战利品)
    {
        NewGame(Unit("民兵"), Unit("王国英雄"), Unit("王国英雄"), Unit("王国英雄"), Unit("王国英雄"));
        Get<提示弹框>().生成一条巨龙领主();
        地图队伍 enemy = new 地图队伍(势力);
        战场脚本 battle = Get<战场脚本>();
        battle.进入战场(enemy);
        // A change of kind 0 by 3 empties the militia's 3 health, giving 战损：1 and leaving 4 of 5
        // members.
        Fighter(wj.队伍[0]).血量变化(0, 3);
        Assert.True(Until(() => Won, 120));
        Assert.DoesNotContain(enemy.队伍, 数据.单例.中立单位.Concat(数据.单例.恶魔单位).Contains);
        int loot = enemy.队伍.Sum(xb => 势力 == 1 ? xb.奖励粮食 + 5 : 势力 == 7 ? 10000000 : xb.奖励恶魔之心 + 5);
        Assert.Equal(string.Format("获得{0}：{1}\n战损：1", 战利品, loot), Shown("王都页面/提示弹框/胜利弹层/胜利文字"));
        Assert.Null(wj.队伍[0]);
        Assert.Equal(4, wj.队伍人数);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ABattleIsLostWhenTheLastUnitFalls()
    {
        小兵 enemy = Dummy();
        enemy.战斗力 = 50;
        // A 3-health militia falls to a strength-50 enemy, and with no unit left the battle is
        // lost.
        Fight(new[] { Unit("民兵") }, enemy);
        Assert.True(Until(() => Lost, 60));
        Assert.False(Won);
        Assert.Equal(0, Get<战场脚本>().玩家小兵数量);
    }

    [Fact]
    public void ABattleWithBothSidesEmptyEndsOnceWithOneDialog()
    {
        // With no units on either side the battle must end at once as a win, showing only that
        // dialog.
        Fight(new 小兵[0]);
        Assert.True(Won);
        Assert.False(Lost);
    }

    [Fact]
    public void SpeedButtonDoublesUpToEightThenBack()
    {
        Fight(new[] { Unit("民兵") }, Dummy());
        // Each click doubles the speed and wraps past 8: 1 → 2 → 4 → 8 → 1.
        foreach (int speed in new[] { 2, 4, 8, 1 })
        {
            Assert.Contains("倍速×" + speed, Run("点 王都页面/战场/倍速按钮"));
            Assert.Equal(speed, Time.timeScale);
        }
    }

    [Fact]
    public void TogglesSwitchTheTeamSkills()
    {
        Fight(new[] { Unit("民兵") }, Dummy());
        // All three skills start on and each click flips one, so 牧师 ends back on.
        Run("点 王都页面/战场/牧师开关");
        Run("点 王都页面/战场/远程开关");
        Assert.False(wj.牧师治疗);
        Assert.False(wj.远程射击);
        Assert.True(wj.法师施法);
        Run("点 王都页面/战场/法师开关");
        Run("点 王都页面/战场/牧师开关");
        Assert.False(wj.法师施法);
        Assert.True(wj.牧师治疗);
    }

    [Fact]
    public void UnitsMoveForwardAndStrike()
    {
        小兵 militia = Unit("民兵"), blocked = Unit("长枪兵");
        小兵 enemy = Dummy();
        // The militia starts in slot 7 and must reach slot 2, striking (状态 2) at the slot's
        // centre, while the 长枪兵 in slot 8 stays put.
        Fight(new[] { null, null, null, Unit("骑士"), null, null, null, militia, blocked }, enemy);
        小兵战斗 f = Fighter(militia);
        Assert.True(Until(() => f.transform.parent == Get<战场脚本>().玩家小兵容器[2] && f.状态 == 2));
        Assert.Equal(Get<战场脚本>().玩家小兵容器[8], Fighter(blocked).transform.parent);
        Assert.Equal(Vector2.zero, f.GetComponent<RectTransform>().anchoredPosition);
        Assert.True(Until(() => enemy.血量 < 100));
        Assert.Equal(3, militia.血量);
    }

    [Fact]
    public void ArchersSpendArrows()
    {
        小兵 archer = Unit("弓手");
        archer.战斗力 = 0;
        Fight(new[] { archer }, Dummy());
        // With no arrows no 箭 label appears in 3 seconds; given 3, one shot leaves 2.
        Assert.False(Until(() => OnBoard<普攻文字>().Any(l => l.名称 == "箭"), 3));
        wj.箭矢 = 3;
        Assert.True(Until(() => wj.箭矢 == 2, 3));
        Assert.Contains("剩余箭矢(2)", Get<战场脚本>().箭矢文本.text);
    }

    [Fact]
    public void HealsReachTheWoundedAndStopAtFull()
    {
        小兵 priest = Unit("见习牧师");
        小兵 hurt = Unit("骑士");
        hurt.血量 = 4;
        Fight(new[] { priest, hurt }, Dummy());
        // One wound mark per missing point: the knight has 4 of 6, so 2 marks, and after one point
        // of healing a single 受死字体 mark remains.
        Assert.Equal(2, Fighter(hurt).transform.childCount);
        Assert.True(Until(() => hurt.血量 == 5));
        Assert.Equal(20, priest.蓝量);
        Assert.Equal(1, Fighter(hurt).transform.Cast<Transform>().Count(t => t.name == "受死字体(Clone)"));
        Fighter(hurt).血量变化(1, 5);
        // A change of kind 1 by 5 from 5 health stops at the knight's full 6.
        Assert.Equal(6, hurt.血量);
    }

    [Fact]
    public void GroupHealCostsManaOncePerCastAndHealsEveryUnit()
    {
        小兵 priest = Unit("牧师");
        小兵 a = Unit("骑士"), b = Unit("骑士");
        a.血量 = 3;
        b.血量 = 3;
        Fight(new[] { priest, a, b }, Dummy());
        Assert.True(Until(() => a.血量 == 4 && b.血量 == 4));
        Assert.Equal(30, priest.蓝量);
    }

    [Fact]
    public void SpellsHitOneEnemyOrSeveralBySkillLevel()
    {
        小兵 mage = Unit("火焰学徒");
        mage.战斗力 = 0;
        小兵 enemy = Dummy();
        Fight(new[] { mage }, enemy);
        Assert.True(Until(() => enemy.血量 < 100));
        Assert.Equal(20, mage.蓝量);

        小兵 wizard = Unit("火焰法师");
        wizard.战斗力 = 0;
        Fight(new[] { wizard }, Dummy(), Dummy(), Dummy(), Dummy(), Dummy());
        Assert.True(Until(() => OnBoard<魔法文字>().Any()));
        // The 火焰法师's cast labels three of the five enemies at once and leaves 45 mana.
        Assert.Equal(3, OnBoard<魔法文字>().Count());
        Assert.Equal(45, wizard.蓝量);
    }

    [Fact]
    public void ShieldTakesTheBlows()
    {
        小兵 priest = Unit("神官");
        小兵 knight = Unit("骑士");
        Fight(new[] { priest, knight }, Dummy());
        小兵战斗 f = Fighter(knight);
        Assert.True(Until(() => f.光盾 == 2 && Fighter(priest).光盾 == 2));
        f.计算是否受伤(1000);
        f.计算是否受伤(1000);
        // The 神官 gives two shield points each, and two 1000-damage blows use them up while the
        // knight keeps 6 health.
        Assert.Equal(0, f.光盾);
        Assert.Equal(6, knight.血量);
    }

    [Fact]
    public void RegenHealsAPointASecondUntilFull()
    {
        小兵 bishop = Unit("主教");
        小兵 hurt = Unit("骑士");
        hurt.血量 = 3;
        Fight(new[] { bishop, hurt }, Dummy());
        小兵战斗 f = Fighter(hurt);
        Assert.True(Until(() => f.回春));
        // One point per second: 3 → 4 within 1.1 s, not yet 5 in the next 0.9 s, and 回春 ends at
        // full 6 within 2.2 s more.
        Assert.True(Until(() => hurt.血量 == 4, 1.1f));
        Assert.False(Until(() => hurt.血量 == 5, 0.9f));
        Assert.True(Until(() => !f.回春, 2.2f));
        Assert.Equal(6, hurt.血量);
    }

    [Fact]
    public void IceWallsTakeTheEnemysBlows()
    {
        小兵 mage = Unit("冰霜法师");
        mage.战斗力 = 0;
        小兵 enemy = Dummy();
        enemy.战斗力 = 1;
        Fight(new[] { mage }, enemy);
        战场脚本 battle = Get<战场脚本>();
        Assert.True(Until(() => battle.玩家冰墙容器.All(w => w.Find("冰墙(Clone)") != null)));
        Assert.Equal(60, mage.蓝量);
        Assert.True(Until(() => !battle.玩家小兵容器.Any(slot => Under<普攻文字>(slot).Any())));
        int 血量 = mage.血量;
        Assert.True(Until(() => OnBoard<冰墙>().Any(w => w.血量 < 3)));
        // The enemy's strength-1 blows land on a wall, so the mage's health is unchanged.
        Assert.Equal(血量, mage.血量);
        冰墙 wall = OnBoard<冰墙>().First(w => w.血量 < 3);
        while (wall.血量 > 0)
        {
            wall.扣血();
        }
        // One more frame after the wall reaches 0 health removes it from the board.
        Run("等 0.02");
        Assert.DoesNotContain(wall, OnBoard<冰墙>());
    }

    [Fact]
    public void CurseLowersTheEnemysStrength()
    {
        小兵 mage = Unit("冰霜学徒");
        mage.战斗力 = 0;
        小兵 enemy = Dummy();
        Fight(new[] { mage }, enemy);
        Assert.True(Until(() => Fighter(enemy).诅咒 == 1));
        Assert.Equal(30, mage.蓝量);
    }

    [Fact]
    public void NoBlowLandsOnceTheBattleIsOver()
    {
        小兵 knight = Unit("骑士");
        Fight(new[] { knight }, Dummy());
        Get<战场脚本>().战斗中 = false;
        Fighter(knight).计算是否受伤(1000);
        Assert.Equal(6, knight.血量);
    }
}
