/*
 * Team screen: opening it rebuilds one slot per entry of the 玩家 team array. Each filled slot gets
 * a unit label whose detail-click component is wired with the array index and the shared panels.
 * The rename flow edits whichever unit 数据.队伍页面要改名的小兵 currently refers to, so that reference must
 * be set before the rename button is used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class 队伍页面 : MonoBehaviour
{
    public Transform 队伍容器;
    public GameObject 队伍位置;
    public GameObject 队伍兵种;
    public GameObject 伤字;
    public GameObject 队员详情面板;
    public GameObject 改名页面;
    public InputField 改名输入框;
    public 游戏场景 游戏场景脚本;
	public Sprite 高亮;
	public Sprite 默认;
    public void 返回首都页面()
    {
        gameObject.SetActive(false);
    }
    public void 进入队伍页面()
    {
        gameObject.SetActive(true);
        初始化玩家队伍();
    }
    void 初始化玩家队伍()
    {

        //销毁战斗信息下的所有子物体
        int 战斗信息下子级别数量 = 队伍容器.childCount;
        // Destroy is deferred to the end of the frame, so the count read before the loop stays
        // valid while children are removed.
        for (int i = 0; i < 战斗信息下子级别数量; i++)
        {
            Destroy(队伍容器.GetChild(i).gameObject);
        }
        GameObject 创建一个队伍背景;
        GameObject 创建的队列兵种;
        int n=0; 
        foreach (小兵 i in 单例模式<玩家>.单例.队伍)
        {
            // A background is made even for null entries, so slot positions match array indices.
            创建一个队伍背景 = Instantiate(队伍位置, 队伍容器);
            if (i !=null)
            {
                创建的队列兵种 = Instantiate(队伍兵种, 创建一个队伍背景.transform);
                创建的队列兵种.AddComponent<点击队伍队员进入详情>();
                创建的队列兵种.GetComponent<点击队伍队员进入详情>().下标=n;
                创建的队列兵种.GetComponent<点击队伍队员进入详情>().队员详情面板=队员详情面板;
                创建的队列兵种.GetComponent<点击队伍队员进入详情>().xb=i;
                创建的队列兵种.GetComponent<点击队伍队员进入详情>().小兵对象=创建的队列兵种;
                创建的队列兵种.GetComponent<点击队伍队员进入详情>().游戏场景脚本=游戏场景脚本;
				创建的队列兵种.GetComponent<点击队伍队员进入详情>().队伍容器=队伍容器;
				创建的队列兵种.GetComponent<点击队伍队员进入详情>().高亮=高亮;
				创建的队列兵种.GetComponent<点击队伍队员进入详情>().默认=默认;
                创建的队列兵种.GetComponent<Text>().text =i.名称;
                // One damage mark per missing hit point, e.g. 血量上限 10 and 血量 7 gives 3 marks;
                // integer Random.Range excludes its max, so x falls in -50..50 and y in -16..16.
                for (int j = 0; j < i.血量上限 - i.血量; j++)
                {
                    GameObject 创建的伤字 = Instantiate(伤字, 创建的队列兵种.transform);
                    创建的伤字.GetComponent<RectTransform>().anchoredPosition=new Vector2(UnityEngine.Random.Range(-50, 51), UnityEngine.Random.Range(-16, 17));
                }
               
            }
            n+=1;
        }
    }
    public void 点击修改名称按钮()
    {
        改名页面.SetActive(true);
        改名输入框.text=单例模式<数据>.单例.队伍页面要改名的小兵.名称;
    }
    public void 确定改名()
    {
        // Updates the data object, the team list label and the detail panel title, so all three
        // show the new name.
        单例模式<数据>.单例.队伍页面要改名的小兵.名称 = 改名输入框.text;
        单例模式<数据>.单例.队伍页面要改名的小兵文字.text =改名输入框.text;
        队员详情面板.transform.Find("队员详情/队员名称").GetComponent<Text>().text = 改名输入框.text;
        改名页面.SetActive(false);
    }
}
