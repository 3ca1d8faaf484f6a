/*
 * Enlarges smelter output: a Harmony prefix on Smelter.Spawn raises each non-wood stack before it
 * spawns, using either a configured multiplier or the connected peer count.
 */
using BepInEx;
using HarmonyLib;

namespace ValheimMoreIngots
{
    [BepInPlugin("com.rennevex.valheim.moreingots", "Rennevex's More Ingots", "1.0.2")]
    public class ValheimMOd : BaseUnityPlugin
    {
        public static BepInEx.Configuration.ConfigEntry <int> fixedIngotMultiplier { get; private set; }

        private readonly Harmony harmony = new Harmony("com.rennevex.valheim.moreingots");

        private void Awake()
        {
            // The default of 0 selects peer-count mode, and any positive value switches to
            // multiplying.
            fixedIngotMultiplier = Config.Bind<int>("Rennevexs More Ingots", "Fixed Multiplier", 0, "If you enter a value here, this value wll be used instead of number of connected players.");
            harmony.PatchAll();
        }

        [HarmonyPatch(typeof(Smelter), "Spawn")]
        private class Smelter_Patch
        {
            /// <summary>
            /// Because stack is passed by ref, the changed amount is what the original Spawn
            /// receives.
            /// </summary>
            private static void Prefix(string ore, ref int stack)
            {
                UnityEngine.Debug.Log("Smelter_Patch: " + ore + ", " + stack);
                // Wood output is left unchanged.
                if (ore == "Wood")
                    return;
                var connectedPeers = ZNet.instance.GetConnectedPeers();
                UnityEngine.Debug.Log("Smelter_Patch: connectedPeers = " + connectedPeers.Count);
                // With a multiplier of 2, a stack of 3 becomes 6; with 0 and 3 peers, a stack of 1
                // becomes 4.
                if(fixedIngotMultiplier.Value > 0)
                    stack = stack * fixedIngotMultiplier.Value;
                else
                    stack = stack + connectedPeers.Count;
            }
        }
    }

}
