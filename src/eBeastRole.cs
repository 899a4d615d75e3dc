/// <summary>
/// A beast's role.
/// </summary>
public enum eBeastRole
{
	Tank,
	Close,
	Fly,
	Long,
}
