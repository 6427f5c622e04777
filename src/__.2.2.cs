/*
 * Button object that removes itself: a click destroys it at once, otherwise Update adds frame time
 * and destroys it after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class 黑条 : MonoBehaviour
{
    public float 时间;
    //按下后隐藏   顶部太黑，阻挡其他小兵的铭牌
    void Start()
    {
        时间=0;
        GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
    }
    void Update()
    {
       if (时间<3)
        {
            时间+=Time.deltaTime;
        }
       else
        {
            Destroy(gameObject);
        }
    }
}
