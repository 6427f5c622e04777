/// <summary>
/// An enemy on the board; it moves and fights with 小兵战斗's Update.
/// </summary>
public class 敌人小兵 : 小兵战斗
{
}
