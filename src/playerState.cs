/// <summary>
/// Integer codes for the hero's state: 0 active, -3 locked.
/// </summary>
public static class playerState
{
	public const int m_Active = 0;
	public const int m_Locked = -3;
}
