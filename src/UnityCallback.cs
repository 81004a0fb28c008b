/*
 * AndroidJavaProxy implementing the Java interface com.tj.sdk.UnityCallback: Java calls to
 * OnCallback go to the action given in the constructor, and are ignored when it is null.
 */
using UnityEngine;

using System;

public class UnityCallback : AndroidJavaProxy
{
    private Action<string> onCallback;

    public UnityCallback(Action<string> action) : base("com.tj.sdk.UnityCallback")
    {
        onCallback = action;
    }

    public void OnCallback(string data)
    {
        if (onCallback != null)
        {
            onCallback(data);
        }
    }
}
