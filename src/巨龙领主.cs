/// <summary>
/// The dragon lord in enemy slot 2; it fights with 小兵战斗's Update.
/// </summary>
public class 巨龙领主 : 小兵战斗
{
}
