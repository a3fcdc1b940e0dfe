// Stand-in for the Anti-Cheat Toolkit's ObscuredInt: an int kept in memory XOR-ed with a random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes {
    public struct ObscuredInt {
        // System.Random, so the game's seeded UnityEngine.Random sequence is left alone.
        static readonly Random keys = new Random();

        int key;
        int hiddenValue;

        ObscuredInt(int value) {
            key = keys.Next();
            hiddenValue = value ^ key;
        }

        public static implicit operator ObscuredInt(int value) {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value) {
            return value.hiddenValue ^ value.key;
        }

        public override string ToString() {
            return ((int)this).ToString();
        }
    }
}
