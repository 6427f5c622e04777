/*
 * Covers the recruit page, team page and market: tests roll candidates by button or by calling
 * 招募兵种's handler with a tier, buy from the rolled rows, and check gold, the team array wj.队伍 and
 * how many row objects each container holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RecruitTests : Play
{
    /// <summary>
    /// Path of the first rolled candidate's row.
    /// </summary>
    const string Row = "王都页面/招募页面/招募队伍容器/待招募兵种(Clone)";

    int Rows(string 容器) => At("王都页面/招募页面/" + 容器).transform.childCount;

    [Fact]
    public void RecruitPageOpensAndCloses()
    {
        NewGame();
        Run("点 王都页面/招募");
        Assert.True(At("王都页面/招募页面").activeSelf);
        Assert.Equal(50, Rows("玩家队伍容器"));
        Run("点 王都页面/招募页面/返回");
        Assert.False(At("王都页面/招募页面").activeSelf);
    }

    /// <summary>
    /// Tier 0 costs 10 for levels 1–4, tier 1 costs 100 for 2–5, tier 2 costs 1000 for 3–7, and the
    /// ad tier 3 is free for 4–8.
    /// </summary>
    [Theory]
    [InlineData(0, 10, 1, 4)]
    [InlineData(1, 100, 2, 5)]
    [InlineData(2, 1000, 3, 7)]
    [InlineData(3, 0, 4, 8)]
    public void RollsCostTheirPriceAndDrawFromTheirTiers(int t, int cost, int lowest, int highest)
    {
        NewGame();
        Run("点 王都页面/招募");
        Run("招募兵种.点击招募按钮刷新招募队伍池 " + t);
        Assert.Equal(1000 - cost, wj.金币);
        Assert.Equal(5, wj.待招募队伍.Count);
        // Each roll fills both lists with 5, the second shown in 招募队伍容器2.
        Assert.Equal(5, Rows("招募队伍容器2"));
        Assert.All(wj.待招募队伍.Concat(wj.待招募队伍2), xb => Assert.InRange(xb.等级, lowest, highest));
    }

    [Fact]
    public void PaidRollsWithoutTheGoldSaySo()
    {
        NewGame();
        wj.金币 = 99;
        Run("点 王都页面/招募");
        Assert.Contains("王都页面/提示文字: 您的金币不够!", Run("点 王都页面/招募页面/按钮2"));
        // Button 3's 1000-gold roll is refused too, leaving 99 gold and no candidates.
        Run("点 王都页面/招募页面/按钮3");
        Assert.Equal(99, wj.金币);
        Assert.Empty(wj.待招募队伍);
    }

    [Fact]
    public void BuyingPutsACopyInTheFirstEmptySlot()
    {
        NewGame(Unit("民兵"));
        Run("点 王都页面/招募");
        Run("点 王都页面/招募页面/按钮2");
        小兵 first = wj.待招募队伍[0];
        string screen = Run("点 " + Row + "/招募按钮/按钮");
        Assert.Equal(first.名称, wj.队伍[1].名称);
        // The team gets a new 小兵, not the candidate object itself.
        Assert.NotSame(first, wj.队伍[1]);
        // The 100-gold roll is paid first, then the unit's own price.
        Assert.Equal(900 - first.价格, wj.金币);
        Assert.Equal(4, Rows("招募队伍容器"));
        Assert.Contains("王都页面/招募页面/玩家队伍容器/队伍位置(Clone)[1]/队伍兵种(Clone): " + first.名称, screen);
    }

    [Fact]
    public void NothingIsBoughtWithAFullTeamOrShortGold()
    {
        NewGame(Enumerable.Range(0, 50).Select(i => Unit("民兵")).ToArray());
        Run("点 王都页面/招募");
        Run("点 王都页面/招募页面/按钮2");
        Run("点 " + Row + "/招募按钮/按钮");
        // With all 50 slots taken, only the 100-gold roll is paid.
        Assert.Equal(900, wj.金币);
        wj.队伍[3] = null;
        Run("点 王都页面/招募");
        wj.金币 = 0;
        // A slot is free again but gold is 0, so nothing is bought and all 5 rows stay.
        Run("点 " + Row + "/招募按钮/按钮");
        Assert.Null(wj.队伍[3]);
        Assert.Equal(5, Rows("招募队伍容器"));
    }

    [Fact]
    public void CakeRecruitSellsAtTheFieldPrice()
    {
        NewGame();
        wj.蛋糕卖兵倍数 = 1.5f;
        Run("点 王都页面/招募");
        At("王都页面/出征").SetActive(true);
        Run("点 王都页面/出征/蛋糕按钮");
        Assert.False(At("王都页面/招募页面/按钮1").GetComponent<Button>().interactable);
        小兵 first = wj.待招募队伍[0];
        Assert.InRange(first.等级, 1, 5);
        // The shown price is floor(price × 1.5) / 10 in integer division: a unit priced 50 costs
        // floor(75) / 10 = 7.
        int price = Mathf.FloorToInt(first.价格 * 1.5f) / 10;
        Assert.Equal(price.ToString(), Shown(Row + "/兵种价格"));
        Run("点 " + Row + "/招募按钮/按钮");
        Assert.Equal(1000 - price, wj.金币);
        Run("点 王都页面/招募页面/返回");
        Assert.False(At("王都页面/出征/蛋糕按钮").activeSelf);
    }

    [Fact]
    public void TeamPageDrawsAWoundMarkForEachMissingPoint()
    {
        小兵 knight = Unit("骑士");
        knight.血量 = 2;
        NewGame(null, knight);
        Run("点 王都页面/队伍");
        Transform slot = At("王都页面/队伍页面/队伍容器").transform.GetChild(1);
        // A knight at 2 of 6 health carries 4 wound marks.
        Assert.Equal(4, slot.Find("队伍兵种(Clone)").childCount);
        Assert.Equal(50, slot.parent.childCount);
    }

    [Fact]
    public void MemberDetailsHighlightTheSlotAndRenameWorks()
    {
        NewGame(Unit("民兵"), Unit("骑士"));
        Run("点 王都页面/队伍");
        string screen = Run("点 王都页面/队伍页面/队伍容器/队伍位置(Clone)[1]/队伍兵种(Clone)");
        Assert.Contains("王都页面/队伍页面/队员详情面板/队员详情/队员属性: 等级4 血量6/6 战斗力6", screen);
        Transform slots = At("王都页面/队伍页面/队伍容器").transform;
        // The chosen slot's sprite becomes 高亮 while the others keep 默认.
        Assert.Equal("高亮", slots.GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("默认", slots.GetChild(0).GetComponent<Image>().sprite.name);

        Run("点 王都页面/队伍页面/队员详情面板/改名按钮");
        Assert.Equal("骑士", At("王都页面/队伍页面/改名页面/改名输入框").GetComponent<InputField>().text);
        Run("输入 王都页面/队伍页面/改名页面/改名输入框 白骑士");
        screen = Run("点 王都页面/队伍页面/改名页面/确定");
        Assert.Equal("白骑士", wj.队伍[1].名称);
        Assert.Contains("队伍位置(Clone)[1]/队伍兵种(Clone): 白骑士", screen);
        Assert.Contains("队员名称: 白骑士", screen);
    }

    [Fact]
    public void MarketSellsArrowsForGold()
    {
        NewGame();
        Run("市场交易.点开市场 1");
        Assert.True(At("王都页面/市场").activeSelf);
        // One click trades 100 gold for 100 arrows; with 50 gold it is refused and the arrows stay
        // at 100.
        Assert.Contains("金币900 食物0 箭矢100", Run("点 王都页面/市场/购买箭矢"));
        wj.金币 = 50;
        Assert.Contains("您的金币不够!", Run("点 王都页面/市场/购买箭矢"));
        Assert.Equal(100, wj.箭矢);
    }
}
