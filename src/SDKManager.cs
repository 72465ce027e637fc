using UnityEngine;

/// <summary>
/// The game's messages to the player. No ad service is behind it: a toast reaches the player through
/// Debug.Log.
/// </summary>
public class SDKManager
{
    public static SDKManager Instance = new SDKManager();

    public void MakeToast(string message)
    {
        Debug.Log(message);
    }
}
