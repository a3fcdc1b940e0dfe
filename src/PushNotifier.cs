using UnityEngine;

// This script is used to schedule and clear local push notifications through an Android plugin
public static class PushNotifier
{
    private static AndroidJavaObject m_AndroidJavaObject;

    /// <summary>
    /// The plugin object is created once, on first use of any member, and every call goes through
    /// it.
    /// </summary>
    static PushNotifier()
    {
        m_AndroidJavaObject = new AndroidJavaObject("com.mobshootnotifier.Pusher");
    }

    public static void Clear()
    {
        m_AndroidJavaObject.Call("ClearNotification");
    }

    /// <summary>
    /// The arguments reach the plugin's Schedule method by position, so their order and types must
    /// match its signature.
    /// </summary>
    public static void Show(int secondsFromNow, string name, string title, string label, int autoCallOverSeconds = 0)
    {
        m_AndroidJavaObject.Call("Schedule", new object[]
        {
            secondsFromNow,
            name,
            title,
            label,
            autoCallOverSeconds
        });
    }
}
