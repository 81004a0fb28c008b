using UnityEngine;
using Xunit;
using static Play;

public class MainGameTests
{
    [Fact]
    public void M1_MainMenuShowsCoinsGiftChallengeAndTheDailyPanel()
    {
        Start(() =>
        {
            PlayerPrefs.SetInt("CoinNum", 120);
            PlayerPrefs.SetInt("IsOpenChallenge", 1);
        });
        Assert.Equal("120", Text("Canvas/MainPanel/Top/CoinTxt"));
        Assert.True(Shown("Canvas/MainPanel/ChallengeBtn"));
        Assert.True(Shown("Canvas/MainPanel/DailyPanel"));
        Assert.True(Get<RectTransform>("Canvas/MainPanel/Top/GiftBtn").anchoredPosition.x < 0);
        Do("wait 0.5");
        Assert.Equal(103f, Get<RectTransform>("Canvas/MainPanel/Top/GiftBtn").anchoredPosition.x, 1);
    }
}
