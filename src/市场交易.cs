using UnityEngine;

/// <summary>
/// The market: archers shoot only with arrows, and this is where they are bought.
/// </summary>
public class 市场交易 : MonoBehaviour
{
    public 游戏场景 游戏场景脚本;
    public 提示弹框 提示框;

    public void 点开市场(int n)
    {
        gameObject.SetActive(true);
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
    }

    //100金币买100支箭
    public void 购买箭矢()
    {
        if (单例模式<玩家>.单例.金币 >= 100)
        {
            单例模式<玩家>.单例.金币 -= 100;
            单例模式<玩家>.单例.箭矢 += 100;
        }
        else
        {
            提示框.提示("您的金币不够!");
        }
        游戏场景脚本.更新玩家财产(单例模式<玩家>.单例);
    }
}
