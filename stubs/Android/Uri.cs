// Stand-in for the device's android.net.Uri, reached through AndroidJavaClass: keeps the parsed string.
namespace android.net {
    public class Uri {
        public string uriString;

        public static Uri parse(string s) {
            return new Uri { uriString = s };
        }

        public override string ToString() {
            return uriString;
        }
    }
}
