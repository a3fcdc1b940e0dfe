// Stand-in for the device's android.content.Intent, reached through AndroidJavaObject: records what it is given.
using System.Collections.Generic;

namespace android.content {
    public class Intent {
        public static readonly string ACTION_VIEW = "android.intent.action.VIEW";
        public static readonly string ACTION_SEND = "android.intent.action.SEND";
        public static readonly string ACTION_CHOOSER = "android.intent.action.CHOOSER";
        public static readonly string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
        public static readonly string EXTRA_TEXT = "android.intent.extra.TEXT";
        public static readonly string EXTRA_STREAM = "android.intent.extra.STREAM";
        public static readonly string EXTRA_INTENT = "android.intent.extra.INTENT";
        public static readonly string EXTRA_TITLE = "android.intent.extra.TITLE";

        public string action;
        public android.net.Uri data;
        public string type;
        public Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent setAction(string action) {
            this.action = action;
            return this;
        }

        /// <summary>
        /// Android's Intent.setData clears any type set before, but this stub keeps both.
        /// </summary>
        public Intent setData(android.net.Uri data) {
            this.data = data;
            return this;
        }

        /// <summary>
        /// Android's setType clears the data; this stub leaves it.
        /// </summary>
        public Intent setType(string type) {
            this.type = type;
            return this;
        }

        public Intent putExtra(string key, object value) {
            extras[key] = value;
            return this;
        }

        // Wraps target so the system asks which app handles it.
        public static Intent createChooser(Intent target, string title) {
            return new Intent().setAction(ACTION_CHOOSER).putExtra(EXTRA_INTENT, target).putExtra(EXTRA_TITLE, title);
        }

        /// <summary>
        /// Prints every extra's key and value, where Android's own text only notes that extras
        /// exist.
        /// </summary>
        public override string ToString() {
            string s = "Intent { act=" + action;
            if (data != null) {
                s += " dat=" + data;
            }
            if (type != null) {
                s += " typ=" + type;
            }
            foreach (KeyValuePair<string, object> extra in extras) {
                s += " " + extra.Key + "=" + extra.Value;
            }
            return s + " }";
        }
    }
}
