// Stand-in for the I2 Localization plugin's ScriptLocalization: English texts from Resources/I2Languages.csv.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc {
    public static class ScriptLocalization {
        static Dictionary<string, string> texts;

        /// <summary>
        /// The file is read on first use: a "Term,English" header, then one term per line, split on
        /// the first comma. An unknown term comes back as the term itself.
        /// </summary>
        public static string Get(string term) {
            if (texts == null) {
                texts = new Dictionary<string, string>();
                string[] lines = Resources.Load<TextAsset>("I2Languages").text.Split('\n');
                for (int i = 1; i < lines.Length; i++) {
                    int comma = lines[i].IndexOf(',');
                    if (comma > 0) {
                        texts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1).TrimEnd('\r');
                    }
                }
            }
            string text;
            return texts.TryGetValue(term, out text) ? text : term;
        }
    }
}
