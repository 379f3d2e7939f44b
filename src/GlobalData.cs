public class GlobalData
{
	public static readonly int DefaultArm = 26;
	/// <summary>
	/// GameStatusSortie caps area wrecks at BossId + 3.
	/// </summary>
	public static readonly int BossId = 12;
}
