/*
 * Defines the game's records: unit stats (小兵) and skills (技能) read from XML attribute nodes, a
 * save record (存档数据) copied from a 玩家, and the 数据 singleton that holds the unit and skill lists. A
 * unit picks its skill while it is being built by scanning 数据.单例.技能列表, so skills must be loaded
 * before any unit whose node has a 魔法属性 attribute.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using static 制约条件;
using UnityEngine.UI;

/// <summary>
/// Reached through 数据.单例. None of these lists is assigned here, so each reads null until something
/// sets it.
/// </summary>
public class 数据 : 单例模式<数据>
{
    //单位列表
    public List<小兵> 王国单位;
    public List<小兵> 恶魔单位;
    public List<小兵> 中立单位;
    public List<小兵> 精英单位;
    public List<小兵> 特殊单位;
    //技能列表
    public List<技能> 技能列表;
    //招募单位组
    public List<小兵> 王国单位1;
    public List<小兵> 王国单位2;
    public List<小兵> 王国单位3;
    public List<小兵> 王国单位4;
    public List<小兵> 王国单位5;
    public List<小兵> 王国单位6;
    public List<小兵> 王国单位7;
    public List<小兵> 王国单位8;

    public 小兵 队伍页面要改名的小兵;
    public Text 队伍页面要改名的小兵文字;
}
[System.Serializable]
public class 小兵
{
    //单位属性
    public int 阵营;
    public int 兵种类型;
    public string 名称;
    public int 等级;
    public int 血量;
    public int 血量上限;
    public int 战斗力;
    public int 负重;
    public int 价格;
    public string 攻击文字;
    public float 射击间隔;
    public int 蓝量;
    public int 蓝量上限;
    public float 蓄魔速度;
    public int 魔法属性;
    public int 奖励恶魔之心;
    public int 奖励粮食;
    public string 种族;
    public int 技能;//-1没有技能
    public bool 领主;
    //构造函数
    public 小兵(int zy, XmlNode node)
    {
        阵营 = zy;
        兵种类型 = int.Parse(node.Attributes["类型"].Value);
        名称 = node.Attributes["名称"].Value;
        等级 = int.Parse(node.Attributes["等级"].Value);
        血量 = int.Parse(node.Attributes["血量"].Value);
        战斗力 = int.Parse(node.Attributes["战斗力"].Value);
        价格 = int.Parse(node.Attributes["价格"].Value);
        攻击文字 = node.Attributes["攻击文字"].Value;

        血量上限 = 血量;

        // Both stay -1 unless a 魔法属性 attribute is present. 技能 also stays -1 if no skill matches.
        技能 = -1;
        魔法属性 = -1;

        if (node.Attributes["负重"] != null)
        {
            负重 = int.Parse(node.Attributes["负重"].Value);
        }
        if (node.Attributes["射击间隔"] != null)
        {
            // float.Parse uses the current culture, so the XML's decimal separator must match it.
            射击间隔 = float.Parse(node.Attributes["射击间隔"].Value);
        }
        if (node.Attributes["蓝量"] != null)
        {
            蓝量 = int.Parse(node.Attributes["蓝量"].Value);
            蓝量上限 = 蓝量;
        }
        if (node.Attributes["蓄魔速度"] != null)
        {
            蓄魔速度 = float.Parse(node.Attributes["蓄魔速度"].Value);
        }
        if (node.Attributes["魔法属性"] != null)
        {
            魔法属性 = int.Parse(node.Attributes["魔法属性"].Value);
            // The loop keeps the id of the last skill, in list order, whose 魔法属性 matches and whose
            // 等级 is at or below the unit's. Example: a unit of level 5 with matching skills at
            // levels 2, 4 and 6, in that order, ends with the level-4 skill's id. 玩家小兵 indexes
            // 技能列表 with this value, so the id must equal the skill's position in the list.
            foreach (技能 i in 数据.单例.技能列表)
            {
                if (i.魔法属性 == 魔法属性 && i.等级 <= 等级)
                {
                    技能 = i.id;
                }
            }
        }
        if (node.Attributes["奖励恶魔之心"] != null)
        {
            奖励恶魔之心 = int.Parse(node.Attributes["奖励恶魔之心"].Value);
        }
        if (node.Attributes["奖励粮食"] != null)
        {
            奖励粮食 = int.Parse(node.Attributes["奖励粮食"].Value);
        }
        if (node.Attributes["种族"] != null)
        {
            种族 = node.Attributes["种族"].Value;
        }
        // 阵营 3 is the only value that sets 领主.
        if (zy==3)
        {
            领主 = true;
        }
    }
     
    /// <summary>
    /// Copies every field from xb, but 血量上限 and 蓝量上限 come from xb's current 血量 and 蓝量. A source at
    /// 30 of 50 HP yields a copy at 30 of 30.
    /// </summary>
    public 小兵(小兵 xb)
    {
        阵营 = xb.阵营;
        兵种类型 = xb.兵种类型;
        名称 = xb.名称;
        等级 = xb.等级;
        血量 = xb.血量;
        血量上限 = 血量;
        战斗力 = xb.战斗力;
        负重 = xb.负重;
        价格 = xb.价格;
        攻击文字 = xb.攻击文字;

        射击间隔 = xb.射击间隔;
        蓝量 = xb.蓝量;
        蓝量上限 = 蓝量;
        蓄魔速度 = xb.蓄魔速度;
        魔法属性 = xb.魔法属性;
        奖励恶魔之心 = xb.奖励恶魔之心;
        奖励粮食 = xb.奖励粮食;
        种族 = xb.种族;
        技能 = xb.技能;
        领主 = xb.领主;
    }
}
[System.Serializable]
public class 存档数据
{
    public 小兵[] 队伍;
    public int 金币;
    public int 食物;
    public int 箭矢;
    public int 日期;
    public int 恶魔之心;
    //队伍技能
    public bool 牧师治疗;
    public bool 远程射击;
    public bool 法师施法;
    //野外与恶魔城
    public int 所在地图;
    public int 外出天数;
    public string 所在恶魔城;
    //场景
    public List<小兵> 待招募队伍 = new List<小兵>();
    public List<小兵> 待招募队伍2 = new List<小兵>();
    public int 行军层数;
    public int 恶魔城层数;
    public int 当前场景敌对队伍;

    public 地图队伍[] 野外地图队伍;
    public 地图队伍[] 恶魔城队伍;

    public 小兵[] 与玩家对战的敌人队伍阵容;
    public int 与玩家交战敌人类型;

    public 地图队伍 玩家点击野外队伍;
    public 地图队伍 玩家点击野外恶魔城;

    public int 倍速;
    public float 蛋糕卖兵倍数;

    public 小兵 首页巨龙领主;
    public 存档数据(玩家 wj)
    {
        队伍 = wj.队伍;
        金币 = wj.金币;
        食物 = wj.食物;
        箭矢 = wj.箭矢;
        日期 = wj.日期;
        恶魔之心 = wj.恶魔之心;

        牧师治疗 = wj.牧师治疗;
        远程射击 = wj.远程射击;
        法师施法 = wj.法师施法;

        所在地图 = wj.所在地图;
        外出天数 = wj.外出天数;
        所在恶魔城 = wj.所在恶魔城;

        行军层数 = wj.行军层数;
        恶魔城层数 = wj.恶魔城层数;

        当前场景敌对队伍 = wj.当前场景敌对队伍;

        待招募队伍 = wj.待招募队伍;
        待招募队伍2 = wj.待招募队伍2;

        野外地图队伍 = wj.野外地图队伍;
        恶魔城队伍 = wj.恶魔城队伍;

        与玩家对战的敌人队伍阵容 = wj.与玩家对战的敌人队伍阵容;
        与玩家交战敌人类型 = wj.与玩家交战敌人类型;

        玩家点击野外队伍 = wj.玩家点击野外队伍;
        玩家点击野外恶魔城 = wj.玩家点击野外恶魔城;

        倍速 = wj.倍速;
        蛋糕卖兵倍数 = wj.蛋糕卖兵倍数;

        首页巨龙领主 = wj.首页巨龙领主;
    }
}
[System.Serializable]
public class 技能
{
    //技能属性
    public int id;
    public string 名称;
    public int 等级;//那个等级可以习得
    public int 魔法属性;//适用与谁
    public int 所需蓝量;
    public int 战斗力;
    public int 回血;
    public int 技能类型;
    public int 降低战斗力;
    public int 持续时间;
    public int 血量;

    /// <summary>
    /// 名称, 等级, 魔法属性, 所需蓝量 and 技能类型 are required and throw when missing, as in 小兵. The other numbers
    /// default to 0, and id is not read here.
    /// </summary>
    public 技能(XmlNode node)
    {
        名称 = node.Attributes["名称"].Value;
        等级 = int.Parse(node.Attributes["等级"].Value);
        魔法属性 = int.Parse(node.Attributes["魔法属性"].Value);
        所需蓝量 = int.Parse(node.Attributes["所需蓝量"].Value);
        技能类型 = int.Parse(node.Attributes["技能类型"].Value);

        if (node.Attributes["战斗力"] != null)
        {
            战斗力 = int.Parse(node.Attributes["战斗力"].Value);
        }
        if (node.Attributes["回血"] != null)
        {
            回血 = int.Parse(node.Attributes["回血"].Value);
        }
        if (node.Attributes["降低战斗力"] != null)
        {
            降低战斗力 = int.Parse(node.Attributes["降低战斗力"].Value);
        }
        if (node.Attributes["持续时间"] != null)
        {
            持续时间 = int.Parse(node.Attributes["持续时间"].Value);
        }
        if (node.Attributes["血量"] != null)
        {
            血量 = int.Parse(node.Attributes["血量"].Value);
        }
    }
}
