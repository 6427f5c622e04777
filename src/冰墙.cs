using UnityEngine;

/// <summary>
/// An ice wall on the board: each blow takes one point, and it breaks at 0.
/// </summary>
public class 冰墙 : MonoBehaviour
{
    public int 血量;

    public void 扣血()
    {
        血量--;
        if (血量 <= 0)
        {
            Destroy(gameObject);
        }
    }
}
