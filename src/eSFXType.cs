/// <summary>
/// Sound effect groups.
/// </summary>
public enum eSFXType
{
    UI,
}
