/// <summary>
/// Effects over the whole battle. The support-fire shield makes every beast invincible and shows
/// its shield on each live beast.
/// </summary>
public class InGameAffect
{
    public static InGameAffect Instance { get; private set; } = new InGameAffect();

    private bool m_bInvincibility;

    public bool IsInvincibility()
    {
        return m_bInvincibility;
    }

    public void SetInvincibility(bool isOn)
    {
        m_bInvincibility = isOn;
        foreach (Beast beast in GameHost.BattleBeastGenerator.Finder.FindAliveBeasts())
        {
            beast.Invincibility(isOn);
        }
    }
}
