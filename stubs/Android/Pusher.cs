// Stand-in for the local notification plugin com.mobshootnotifier.Pusher: keeps and prints scheduled notifications.
using System.Collections.Generic;
using UnityEngine;

namespace com.mobshootnotifier {
    public class Pusher {
        public class Notification {
            public string name, title, label;
            public int seconds, autoCallOverSeconds;
            // Time.realtimeSinceStartup at which it is due.
            public float due;

            public override string ToString() {
                return name + " \"" + title + "\" \"" + label + "\" in " + seconds + " s (due at " + due.ToString("0.0") + " s), auto call " + autoCallOverSeconds + " s";
            }
        }

        // One list for the process: the game makes a single Pusher.
        public static List<Notification> scheduled = new List<Notification>();

        public void Schedule(int seconds, string name, string title, string label, int autoCallOverSeconds) {
            Notification n = new Notification { name = name, title = title, label = label, seconds = seconds, autoCallOverSeconds = autoCallOverSeconds, due = Time.realtimeSinceStartup + seconds };
            scheduled.Add(n);
            Debug.Log("Pusher scheduled: " + n);
        }

        public void ClearNotification() {
            Debug.Log("Pusher cleared " + scheduled.Count + " notification(s)");
            scheduled.Clear();
        }
    }
}
