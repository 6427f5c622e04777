/*
 * Animates an attack label. After 更新属性 sets 移动, Update slides the label to its anchor, then
 * applies 计算是否受伤 to a sibling unit and 扣血 to any sibling 冰墙, and destroys itself.
 */
using UnityEngine;

public class 普攻文字 : MonoBehaviour
{
    public string 名称;
    public int 战斗力;
    public bool 移动;
    //更新文字与数值
    public void 更新属性(string str,int zdl)
    {
        名称 = str;
        战斗力 = zdl;
        移动 = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (移动)
        {
            // MoveTowards returns exactly zero once within one step, so this test does end the
            // slide. At 300 units per second, a label 150 away arrives in 0.5 s.
            if (transform.GetComponent<RectTransform>().anchoredPosition != Vector2.zero)
            {
                transform.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(transform.GetComponent<RectTransform>().anchoredPosition, Vector2.zero, 300 * Time.deltaTime);
            }
            else
            {
                if (transform.parent.Find("队伍兵种(Clone)") != null)
                {
                    transform.parent.Find("队伍兵种(Clone)").GetComponent<小兵战斗>().计算是否受伤(战斗力);
                }

                if (transform.parent.Find("冰墙(Clone)") != null)
                {
                    transform.parent.Find("冰墙(Clone)").GetComponent<冰墙>().扣血();
                }
                Destroy(gameObject);
            }
        }
        

    }
}
