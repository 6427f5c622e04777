/*
 * Holds the player's whole state in one singleton: gold, food, arrows, the team, the map position,
 * enemy parties and the pending recruit pools. 读档 restores the fields one by one from a 存档数据
 * record and covers every field the class declares. Other pages read the singleton directly, for
 * example 游戏场景 for its property line.
 */
using System.Collections.Generic;

/// <summary>
/// The player's state; 存档数据 copies every field to the save file and 读档 copies it back.
/// </summary>
public class 玩家 : 单例模式<玩家>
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

    //队伍中不为空的格子数
    public int 队伍人数
    {
        get
        {
            // Counts slots that are not null, so a five-slot team with two empty slots gives 3,
            // shown by 游戏场景 as 3/50; a null 队伍 throws.
            int n = 0;
            foreach (小兵 xb in 队伍)
            {
                if (xb != null)
                {
                    n++;
                }
            }
            return n;
        }
    }

    public void 读档(存档数据 data)
    {
        队伍 = data.队伍;
        金币 = data.金币;
        食物 = data.食物;
        箭矢 = data.箭矢;
        日期 = data.日期;
        恶魔之心 = data.恶魔之心;

        牧师治疗 = data.牧师治疗;
        远程射击 = data.远程射击;
        法师施法 = data.法师施法;

        所在地图 = data.所在地图;
        外出天数 = data.外出天数;
        所在恶魔城 = data.所在恶魔城;

        行军层数 = data.行军层数;
        恶魔城层数 = data.恶魔城层数;

        当前场景敌对队伍 = data.当前场景敌对队伍;

        待招募队伍 = data.待招募队伍;
        待招募队伍2 = data.待招募队伍2;

        野外地图队伍 = data.野外地图队伍;
        恶魔城队伍 = data.恶魔城队伍;

        与玩家对战的敌人队伍阵容 = data.与玩家对战的敌人队伍阵容;
        与玩家交战敌人类型 = data.与玩家交战敌人类型;

        玩家点击野外队伍 = data.玩家点击野外队伍;
        玩家点击野外恶魔城 = data.玩家点击野外恶魔城;

        倍速 = data.倍速;
        蛋糕卖兵倍数 = data.蛋糕卖兵倍数;

        首页巨龙领主 = data.首页巨龙领主;
    }
}
