using UnityEngine;

/// <summary>
/// The field page; the cake button opens the field recruit.
/// </summary>
public class 出征 : MonoBehaviour
{
    public GameObject 蛋糕按钮;
}
