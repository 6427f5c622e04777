/*
 * Sets up and finishes a battle screen. 进入战场 stores the enemy group and rebuilds a 50-cell enemy
 * grid, a 50-cell player grid and two rows of five wall cells. It places units into those cells,
 * counting each side, and applies the saved speed multiplier to Time.timeScale. 判断战争胜负 ends the
 * battle when a side's count is zero, leading either to 战胜中立单位 (loot by 势力 and removal of dead
 * team members) or to 失败. Toggle handlers write the three attack switches to the shared player
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class 战场脚本 : MonoBehaviour
{
    public 游戏场景 游戏场景脚本;
    public 提示弹框 提示框;

    public Toggle 牧师开关;
    public Toggle 远程开关;
    public Toggle 法师开关;

    public Transform 战斗队伍容器;

    public GameObject 小兵位置;
    public GameObject 小兵单位;
    public GameObject 受死字体;
    public GameObject 伤害文字;

    public List<Transform> 敌人小兵容器;
    public List<Transform> 玩家小兵容器;
    public List<Transform> 敌人冰墙容器;
    public List<Transform> 玩家冰墙容器;

    public int 敌人小兵数量;
    public int 玩家小兵数量;

    public 地图队伍 地图敌人;

    public Text 牧师蓝量文本;
    public Text 箭矢文本;
    public Text 魔法师蓝量文本;
    public Text 倍速文本;

    public bool 战斗中 = false;

    /// <summary>
    /// Builds the enemy group with 7, the value that makes 摆放敌人阵容 place the single dragon and makes
    /// 战胜中立单位 award gold.
    /// </summary>
    public void 生成巨龙战场() {
        提示框.生成一条巨龙领主();
        地图队伍 dd = new 地图队伍(7);
        进入战场(dd);
    }


    public void 进入战场(地图队伍 dd)
    {
        地图敌人 = dd;
        // Both counts are zeroed first because the placement methods called from 刷新战场状态 increment
        // them.
        敌人小兵数量 = 0;
        玩家小兵数量 = 0;
        gameObject.SetActive(true);
        更新牧师蓝量();
        更新箭矢数量();
        更新魔法师蓝量();
        刷新战场状态();
        倍速文本.text =string.Format("倍速×{0}",  单例模式<玩家>.单例.倍速);
        Time.timeScale = 单例模式<玩家>.单例.倍速;
        战斗中 = true;
        // The result is checked immediately, so an empty enemy group wins and an empty team loses
        // on entry.
        判断战争胜负();
    }

    public void 点击倍速() {
        // Starting from 1, the multiplier cycles 1, 2, 4, 8 and back to 1. At 4 the check passes
        // and it becomes 8; at 8 it fails and resets to 1.
        if (单例模式<玩家>.单例.倍速<8)
        {
            单例模式<玩家>.单例.倍速 = 单例模式<玩家>.单例.倍速 * 2;
            Time.timeScale = 单例模式<玩家>.单例.倍速;
            倍速文本.text = string.Format("倍速×{0}", 单例模式<玩家>.单例.倍速);
        }
        else
        {
            单例模式<玩家>.单例.倍速 = 1;
            Time.timeScale = 单例模式<玩家>.单例.倍速;
            倍速文本.text = string.Format("倍速×{0}", 单例模式<玩家>.单例.倍速);
        }
    }

    public void 判断战争胜负()
    {
        // The enemy count is tested first, so when both counts are zero the result is a victory.
        if (敌人小兵数量 == 0)
        {
            战斗中 = false;
            //胜利
            战胜中立单位(地图敌人.势力);
        }
        else if (玩家小兵数量 == 0)
        {
            战斗中 = false;
            //失败
            失败();
        }
    }

    public void 战胜中立单位(int n)
    {
        string 战利品名称 = "";
        int 战利品数量 = 0;
        int 损失数量 = 0;
        // Each non-null enemy adds its reward plus 5. For example, 势力 1 with 奖励粮食 3 and 0 yields
        // (3+5)+(0+5) = 13 食物. For 势力 7, each enemy adds a fixed 10000000 gold. Other 势力 values
        // leave the name empty and the amount at 0.
        foreach (小兵 xb in 地图敌人.队伍)
        {
            if (xb != null)
            {
                if (n == 1)
                {
                    战利品名称 = "食物";
                    战利品数量 += xb.奖励粮食+5;
                    单例模式<玩家>.单例.食物 += xb.奖励粮食+5;
                }
                if (n == 2 || n == 10 || n == 30 ||n==50|| n == 100)
                {
                    战利品名称 = "恶魔之心";
                    战利品数量 += xb.奖励恶魔之心 + 5;
                    单例模式<玩家>.单例.恶魔之心 += xb.奖励恶魔之心 + 5;
                }
                if (n==7)
                {
                    战利品名称 = "金币";
                    战利品数量 += 10000000;
                    单例模式<玩家>.单例.金币 += 10000000;
                }
            }
        }
        // Team members with 血量 of 0 or less are removed from 队伍 and counted as 战损.
        for (int i = 0; i < 50; i++)
        {
            if (单例模式<玩家>.单例.队伍[i] != null)
                if (单例模式<玩家>.单例.队伍[i].血量 <= 0)
                {
                    单例模式<玩家>.单例.队伍[i] = null;
                    损失数量++;
                }
        }

        倍速文本.transform.parent.SetParent(提示框.transform);
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
        提示框.胜利弹框(string.Format("获得{0}：{1}\n战损：{2}",战利品名称,战利品数量,损失数量),地图敌人.势力);
        // Time.timeScale returns to 1 whatever multiplier the battle ran at.
        Time.timeScale = 1f;
    }

    public void 失败() {
        倍速文本.transform.parent.SetParent(提示框.失败弹层.transform);
        提示框.失败弹框();
        // As in victory, the time scale is reset to 1 after the popup opens.
        Time.timeScale = 1f;
    }

    private void 刷新战场状态()
    {
        int 战斗队伍容器子物体数量 = 战斗队伍容器.childCount;
        for (int i = 0; i < 战斗队伍容器子物体数量; i++)
        {
            Destroy(战斗队伍容器.GetChild(i).gameObject);
        }

        牧师开关.isOn = 单例模式<玩家>.单例.牧师治疗;
        // The listener of the last battle entry is removed before it is added again, so each
        // toggle keeps one. Setting isOn before AddListener keeps this assignment from firing it.
        牧师开关.onValueChanged.RemoveListener(改变牧师攻击);
        牧师开关.onValueChanged.AddListener(改变牧师攻击);
        远程开关.isOn = 单例模式<玩家>.单例.远程射击;
        远程开关.onValueChanged.RemoveListener(改变弓箭手攻击);
        远程开关.onValueChanged.AddListener(改变弓箭手攻击);
        法师开关.isOn = 单例模式<玩家>.单例.法师施法;
        法师开关.onValueChanged.RemoveListener(改变法师攻击);
        法师开关.onValueChanged.AddListener(改变法师攻击);

        // Grid layout: x steps by 185 from −370 to 370, giving five columns. The next step, 555,
        // exceeds 370 and wraps, so slot i lands in column i % 5 and row i / 5. Enemy rows rise
        // from y 100 in steps of 50.
        int 第一排x = -370;
        int 第一排y = 100;
        敌人小兵容器 = new List<Transform>();
        for (int i = 0; i < 50; i++)
        {
            GameObject 队伍格子 = Instantiate(小兵位置, 战斗队伍容器);
            队伍格子.name = i.ToString();
            敌人小兵容器.Add(队伍格子.transform);
            队伍格子.GetComponent<RectTransform>().anchoredPosition = new Vector2(第一排x, 第一排y);
            第一排x = 第一排x + 185;
            if (第一排x > 370)
            {
                第一排x = -370;
                第一排y += 50;
            }
        }

        int 第二排x = -370;
        // Player rows mirror the enemy grid below it, falling from y −50 in steps of 50, so slot 0
        // sits nearest the centre.
        int 第二排y = -50;
        玩家小兵容器 = new List<Transform>();
        for (int i = 0; i < 50; i++)
        {
            GameObject 队伍格子 = Instantiate(小兵位置, 战斗队伍容器);
            队伍格子.name = i.ToString();
            玩家小兵容器.Add(队伍格子.transform);
            队伍格子.GetComponent<RectTransform>().anchoredPosition = new Vector2(第二排x, 第二排y);
            第二排x = 第二排x + 185;
            if (第二排x > 370)
            {
                第二排x = -370;
                第二排y -= 50;
            }
        }

        // 锚y1 serves as the x coordinate, from −370 to 370 for five cells per side. Enemy walls
        // sit at y 50 and player walls at y 0, between the two grids.
        int 锚y1 = -370;
        int 锚y2 = 0;
        int 锚y3 = 50;
        敌人冰墙容器 = new List<Transform>();
        玩家冰墙容器 = new List<Transform>();
        for (int i = 0; i < 5; i++)
        {
            GameObject 敌人冰墙格子 = Instantiate(小兵位置, 战斗队伍容器);
            GameObject 玩家冰墙格子= Instantiate(小兵位置, 战斗队伍容器);
            敌人冰墙格子.name = "敌人冰墙";
            玩家冰墙格子.name = "玩家冰墙";
            敌人冰墙容器.Add(敌人冰墙格子.transform);
            玩家冰墙容器.Add(玩家冰墙格子.transform);
            敌人冰墙格子.GetComponent<RectTransform>().anchoredPosition = new Vector2(锚y1, 锚y3);
            玩家冰墙格子.GetComponent<RectTransform>().anchoredPosition = new Vector2(锚y1, 锚y2);
            锚y1 = 锚y1 + 185;
        }

        摆放敌人阵容();
        摆放玩家阵容();
    }

    private void 改变法师攻击(bool arg0)
    {
        单例模式<玩家>.单例.法师施法 = arg0;
    }

    private void 改变弓箭手攻击(bool arg0)
    {
        单例模式<玩家>.单例.远程射击 = arg0;
    }

    private void 改变牧师攻击(bool arg0)
    {
        单例模式<玩家>.单例.牧师治疗 = arg0;
    }
    

    private void 摆放敌人阵容()
    {
        // 座位号 holds the free enemy cell indices. Each placed enemy takes a random index and
        // removes it, so no two enemies share a cell.
        List<int> 座位号 = new List<int>() { };
        for (int i = 0; i < 50; i++)
        {
            座位号.Add(i);
        }
        if (地图敌人.势力 == 7)
        {
            敌人小兵数量++;
            // For 势力 7, one dragon prefab loaded from Resources goes into enemy cell 2 (middle of
            // the first row, x 0). It counts as one enemy and is given 队伍[0]'s data.
            GameObject 龙 = Instantiate(Resources.Load("Prefab/龙", typeof(GameObject)) as GameObject, 敌人小兵容器[2]);
            龙.name = "队伍兵种(Clone)";
            龙.AddComponent<巨龙领主>();
            龙.GetComponent<巨龙领主>().更新属性(1, 47, 地图敌人.队伍[0],this);
        }
        else
        {
            foreach (小兵 xb in 地图敌人.队伍)
            {
                if (xb != null)
                {
                    敌人小兵数量++;
                    int i = Random.Range(0, 座位号.Count);
                    GameObject 队伍小兵 = Instantiate(小兵单位, 敌人小兵容器[座位号[i]]);
                    队伍小兵.AddComponent<敌人小兵>();
                    // 更新属性 receives 1 for enemy units and 0 for player units, plus the cell index
                    // and this battle script.
                    队伍小兵.GetComponent<敌人小兵>().更新属性(1, 座位号[i], xb, this);
                    队伍小兵.GetComponent<Text>().text = xb.名称;
                    座位号.RemoveAt(i);
                }
            }
        }
    }

    private void 摆放玩家阵容()
    {
        for (int i = 0; i < 50; i++)
        {
            小兵 xb = 单例模式<玩家>.单例.队伍[i];
            if (xb != null)
            {
                玩家小兵数量++;
                // Player unit i goes into cell i, so the battle grid keeps the team's slot order.
                GameObject 队伍小兵 = Instantiate(小兵单位, 玩家小兵容器[i]);
                队伍小兵.AddComponent<玩家小兵>();
                队伍小兵.GetComponent<玩家小兵>().更新属性(0, i, xb, this);
                队伍小兵.GetComponent<Text>().text = xb.名称;
                // One skull marker is placed per missing point of health, at a random offset
                // within half the unit's width and height. For example, 血量上限 10 and 血量 7 give 3
                // markers; full health gives none.
                int 得生几次 = xb.血量上限 - xb.血量;
                int 宽度 = (int)队伍小兵.transform.GetComponent<RectTransform>().rect.width/2;
                int 长度 = (int)队伍小兵.transform.GetComponent<RectTransform>().rect.height/2;
                for (int j=0;j< 得生几次;j++)
                {
                    GameObject 骷髅 = Instantiate(受死字体, 队伍小兵.transform);
                    骷髅.GetComponent<RectTransform>().anchoredPosition = new Vector2( Random.Range(-宽度, 宽度),Random.Range(-长度,长度));
                }
                    
            }
        }
    }

    public void 更新牧师蓝量() {
        int 全队蓝量 = 0;
        int 全队蓝量上限 = 0;
        foreach (小兵 xb in 单例模式<玩家>.单例.队伍)
        {
            if (xb != null)
            {
                if (xb.兵种类型 == 3)
                {
                    全队蓝量 = 全队蓝量 + xb.蓝量;
                    全队蓝量上限 = 全队蓝量上限 + xb.蓝量上限;
                }
            }
        }
        // Sums 蓝量 and 蓝量上限 over 兵种类型 3 and shows the ratio with the "0%" format, so 30 of 120
        // shows "25%". With no such unit the ratio is 0, which avoids dividing by zero.
        牧师蓝量文本.text = string.Format("全队蓝量({0})",  (全队蓝量上限 > 0 ? 全队蓝量*1.0/全队蓝量上限 : 0).ToString("0%"));
    }

    public void 更新魔法师蓝量()
    {
        int 全队蓝量 = 0;
        int 全队蓝量上限 = 0;
        foreach (小兵 xb in 单例模式<玩家>.单例.队伍)
        {
            if (xb != null)
            {
                if (xb.兵种类型 == 2)
                {
                    全队蓝量 = 全队蓝量 + xb.蓝量;
                    全队蓝量上限 = 全队蓝量上限 + xb.蓝量上限;
                }
            }
        }
        // Same calculation as 更新牧师蓝量, but over 兵种类型 2.
        魔法师蓝量文本.text = string.Format("全队蓝量({0})", (全队蓝量上限 > 0 ? 全队蓝量*1.0 / 全队蓝量上限 : 0).ToString("0%"));
    }

    public void 更新箭矢数量() {
        // Shows the player's current 箭矢 total; it is refreshed only when this method is called.
        箭矢文本.text = string.Format("剩余箭矢({0})", 单例模式<玩家>.单例.箭矢);
    }

}
