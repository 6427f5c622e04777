/*
 * Shows messages and the end-of-battle dialogs. 提示 writes the shared 提示文字 label and reveals it.
 * The two dialog methods reactivate this object before showing their layer. The remaining methods
 * change the 玩家 or 数据 singletons directly, for example 3 demon hearts becoming 30 gold.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Messages and the battle's victory and defeat dialogs.
/// </summary>
public class 提示弹框 : MonoBehaviour
{
    public 出征 出征脚本;
    public 战场脚本 战场脚本;
    public GameObject 失败弹层;
    public GameObject 胜利弹层;
    public Text 胜利文字;
    public Text 提示文字;

    public void 提示(string s)
    {
        提示文字.text = s;
        提示文字.gameObject.SetActive(true);
    }

    public void 胜利弹框(string s, int 势力)
    {
        gameObject.SetActive(true);
        胜利文字.text = s;
        胜利弹层.SetActive(true);
    }

    public void 失败弹框()
    {
        gameObject.SetActive(true);
        失败弹层.SetActive(true);
    }

    //每颗恶魔之心换10金币
    public void 回王都恶魔之心兑换金币()
    {
        int 恶魔之心 = 单例模式<玩家>.单例.恶魔之心;
        单例模式<玩家>.单例.金币 += 恶魔之心 * 10;
        单例模式<玩家>.单例.恶魔之心 = 0;
        提示(string.Format("{0}颗恶魔之心兑换了{1}金币", 恶魔之心, 恶魔之心 * 10));
    }

    public void 生成一条巨龙领主()
    {
        单例模式<玩家>.单例.首页巨龙领主 = new 小兵(单例模式<数据>.单例.特殊单位[Random.Range(0, 单例模式<数据>.单例.特殊单位.Count)]);
    }
}
