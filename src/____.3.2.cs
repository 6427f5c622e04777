/*
 * Curse label: after 更新属性 starts it, Update moves it to anchored zero at 300 units per second,
 * then applies the skill's 降低战斗力 value to the sibling 队伍兵种(Clone) when present, and removes
 * itself. Until 更新属性 is called, 移动 stays false and the label does not move.
 */
using UnityEngine;
using UnityEngine.UI;

public class 诅咒文字 : MonoBehaviour
{
    public 技能 技能;
    public bool 移动;
    public void 更新属性(技能 技能)
    {
        
        this.技能 = 技能;
        移动=true;
        transform.GetComponent<Text>().text = string.Format("<color='{0}'>{1}</color>", "#00f6ff", 技能.名称);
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
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().获得减战力状态(技能.降低战斗力);
                }
                Destroy(gameObject);
            }
        }

    }
}
