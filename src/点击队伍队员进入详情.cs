using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// On a team member: a click highlights its slot, shows its details and makes it the one to rename.
/// </summary>
public class 点击队伍队员进入详情 : MonoBehaviour, IPointerClickHandler
{
    public int 下标;
    public GameObject 队员详情面板;
    public 小兵 xb;
    public GameObject 小兵对象;
    public 游戏场景 游戏场景脚本;
    public Transform 队伍容器;
    public Sprite 高亮;
    public Sprite 默认;

    public void OnPointerClick(PointerEventData eventData)
    {
        foreach (Transform 格子 in 队伍容器)
        {
            格子.GetComponent<Image>().sprite = 默认;
        }
        队伍容器.GetChild(下标).GetComponent<Image>().sprite = 高亮;
        队员详情面板.SetActive(true);
        队员详情面板.transform.Find("队员详情/队员名称").GetComponent<Text>().text = xb.名称;
        队员详情面板.transform.Find("队员详情/队员属性").GetComponent<Text>().text = string.Format("等级{0} 血量{1}/{2} 战斗力{3}", xb.等级, xb.血量, xb.血量上限, xb.战斗力);
        单例模式<数据>.单例.队伍页面要改名的小兵 = xb;
        单例模式<数据>.单例.队伍页面要改名的小兵文字 = 小兵对象.GetComponent<Text>();
    }
}
