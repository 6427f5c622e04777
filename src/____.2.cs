/*
 * Runs the recruiting screen. It fills two pending pools on the shared player object with randomly
 * drawn units, builds a priced row with a buy button for each pooled unit, and shows the player's
 * 50 team slots. 普通招募 performs each weighted draw. 点击招募按钮刷新招募队伍池 charges gold by tier before
 * drawing, while 蛋糕的招募 opens the page with scaled prices and all four tier buttons disabled. A buy
 * puts a new unit in the first empty team slot, removes the entry from its pool, deducts gold and
 * rebuilds the rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 招募兵种 : MonoBehaviour
{
    public 游戏场景 游戏场景脚本;
    public 提示弹框 提示框;

    public Transform 玩家队伍容器;
    public Transform 招募队伍容器;
    public Transform 招募队伍容器2;

    public GameObject 队伍位置;
    public GameObject 队伍兵种;
    public GameObject 待招募兵种;

    public Button 按钮1;
    public Button 按钮2;
    public Button 按钮3;
    public Button 按钮4;

    public int 状态 = 0;

    /// <summary>
    /// Set by 蛋糕的招募 and cleared by 进入招募页面. While true, rows use the scaled price formula, and 回首都页面
    /// hides 蛋糕按钮.
    /// </summary>
    public bool 从野外来的 = false;

    public void 回首都页面()
    {
        gameObject.SetActive(false);
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
        if (从野外来的)
        {
            游戏场景脚本.出征脚本.蛋糕按钮.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds both views from the current pools without drawing new units, so reopening the page
    /// shows the same pending units.
    /// </summary>
    public void 进入招募页面()
    {
        从野外来的 = false;
        gameObject.SetActive(true);
        按钮1.interactable = true;
        按钮2.interactable = true;
        按钮3.interactable = true;
        按钮4.interactable = true;

        初始化玩家队伍();
        初始化可招募队伍();
    }

    public void 蛋糕的招募(int n)
    {
        // 进入招募页面 resets 从野外来的 to false and builds rows at normal prices. The flag is set back to
        // true afterwards so that the redraw inside 蛋糕的招募队伍 prices the rows with the scaled
        // formula.
        进入招募页面();
        从野外来的 = true;
        按钮1.interactable = false;
        按钮2.interactable = false;
        按钮3.interactable = false;
        按钮4.interactable = false;

        蛋糕的招募队伍(n);
    }

    private void 蛋糕的招募队伍(int t)
    {
        // The tables are parallel arrays: entry i of a probability table is the chance of drawing
        // level i of the matching level table. Each table here sums to 1, e.g.
        // 0.4+0.4+0.15+0.04+0.01.
        float[] 概率1 = { 0.4f, 0.4f, 0.15f, 0.04f, 0.01f };
        int[] 等级1 = { 1, 2, 3, 4, 5 };
        float[] 概率2 = { 0.7f, 0.2f, 0.06f, 0.02f, 0.02f };
        int[] 等级2 = { 4, 5, 6, 7, 8 };
        状态 = 0;
        // New lists replace both pools, so previously pending units are dropped before the ten
        // draws.
        单例模式<玩家>.单例.待招募队伍 = new List<小兵>();
        单例模式<玩家>.单例.待招募队伍2 = new List<小兵>();
        if (t == 0)
        {
            // Ten draws alternate by parity, with even i going to 待招募队伍 and odd i to 待招募队伍2,
            // giving five units in each pool.
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    普通招募(概率1,等级1, 单例模式<玩家>.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率1, 等级1, 单例模式<玩家>.单例.待招募队伍2);
                }
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    普通招募(概率2, 等级2, 单例模式<玩家>.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率2, 等级2, 单例模式<玩家>.单例.待招募队伍2);
                }
            }
        }

        初始化可招募队伍();
        初始化玩家队伍();
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
    }
    
    private void 初始化可招募队伍()
    {
        int 可招募队伍容器子物体数量 = 招募队伍容器.childCount;
        int 可招募队伍容器子物体数量2 = 招募队伍容器2.childCount;
        for (int i = 0; i < 可招募队伍容器子物体数量; i++)
        {
            // Unity's Destroy takes effect at the end of the frame, so the children stay in place
            // and GetChild(i) remains valid for the whole loop.
            Destroy(招募队伍容器.GetChild(i).gameObject);
        }
        for (int i = 0; i < 可招募队伍容器子物体数量2; i++)
        {
            Destroy(招募队伍容器2.GetChild(i).gameObject);
        }
        int 可招募兵种数量 = 单例模式<玩家>.单例.待招募队伍.Count;
        int 可招募兵种数量2 = 单例模式<玩家>.单例.待招募队伍2.Count;
        for (int i = 0; i < 可招募兵种数量; i++)
        {
            小兵 xb = 单例模式<玩家>.单例.待招募队伍[i];
            // xb and 价格 are declared inside the loop body, so each button's lambda captures its
            // own unit and price rather than the last iteration's values.
            int 价格 = 0;
            if (从野外来的)
            {
                // The scaled price is 价格 × 蛋糕卖兵倍数, floored, then integer-divided by 10. For
                // example, 价格 250 with 倍数 2 gives 500 / 10 = 50.
                价格 = Mathf.FloorToInt(xb.价格 * 单例模式<玩家>.单例.蛋糕卖兵倍数) / 10;
            }
            else
            {
                价格 = xb.价格;
            }
            GameObject 招募小队 = Instantiate(待招募兵种, 招募队伍容器);
            招募小队.transform.Find("兵种名称").GetComponent<Text>().text = 单例模式<玩家>.单例.待招募队伍[i].名称;
            招募小队.transform.Find("兵种价格").GetComponent<Text>().text = 价格.ToString();
            招募小队.transform.Find("招募按钮/按钮").GetComponent<Button>().onClick.AddListener(() =>
            {
                // A click with too little gold does nothing.
                if (单例模式<玩家>.单例.金币 >= 价格)
                {
                    bool 背包释放 = true;
                    // Scans the 50 team cells in order and treats a cell with no child as empty.
                    // 背包释放 blocks every placement after the first one, so one click buys at most
                    // one unit.
                    for (int j = 0; j < 50; j++)
                    {
                        if (玩家队伍容器.GetChild(j).childCount == 0 & 背包释放)
                        {
                            背包释放 = false;
                            // The team slot receives a new 小兵 built from xb, while the pool entry
                            // itself is what gets removed.
                            单例模式<玩家>.单例.队伍[j] = new 小兵(xb);
                            GameObject 队伍小兵 = Instantiate(队伍兵种, 玩家队伍容器.GetChild(j));
                            队伍小兵.GetComponent<Text>().text = xb.名称;
                            单例模式<玩家>.单例.待招募队伍.Remove(xb);
                            单例模式<玩家>.单例.金币 = 单例模式<玩家>.单例.金币 - 价格;
                            // Rebuilding drops the bought unit's row and recreates the remaining
                            // rows with fresh listeners.
                            初始化可招募队伍();
                            游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
                        }
                    }
                }
            });
        }
        for (int i = 0; i < 可招募兵种数量2; i++)
        {
            // Mirrors the first loop for 待招募队伍2 and 招募队伍容器2, so a change to the purchase logic has
            // to be made in both loops.
            小兵 xb = 单例模式<玩家>.单例.待招募队伍2[i];
            int 价格 = 0;
            if (从野外来的)
            {
                价格 = Mathf.FloorToInt(xb.价格 * 单例模式<玩家>.单例.蛋糕卖兵倍数) / 10;
            }
            else
            {
                价格 = xb.价格;
            }
            GameObject 招募小队 = Instantiate(待招募兵种, 招募队伍容器2);
            招募小队.transform.Find("兵种名称").GetComponent<Text>().text = 单例模式<玩家>.单例.待招募队伍2[i].名称;
            招募小队.transform.Find("兵种价格").GetComponent<Text>().text = 价格.ToString();
            招募小队.transform.Find("招募按钮/按钮").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (单例模式<玩家>.单例.金币 >= 价格)
                {
                    bool 背包释放 = true;
                    for (int j = 0; j < 50; j++)
                    {
                        if (玩家队伍容器.GetChild(j).childCount == 0 & 背包释放)
                        {
                            背包释放 = false;
                            单例模式<玩家>.单例.队伍[j] = new 小兵(xb);
                            GameObject 队伍小兵 = Instantiate(队伍兵种, 玩家队伍容器.GetChild(j));
                            队伍小兵.GetComponent<Text>().text = xb.名称;
                            单例模式<玩家>.单例.待招募队伍2.Remove(xb);
                            单例模式<玩家>.单例.金币 = 单例模式<玩家>.单例.金币 - 价格;
                            初始化可招募队伍();
                            游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
                        }
                    }
                }
            });
        }
    }

    private void 初始化玩家队伍()
    {
        int 玩家队伍容器子物体数量 = 玩家队伍容器.childCount;
        for (int i = 0; i < 玩家队伍容器子物体数量; i++)
        {
            Destroy(玩家队伍容器.GetChild(i).gameObject);
        }

        // Exactly 50 cells are created in 队伍 index order. The buy handlers rely on this when they
        // pair GetChild(j) with 队伍[j].
        for(int i=0;i<50;i++)
        {
            GameObject 队伍格子 = Instantiate(队伍位置, 玩家队伍容器);
            小兵 xb = 单例模式<玩家>.单例.队伍[i];
            if (xb != null)
            {
                GameObject 队伍小兵 = Instantiate(队伍兵种, 队伍格子.transform);
                队伍小兵.GetComponent<Text>().text = xb.名称;
            }
        }
    }

    public void 点击招募按钮刷新招募队伍池(int t)
    {
        // There are four tiers. t 0 costs 10 gold and draws levels 1 to 4; t 1 costs 100 and draws
        // 2 to 5; t 2 costs 1000 and draws 3 to 7. Any other t draws 4 to 8 with no charge and no
        // gold check.
        float[] 概率1 = { 0.5f, 0.3f, 0.15f, 0.05f };
        int[] 等级1 = { 1, 2, 3,4};
        float[] 概率2 = { 0.5f, 0.3f, 0.15f, 0.05f };
        int[] 等级2 = { 2, 3, 4, 5 };
        float[] 概率3 = { 0.5f, 0.3f, 0.15f, 0.04f, 0.01f  };
        int[] 等级3 = { 3, 4, 5,6,7 };
        float[] 概率4 = { 0.5f, 0.3f, 0.15f, 0.04f, 0.01f };
        int[] 等级4 = { 4, 5, 6,7,8 };
        状态 = 0;
        单例模式<玩家>.单例.待招募队伍 = new List<小兵>();
        单例模式<玩家>.单例.待招募队伍2 = new List<小兵>();
        if (t == 0)
        {
            if (单例模式<玩家>.单例.金币 >= 10)
            {
                单例模式<玩家>.单例.金币 -= 10;
                提示框.提示("金币-10!");
                for (int i = 0; i < 10; i++)
                {
                    if (i % 2 == 0)
                    {
                        普通招募(概率1,等级1, 单例模式<玩家>.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率1, 等级1, 单例模式<玩家>.单例.待招募队伍2);
                    }
                }
            }
        }
        else if (t == 1)
        {
            if (单例模式<玩家>.单例.金币 >= 100)
            {
                单例模式<玩家>.单例.金币 -= 100;
                提示框.提示("金币-100!");
                for (int i = 0; i < 10; i++)
                {
                    if (i % 2 == 0)
                    {
                        普通招募(概率2, 等级2, 单例模式<玩家>.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率2, 等级2, 单例模式<玩家>.单例.待招募队伍2);
                    }
                }
            }
            else
            {
                提示框.提示("您的金币不够!");
            }
        }
        else if (t == 2)
        {
            if (单例模式<玩家>.单例.金币 >= 1000)
            {
                单例模式<玩家>.单例.金币 -= 1000;
                提示框.提示("金币-1000!");
                for (int i = 0; i < 10; i++)
                {
                    if (i % 2 == 0)
                    {
                        普通招募(概率3, 等级3, 单例模式<玩家>.单例.待招募队伍);
                    }
                    else
                    {
                        普通招募(概率3, 等级3, 单例模式<玩家>.单例.待招募队伍2);
                    }
                }
            }
            else
            {
                提示框.提示("您的金币不够!");
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    普通招募(概率4, 等级4, 单例模式<玩家>.单例.待招募队伍);
                }
                else
                {
                    普通招募(概率4, 等级4, 单例模式<玩家>.单例.待招募队伍2);
                }
            }
        }

        // The rows, the team cells and the resource display are rebuilt whichever branch ran.
        初始化可招募队伍();
        初始化玩家队伍();
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
    }

  
    /// <summary>
    /// Weighted draw: it takes one uniform value in [0,1] and adds each entry of 概率数组 to a running
    /// total until the value falls below that total. It then adds a random unit from the 王国单位 list
    /// of the matching level. For example, with 0.4, 0.4, 0.15, 0.04, 0.01, a draw of 0.85 passes
    /// 0.4 and 0.8 and stops at 0.95, giving level 3.
    /// </summary>
    public void 普通招募(float[] 概率数组, int[] 等级数组, List<小兵> list)
    {
        float 招募概率 = Random.Range(0f, 1f);
        float 概率记录 = 0;
        int 数组长度 = 概率数组.Length;

        for (int i = 0; i < 数组长度; i++)
        {
            概率记录 = 概率记录 + 概率数组[i];
            if (招募概率 < 概率记录)
            {
                // Levels outside 1 to 8 fall to default and add nothing.
                switch (等级数组[i])
                {
                    case 1:
                        // Random.Range with int bounds excludes the upper bound, so the index
                        // stays within the list.
                        list.Add(单例模式<数据>.单例.王国单位1[Random.Range(0, 单例模式<数据>.单例.王国单位1.Count)]);
                        break;
                    case 2:
                        list.Add(单例模式<数据>.单例.王国单位2[Random.Range(0, 单例模式<数据>.单例.王国单位2.Count)]);
                        break;
                    case 3:
                        list.Add(单例模式<数据>.单例.王国单位3[Random.Range(0, 单例模式<数据>.单例.王国单位3.Count)]);
                        break;
                    case 4:
                        list.Add(单例模式<数据>.单例.王国单位4[Random.Range(0, 单例模式<数据>.单例.王国单位4.Count)]);
                        break;
                    case 5:
                        list.Add(单例模式<数据>.单例.王国单位5[Random.Range(0, 单例模式<数据>.单例.王国单位5.Count)]);
                        break;
                    case 6:
                        list.Add(单例模式<数据>.单例.王国单位6[Random.Range(0, 单例模式<数据>.单例.王国单位6.Count)]);
                        break;
                    case 7:
                        list.Add(单例模式<数据>.单例.王国单位7[Random.Range(0, 单例模式<数据>.单例.王国单位7.Count)]);
                        break;
                    case 8:
                        list.Add(单例模式<数据>.单例.王国单位8[Random.Range(0, 单例模式<数据>.单例.王国单位8.Count)]);
                        break;
                    default: break;
                }
                // Returning after the first match means each call adds at most one unit. A draw
                // that is not below the final running total adds none.
                return;
            }
        }
    }
}
