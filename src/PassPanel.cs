/*
 * Shows a coin count as text in the child named CoinTxt.
 */
using UnityEngine.UI;

public class PassPanel : BasePanel
{
    public void UpdateCoins(int num)
    {
        transform.Find("CoinTxt").GetComponent<Text>().text = num.ToString();
    }
}
