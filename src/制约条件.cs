/// <summary>
/// The files import it with "using static"; none of them calls a member yet.
/// </summary>
public static class 制约条件
{
}
