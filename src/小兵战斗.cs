/*
 * Drives one unit on the battle board each frame while 战场脚本.战斗中 holds. Update steps a small state
 * machine: look ahead and advance into the empty slot one row nearer, slide to that slot's centre,
 * then strike once a second. Strikes and spells do no damage directly; they spawn a text object
 * under the target slot, or under the ice wall in that column, and the attached text component
 * carries the power. 计算是否受伤 rolls each hit against the defender's power, and 血量变化 adds or removes
 * skull marks. On death, 血量变化 lowers the side's count on 战场脚本 and calls 判断战争胜负.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A unit on the battle board. 阵营 0 fights from 玩家小兵容器, 1 from 敌人小兵容器; a slot's column is its
/// index % 5 and indices 0-4 are the front row. 状态: 0 look ahead, 1 move, 2 melee.
/// </summary>
public class 小兵战斗 : MonoBehaviour
{
    /// <summary>
    /// Set through 更新属性; Update reads it on every frame, so a unit must be set up before its first
    /// frame.
    /// </summary>
    public 战场脚本 战场脚本;
    public int 阵营;
    public int 位置;
    public 小兵 xb;
    public int 状态;
    public Transform 敌人;
    public float 射击时间计算;
    public bool 远程射击;
    public float 施法魔力累计;
    public bool 释放技能;

    public float 普攻时间计算;
    public int 光盾;//还能挡几次攻击
    public int 诅咒;//被降低的战斗力
    public bool 回春;
    public float 回春时间计算;
    public bool 死亡;

    List<Transform> 自己人容器 { get { return 阵营 == 0 ? 战场脚本.玩家小兵容器 : 战场脚本.敌人小兵容器; } }
    List<Transform> 对方容器 { get { return 阵营 == 0 ? 战场脚本.敌人小兵容器 : 战场脚本.玩家小兵容器; } }
    List<Transform> 对方冰墙容器 { get { return 阵营 == 0 ? 战场脚本.敌人冰墙容器 : 战场脚本.玩家冰墙容器; } }
    /// <summary>
    /// -1 marks a unit with no skill; any other value indexes 技能列表.
    /// </summary>
    技能 技能 { get { return xb.技能 == -1 ? null : 单例模式<数据>.单例.技能列表[xb.技能]; } }

    public void 更新属性(int 阵营, int 位置, 小兵 xb, 战场脚本 战场脚本)
    {
        this.阵营 = 阵营;
        this.位置 = 位置;
        this.xb = xb;
        this.战场脚本 = 战场脚本;
    }

    //敌人与巨龙只走与普攻
    public void Update()
    {
        if (!战场脚本.战斗中)
        {
            return;
        }
        if (状态 == 0)
        {
            判断是否要移动(自己人容器);
        }
        else if (状态 == 1)
        {
            移动();
        }
        else if (状态 == 2)
        {
            普攻(对方容器, 对方冰墙容器);
        }
    }

    //回春每秒回一点血，直到满血
    void LateUpdate()
    {
        if (回春 && !死亡)
        {
            // Subtracting 1 instead of zeroing keeps the leftover time: 1.01 seconds heals once
            // and carries 0.01.
            回春时间计算 += Time.deltaTime;
            if (回春时间计算 >= 1)
            {
                回春时间计算 -= 1;
                血量变化(1, 1);
            }
            if (xb.血量 >= xb.血量上限)
            {
                回春 = false;
            }
        }
    }

    public void 判断是否要移动(List<Transform> 容器)
    {
        int 下标 = 容器.IndexOf(transform.parent);
        if (下标 < 5)
        {
            状态 = 2;
            return;
        }
        // Five indices back is the same column one row nearer, so slot 7 looks at slot 2. If that
        // slot is taken, the unit stays in state 0 and checks again next frame.
        Transform 前面 = 容器[下标 - 5];
        if (前面.Find("队伍兵种(Clone)") == null)
        {
            //换到前面的格子，屏幕上的位置不变
            Vector2 屏幕位置 = 所在位置();
            transform.SetParent(前面);
            // The new local position is the old screen position minus the new slot's, so the unit
            // does not jump; 移动 then slides it to the slot centre.
            transform.GetComponent<RectTransform>().anchoredPosition = 屏幕位置 - 前面.GetComponent<RectTransform>().anchoredPosition;
            位置 = 下标 - 5;
            状态 = 1;
        }
    }

    public void 移动()
    {
        RectTransform rt = transform.GetComponent<RectTransform>();
        // Moves 300 units a second. MoveTowards lands exactly on zero once within one step, so the
        // equality test ends the move.
        rt.anchoredPosition = Vector2.MoveTowards(rt.anchoredPosition, Vector2.zero, 300 * Time.deltaTime);
        if (rt.anchoredPosition == Vector2.zero)
        {
            状态 = 0;
        }
    }

    //每秒一击，先打对面的，再打前排任意一个
    public void 普攻(List<Transform> 容器, List<Transform> 冰墙容器)
    {
        普攻时间计算 += Time.deltaTime;
        if (普攻时间计算 < 1)
        {
            return;
        }
        // The enemy slot in the same column comes first, otherwise a random living front-row
        // enemy. If none is found, the unit drops back to state 0 without resetting its timer, so
        // it strikes at once when an enemy appears.
        敌人 = 容器[位置 % 5].Find("队伍兵种(Clone)") != null ? 容器[位置 % 5] : 选择一个敌人(容器.GetRange(0, 5));
        if (敌人 == null)
        {
            状态 = 0;
            return;
        }
        普攻时间计算 = 0;
        创建普攻文字(xb.攻击文字, xb.战斗力 - 诅咒, 冰墙容器);
    }

    public Transform 选择一个敌人(List<Transform> 容器)
    {
        return 随机选择(容器, x => true);
    }

    public List<int> 选择多个敌人(int n, List<Transform> 容器)
    {
        List<int> 有人的格子 = new List<int>();
        for (int i = 0; i < 容器.Count; i++)
        {
            if (容器[i].Find("队伍兵种(Clone)") != null)
            {
                有人的格子.Add(i);
            }
        }
        List<int> 选中 = new List<int>();
        // Picks up to n distinct occupied slots; fewer come back when fewer are occupied, and
        // unlike 随机选择 it does not check 死亡.
        while (选中.Count < n && 有人的格子.Count > 0)
        {
            int i = Random.Range(0, 有人的格子.Count);
            选中.Add(有人的格子[i]);
            有人的格子.RemoveAt(i);
        }
        return 选中;
    }

    public Transform 选择一个血量不满的自己人(List<Transform> 容器)
    {
        return 随机选择(容器, x => x.xb.血量 < x.xb.血量上限);
    }

    public Transform 选择一个没有光盾的自己人(List<Transform> 容器)
    {
        return 随机选择(容器, x => x.光盾 == 0);
    }

    public Transform 选择一个需要救助的人(List<Transform> 容器)
    {
        return 随机选择(容器, x => x.xb.血量 < x.xb.血量上限 && !x.回春);
    }

    //容器中有活着的小兵且符合条件的随机一格，没有就是null
    Transform 随机选择(List<Transform> 容器, System.Func<小兵战斗, bool> 条件)
    {
        List<Transform> 符合 = new List<Transform>();
        foreach (Transform 格子 in 容器)
        {
            Transform 小兵 = 格子.Find("队伍兵种(Clone)");
            if (小兵 != null && !小兵.GetComponent<小兵战斗>().死亡 && 条件(小兵.GetComponent<小兵战斗>()))
            {
                符合.Add(格子);
            }
        }
        return 符合.Count == 0 ? null : 符合[Random.Range(0, 符合.Count)];
    }

    Vector2 所在位置()
    {
        return transform.parent.GetComponent<RectTransform>().anchoredPosition + transform.GetComponent<RectTransform>().anchoredPosition;
    }

    //在目标格子下生成一个从自己位置飞过去的文字；目标那一列有冰墙就打在冰墙上
    GameObject 创建文字(Transform 目标, List<Transform> 冰墙容器)
    {
        // Slot objects must be named by their index, since the name is parsed: a target in slot 7
        // is intercepted by a wall in wall slot 2.
        if (冰墙容器 != null && 冰墙容器[int.Parse(目标.name) % 5].Find("冰墙(Clone)") != null)
        {
            目标 = 冰墙容器[int.Parse(目标.name) % 5];
        }
        GameObject 文字 = Instantiate(战场脚本.伤害文字, 目标);
        文字.GetComponent<RectTransform>().anchoredPosition = 所在位置() - 目标.GetComponent<RectTransform>().anchoredPosition;
        return 文字;
    }

    public void 创建普攻文字(string 攻击文字, int 战斗力, List<Transform> 冰墙容器)
    {
        GameObject 文字 = 创建文字(敌人, 冰墙容器);
        文字.GetComponent<Text>().text = 攻击文字;
        文字.AddComponent<普攻文字>().更新属性(攻击文字, 战斗力);
    }

    public void 创建魔法文字(技能 技能, Transform 目标, List<Transform> 冰墙容器)
    {
        创建文字(目标, 冰墙容器).AddComponent<魔法文字>().更新属性(技能);
    }

    public void 创建治疗文字(Transform 目标)
    {
        // Helpful effects pass no wall list, so walls never intercept them.
        创建文字(目标, null).AddComponent<治疗文字>().更新属性(技能);
    }

    public void 创建光盾文字(Transform 目标)
    {
        创建文字(目标, null).AddComponent<光盾文字>().更新属性(技能);
    }

    public void 创建持续治疗文字(Transform 目标)
    {
        创建文字(目标, null).AddComponent<持续治疗文字>().更新属性(技能);
    }

    public void 创建debuff()
    {
        创建文字(敌人, null).AddComponent<诅咒文字>().更新属性(技能);
    }

    public void 魔法(List<Transform> 容器, List<Transform> 冰墙容器)
    {
        敌人 = 选择一个敌人(容器);
        if (敌人 != null)
        {
            创建魔法文字(技能, 敌人, 冰墙容器);
        }
    }

    public void 释放冰墙(List<Transform> 冰墙容器)
    {
        foreach (Transform 格子 in 冰墙容器)
        {
            if (格子.Find("冰墙(Clone)") == null)
            {
                GameObject 墙 = Instantiate(Resources.Load("Prefab/冰墙", typeof(GameObject)) as GameObject, 格子);
                墙.AddComponent<冰墙>().血量 = 技能.血量;
            }
        }
    }

    //没有立绘，用提示显示施法者的名字
    public void 展示立绘()
    {
        战场脚本.提示框.提示(xb.名称);
    }

    public void 计算是否受伤(int 战斗力)
    {
        if (!战场脚本.战斗中)
        {
            return;
        }
        if (光盾 > 0)
        {
            光盾--;
            // A shield charge swallows the whole hit, whatever its power.
            return;
        }
        // A hit lands with chance attack / (attack + own power − curse). An attacker of 3 against
        // a defender of 5 draws from 0 to 7 and hurts on 0 to 2, so 3 in 8.
        if (Random.Range(0, 战斗力 + xb.战斗力 - 诅咒) < 战斗力)
        {
            血量变化(0, 1);
        }
    }

    public void 获得光盾(技能 技能)
    {
        // The skill's 血量 serves as the number of hits the shield absorbs, and a new shield
        // replaces the old count rather than adding to it.
        光盾 = 技能.血量;
    }

    public void 获得减战力状态(int n)
    {
        诅咒 += n;
    }

    public void 获得回春()
    {
        回春 = true;
    }

    /// <summary>
    /// 类型 1 heals up to 血量上限 and takes away one skull mark a point; 0 hurts and adds one a point.
    /// At 0 the unit dies once and the battle's outcome is checked.
    /// </summary>
    public void 血量变化(int 类型, int 数值)
    {
        if (类型 == 1)
        {
            for (int i = 0; i < 数值 && xb.血量 < xb.血量上限; i++)
            {
                xb.血量++;
                Transform 骷髅 = transform.Find("受死字体(Clone)");
                if (骷髅 != null)
                {
                    // The skull is renamed before Destroy because destruction is deferred; without
                    // the rename, the next point's Find would pick the same skull.
                    骷髅.name = "";
                    Destroy(骷髅.gameObject);
                }
            }
            return;
        }
        xb.血量 -= 数值;
        Rect 范围 = transform.GetComponent<RectTransform>().rect;
        for (int i = 0; i < 数值; i++)
        {
            GameObject 骷髅 = Instantiate(战场脚本.受死字体, transform);
            骷髅.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-范围.width / 2, 范围.width / 2), Random.Range(-范围.height / 2, 范围.height / 2));
        }
        // 死亡 makes the death count only once, even if more damage arrives before the object is
        // gone.
        if (xb.血量 <= 0 && !死亡)
        {
            死亡 = true;
            Destroy(gameObject);
            if (阵营 == 0)
            {
                战场脚本.玩家小兵数量--;
            }
            else
            {
                战场脚本.敌人小兵数量--;
            }
            战场脚本.判断战争胜负();
        }
    }
}
