/// <summary>
/// 야수의 역할.
/// </summary>
public enum eBeastRole
{
	Tank,
	Close,
	Fly,
	Long,
}
