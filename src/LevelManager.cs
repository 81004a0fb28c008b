using UnityEngine;

/// <summary>
/// Level progress and skins. Levels are copied from their prefabs into the play area, one at a time.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public bool isTest;
    public GameObject[] levelObjs;
    public GameObject[][] challengeLevelObjs;   //挑战关卡，按套
    public int themeIndex;
    public int themePreviousIndex;
    public int ballIndex;
    public int ballPreviousIndex;
    private GameObject currentLevelObj;

    /// <summary>1-based, saved.</summary>
    public int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("CurrentLevel", 1); }
        set { PlayerPrefs.SetInt("CurrentLevel", value); }
    }

    /// <summary>1-based, saved.</summary>
    public int ChallengeCurLevel2
    {
        get { return PlayerPrefs.GetInt("ChallengeCurLevel2", 1); }
        set { PlayerPrefs.SetInt("ChallengeCurLevel2", value); }
    }

    private void Awake()
    {
        themeIndex = PlayerPrefs.GetInt("ThemeIndex");
        ballIndex = PlayerPrefs.GetInt("BallIndex");
    }

    public void LoadLevel(int index)
    {
        PutLevel(levelObjs[index]);
    }

    /// <summary>set is 1-based, index 0-based.</summary>
    public void LoadChallengeLevel(int set, int index)
    {
        PutLevel(challengeLevelObjs[set - 1][index]);
    }

    private void PutLevel(GameObject levelObj)
    {
        if (currentLevelObj != null)
        {
            Destroy(currentLevelObj);
        }
        currentLevelObj = Instantiate(levelObj, transform);
    }

    public void SetThemeSkin(int index)
    {
        themeIndex = index;
        PlayerPrefs.SetInt("ThemeIndex", index);
        PlayerPrefs.Save();
    }

    /// <summary>Shows a theme for a running trial; the saved theme stays and comes back at its end.</summary>
    public void SetPreviousTheme(int index)
    {
        themeIndex = index;
    }

    public void SetBallSkin(int index)
    {
        ballIndex = index;
        PlayerPrefs.SetInt("BallIndex", index);
        PlayerPrefs.Save();
    }
}
