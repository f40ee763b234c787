/*
 * Static random-number helpers that take a player id.
 */
using System;
using System.Collections.Generic;

namespace Service {
    public static class RandomService {
        private static Dictionary<int, int> playerSeedDict;
        private static Dictionary<int, Random> playerRand;

        public static int RandomSeed() {
            return 0;
        }

        public static void UpdateSeed(int photonId, int seed) {
        }

        /// <summary>
        /// The id is ignored; the value comes from Unity's shared generator, between 0 and 1
        /// inclusive.
        /// </summary>
        public static double NextDouble(int photonId) {
            return UnityEngine.Random.value;
        }
    }
}
