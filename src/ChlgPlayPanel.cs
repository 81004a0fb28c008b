public enum ChallengeType
{
    hithead,    //击中头
}

/// <summary>
/// The challenge level screen.
/// </summary>
public class ChlgPlayPanel : PlayPanel
{
    public ChallengeType challengeType;
}
