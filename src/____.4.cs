/*
 * Spell label that moves to anchored zero at 300 units per second after 更新属性 starts it. On arrival
 * it passes the skill's 战斗力 to 计算是否受伤 on a sibling 队伍兵种(Clone) and also calls 扣血 on a sibling
 * 冰墙(Clone); either, both or neither may be present.
 */
using UnityEngine;
using UnityEngine.UI;

public class 魔法文字 : MonoBehaviour
{
    public 技能 技能;
    public bool 移动;
    string[] 颜色数组 = { "#00f6ff", "#ff0000", "#54ff00", "#880bd8", "#ca7200", "#10eec2", "#03d3ff", "#000000" };
    public void 更新属性(技能 技能)
    {
        this.技能 = 技能;
        移动=true;
        // 魔法属性 indexes the eight colors, so 1 gives red; a value outside 0 to 7 throws
        // IndexOutOfRangeException.
        transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", 颜色数组[技能.魔法属性], 技能.名称);
    }
    // Update is called once per frame
    void Update()
    {
        if (移动)
        {
            if (transform.GetComponent<RectTransform>().anchoredPosition!=Vector2.zero)
            {
                transform.GetComponent<RectTransform>().anchoredPosition =Vector2.MoveTowards(transform.GetComponent<RectTransform>().anchoredPosition,Vector2.zero,300* Time.deltaTime);
            }
            else
            {
                if (transform.parent.Find("队伍兵种(Clone)")!=null)
                {
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().计算是否受伤(技能.战斗力);
                }
                if (transform.parent.Find("冰墙(Clone)")!=null)
                {
                    transform.parent.Find("冰墙(Clone)").GetComponent<冰墙>().扣血();
                }
                Destroy(gameObject);
            }
        }

    }
}
