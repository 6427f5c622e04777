using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The capital page: the player's property line, the start tips and the field page.
/// </summary>
public class 游戏场景 : MonoBehaviour
{
    public 出征 出征脚本;
    public GameObject 开始游戏提示文字页面;
    public Text 财产文本;

    public void 更新玩家财产(玩家 wj)
    {
        财产文本.text = string.Format("金币{0} 食物{1} 箭矢{2} 恶魔之心{3} 日期{4} 队伍{5}/50", wj.金币, wj.食物, wj.箭矢, wj.恶魔之心, wj.日期, wj.队伍人数);
    }

    public void 首次进入游戏页面()
    {
        开始游戏提示文字页面.SetActive(true);
        更新玩家财产(单例模式<玩家>.单例);
    }

    public void 读取存档()
    {
        //所在地图0是王都
        出征脚本.gameObject.SetActive(单例模式<玩家>.单例.所在地图 != 0);
        更新玩家财产(单例模式<玩家>.单例);
    }
}
