// Stand-in for the game, Unity and BepInEx: loads the plug-in as they would, then has a smelter spawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

// Sets the peer count from the first argument, builds the plug-in, then spawns one stack per
// further ore argument.
ZNet.instance.peers.AddRange(Enumerable.Repeat(new object(), int.Parse(args[0])));
new ValheimMoreIngots.ValheimMOd();
foreach (var ore in args.Skip(1))
    new Smelter().Spawn(ore, 1);

public class ZNet
{
    public static ZNet instance = new();
    public List<object> peers = new();

    public List<object> GetConnectedPeers()
    {
        return peers;
    }
}

public class Smelter
{
    public void Spawn(string ore, int stack)
    {
        Console.WriteLine("Smelter spawned " + stack + " of " + ore);
    }
}

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
        }
    }

    public class BaseUnityPlugin
    {
        public Configuration.ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            Config = new Configuration.ConfigFile("BepInEx/config/" + GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg");
            GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile(string path)
    {
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // Ignores the section, unlike BepInEx, which matches a key within its section.
            var line = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).FirstOrDefault(p => p.Length == 2 && p[0].Trim() == key) : null;
            return new ConfigEntry<T> { Value = line == null ? defaultValue : (T)Convert.ChangeType(line[1].Trim(), typeof(T)) };
        }
    }
}
