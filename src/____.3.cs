/*
 * Runs a player-side unit in battle each frame: movement and melee through the inherited 状态
 * values, arrow fire for ranged units, and skill casting once enough charge builds up. Arrows and
 * the 远程射击, 牧师治疗 and 法师施法 switches are read from the 玩家 singleton. Skill data comes from
 * 数据.单例.技能列表 indexed by xb.技能. Each spent arrow or mana cost is followed by a 战场脚本 update call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;
using static 制约条件;

public class 玩家小兵 : 小兵战斗
{
    public new void Update()
    {
        //战斗未开始就不运作
        if (!战场脚本.战斗中)
        {
            return;
        }

        // 0 checks whether to move, 1 moves and 2 attacks. Any other value skips to the ranged and
        // skill parts.
        if (状态 == 0)
        {
            判断是否要移动(战场脚本.玩家小兵容器);
        }
        else if (状态 == 1)
        {
            移动();
        }
        else if (状态 == 2)
        {
            普攻(战场脚本.敌人小兵容器, 战场脚本.敌人冰墙容器);
        }

        // Once the timer reaches 射击间隔, the flag stays set and the timer stops until an enemy is
        // found. Then one arrow is spent and the timer restarts from 0.
        if (xb.兵种类型 == 1 && 单例模式<玩家>.单例.远程射击 && 单例模式<玩家>.单例.箭矢>0)
        {
            //射击间隔计时
            if (射击时间计算>=xb.射击间隔)
            {
                远程射击 = true;
            }
            if (远程射击)
            {
                敌人 = 选择一个敌人(战场脚本.敌人小兵容器);
                if (敌人!=null)
                {
                    远程射击 = false;
                    射击时间计算 = 0;
                    单例模式<玩家>.单例.箭矢--;
                    战场脚本.更新箭矢数量();
                    战场脚本.游戏场景脚本.更新玩家财产(单例模式< 玩家 >.单例);
                    创建普攻文字("箭", xb.战斗力,战场脚本.敌人冰墙容器);
                }
            }
            else
            {
                射击时间计算 += Time.deltaTime;
            }

        }

        // Mana must be strictly above the cost: with a cost of 20, a unit at exactly 20 never
        // casts. Charge grows by 蓄魔速度 per second, so at 5 per second a cost of 20 is ready after 4
        // s.
        if (xb.技能!=-1 && xb.蓝量>数据.单例.技能列表[xb.技能].所需蓝量)
        {
            //蓄魔条计时
            if (施法魔力累计>=数据.单例.技能列表[xb.技能].所需蓝量)
            {
                释放技能 = true;
            }
            // 施法魔力累计 resets only when a cast goes through. A cast with no target, or with its
            // switch off, is retried on the next frame.
            if (释放技能)
            {
                释放技能 = false;
                if (数据.单例.技能列表[xb.技能].技能类型==0)
                {
                    if (xb.魔法属性 == 2)
                    {
                        if (单例模式<玩家>.单例.牧师治疗)
                        {
                            Transform 被治疗的小兵;
                            被治疗的小兵 = 选择一个血量不满的自己人(战场脚本.玩家小兵容器);
                            if (被治疗的小兵 != null)
                            {
                                创建治疗文字(被治疗的小兵);
                                施法魔力累计 = 0;
                                xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                                战场脚本.更新牧师蓝量();
                            }
                        }    
                    }
                    else
                    {
                        if (单例模式<玩家>.单例.法师施法)
                        {
                            魔法(战场脚本.敌人小兵容器, 战场脚本.敌人冰墙容器);


                            施法魔力累计 = 0;
                            xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                            战场脚本.更新魔法师蓝量();
                        }
                    }
                }
                else if (数据.单例.技能列表[xb.技能].技能类型 == 1)
                {
                    if (xb.魔法属性 == 2)
                    {
                        if (单例模式<玩家>.单例.牧师治疗)
                        {
                            foreach (Transform 小兵 in 战场脚本.玩家小兵容器)
                            {
                                if (小兵.Find("队伍兵种(Clone)") != null)
                                {
                                    创建治疗文字(小兵);
                                }
                            }
                            施法魔力累计 = 0;
                            xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                            战场脚本.更新牧师蓝量();
                        }
                    }
                    else
                    {
                        if (单例模式<玩家>.单例.法师施法)
                        {
                            List<int> 被法术攻击的敌人;
                            // Target count by skill 等级: 4 gives 3, 6 gives 5, 7 gives 7, and any
                            // other level gives 15. The returned ints index 敌人小兵容器.
                            if (数据.单例.技能列表[xb.技能].等级==4)
                            {
                                被法术攻击的敌人 = 选择多个敌人(3, 战场脚本.敌人小兵容器);
                            }
                            else if (数据.单例.技能列表[xb.技能].等级 == 6)
                            {
                                被法术攻击的敌人 = 选择多个敌人(5, 战场脚本.敌人小兵容器);
                            }
                            else if (数据.单例.技能列表[xb.技能].等级 == 7)
                            {
                                被法术攻击的敌人 = 选择多个敌人(7, 战场脚本.敌人小兵容器);
                            }
                            else
                            {
                                被法术攻击的敌人 = 选择多个敌人(15, 战场脚本.敌人小兵容器);
                            }
                            // The cost is paid only when at least one enemy was picked.
                            if (被法术攻击的敌人 != null && 被法术攻击的敌人.Count > 0)
                            {
                                if (xb.兵种类型 == 4)
                                {
                                    展示立绘();
                                }
                                int 敌人数量 = 被法术攻击的敌人.Count;
                                for (int i = 0; i < 敌人数量; i++)
                                {
                                    创建魔法文字(数据.单例.技能列表[xb.技能], 战场脚本.敌人小兵容器[被法术攻击的敌人[i]], 战场脚本.敌人冰墙容器);
                                }
                                施法魔力累计 = 0;
                                xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                                战场脚本.更新魔法师蓝量();
                            }
                        }
                    }
                }
                else if (数据.单例.技能列表[xb.技能].技能类型 == 3)
                {
                    if (xb.魔法属性 == 2)
                    {
                        if (单例模式<玩家>.单例.牧师治疗)
                        {
                            Transform 被恩赐的小兵;
                            被恩赐的小兵 = 选择一个没有光盾的自己人(战场脚本.玩家小兵容器);
                            if (被恩赐的小兵 != null)
                            {
                                创建光盾文字(被恩赐的小兵);
                                施法魔力累计 = 0;
                                xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                                战场脚本.更新牧师蓝量();
                            }
                        }
                    }
                    
                }
                else if (数据.单例.技能列表[xb.技能].技能类型 == 4)
                {

                    if (xb.魔法属性 == 2)
                    {
                        if (单例模式<玩家>.单例.牧师治疗)
                        {
                            Transform 被持续治疗的小兵;
                            被持续治疗的小兵 = 选择一个需要救助的人(战场脚本.玩家小兵容器);
                            if (被持续治疗的小兵 != null)
                            {
                                创建持续治疗文字(被持续治疗的小兵);
                                施法魔力累计 = 0;
                                xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                                战场脚本.更新牧师蓝量();
                            }
                        }
                    }


                }
                else if (数据.单例.技能列表[xb.技能].技能类型 == 5)
                {
                    // Type 5 checks 法师施法 but not 魔法属性, and places the wall in the player's own
                    // container.
                    if (单例模式<玩家>.单例.法师施法)
                    {
                        释放冰墙(战场脚本.玩家冰墙容器);
                        施法魔力累计 = 0;
                        xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                        战场脚本.更新魔法师蓝量();

                    }

                }
                else if (数据.单例.技能列表[xb.技能].技能类型 != 2 && 单例模式<玩家>.单例.法师施法 && xb.魔法属性 == 0)
                {
                    敌人 = 选择一个敌人(战场脚本.敌人小兵容器);
                    if (敌人 != null)
                    {
                        创建debuff();

                        施法魔力累计 = 0;
                        xb.蓝量 -= 数据.单例.技能列表[xb.技能].所需蓝量;
                        战场脚本.更新魔法师蓝量();
                    }
                }
            }
            else
            {
                施法魔力累计 += xb.蓄魔速度 * Time.deltaTime;
            }
        }
    }
}
