// Stand-in for the device's current activity (android.app.Activity via com.unity3d.player.UnityPlayer): prints and keeps started intents.
using System.Collections.Generic;
using UnityEngine;

namespace android.app {
    public class Activity {
        public List<android.content.Intent> started = new List<android.content.Intent>();

        public void startActivity(android.content.Intent intent) {
            started.Add(intent);
            Debug.Log("startActivity: " + intent);
        }
    }
}

namespace com.unity3d.player {
    public class UnityPlayer {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}
