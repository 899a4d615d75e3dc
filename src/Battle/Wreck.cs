/// <summary>
/// A target on the field that beasts shoot at; Battle_Death once it is gone.
/// </summary>
public class Wreck : Pawn
{
}
