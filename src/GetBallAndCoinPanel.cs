/// <summary>
/// The reward panel shown before play and challenge levels.
/// </summary>
public class GetBallAndCoinPanel : GetCoinPanel
{
    public static new GetBallAndCoinPanel Instance;

    protected override void Awake()
    {
        Instance = this;
    }
}
