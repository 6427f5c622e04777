using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy team on the map. 势力 7 is the dragon, 1 a neutral band (loot: food), any other a demon
/// band (loot: demon hearts).
/// </summary>
[System.Serializable]
public class 地图队伍
{
    public int 势力;
    public 小兵[] 队伍;

    public 地图队伍(int 势力)
    {
        this.势力 = 势力;
        if (势力 == 7)
        {
            队伍 = new 小兵[] { 单例模式<玩家>.单例.首页巨龙领主 };
            return;
        }
        List<小兵> 兵源 = 势力 == 1 ? 单例模式<数据>.单例.中立单位 : 单例模式<数据>.单例.恶魔单位;
        队伍 = new 小兵[5];
        for (int i = 0; i < 5; i++)
        {
            队伍[i] = new 小兵(兵源[Random.Range(0, 兵源.Count)]);
        }
    }
}
