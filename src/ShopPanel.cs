using UnityEngine.UI;

/// <summary>
/// Skin shop. The theme and ball buttons each hold SelectedImg, UsingImg and CoinImg markers.
/// </summary>
public class ShopPanel : BasePanel
{
    public Button[] themeBtns;
    public Button[] ballBtns;

    public override void OnEnter()
    {
        base.OnEnter();
        UpdateCoins(GameFacade.Instance.coinNum);
    }

    public void UpdateCoins(int num)
    {
        transform.Find("CoinTxt").GetComponent<Text>().text = num.ToString();
    }
}
