using UnityEngine;

/// <summary>
/// The screen-capture hook YYBPay hands to its channel's Java init.
/// </summary>
public class UnityScreenCaptureHelper : AndroidJavaProxy
{
    public UnityScreenCaptureHelper() : base("com.tj.sdk.ScreenCaptureHelper")
    {
    }
}
