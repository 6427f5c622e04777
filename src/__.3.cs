/*
 * Creates one shared T with new T() on the first read of 单例, then returns that same instance.
 */
using UnityEngine;
using Random = System.Random;
using UnityEngine.UI;
using static 制约条件;
public class 单例模式<T> where T : new()
{
    private static T _单例;
    public static T 单例
    {
        get
        {
            if (_单例 == null)
            {
                _单例 = new T();
            }
            return _单例;
        }
    }
}
