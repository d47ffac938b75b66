using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Player;
using StandIn;
using Unity.Services.RemoteConfig;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh program for each test: HOME in a new temporary folder (with Documents and Pictures), the Player's scene builders, its commands.</summary>
    public abstract class TestHost : IDisposable
    {
        protected readonly string Home;
        protected readonly List<string> Output = new();
        protected readonly Commands Commands;
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME"), oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"),
            oldConfigFile = RemoteConfigService.ConfigFile;

        protected TestHost()
        {
            Home = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Directory.CreateDirectory(Path.Combine(Home, "Pictures"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null); // else .NET's MyDocuments may lie outside HOME
            Host.Reset();
            Commands = new Commands(new LineWriter(Output));
            Host.ExceptionHandler = e => throw new Exception("script threw", e);
        }

        protected string Documents => Path.Combine(Home, "Documents");
        protected string Pictures => Path.Combine(Home, "Pictures");
        /// <summary>The folder Menu, NameCheck and XMLManager keep the planners in.</summary>
        protected string DataDir => Path.Combine(Documents, "PW Tools Data");

        /// <summary>Builds scene <paramref name="scene"/> through the Player's builders and runs its first frame.</summary>
        protected void Start(int scene = 0) => Commands.Start(scene);
        protected void Run(params string[] lines) { foreach (var l in lines) Commands.Execute(l); }
        protected static GameObject Find(string name) => Host.Named(name) ?? throw new Exception("no object " + name);
        protected static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
        /// <summary>The names of the object's children, in order, joined by commas.</summary>
        protected static string Names(string parent) => string.Join(",", Find(parent).transform.Cast<Transform>().Select(t => t.name));

        /// <summary>Writes a planner file (.pwt) as the program does, last written <paramref name="minutesAgo"/> minutes ago.</summary>
        protected void Write(string world, object data, int minutesAgo = 0)
        {
            Directory.CreateDirectory(DataDir);
            string file = Path.Combine(DataDir, world + ".pwt");
            using (var fs = File.Create(file)) new BinaryFormatter().Serialize(fs, data);
            File.SetLastWriteTime(file, DateTime.Now.AddMinutes(-minutesAgo));
        }
        protected T Read<T>(string world) { using var fs = File.OpenRead(Path.Combine(DataDir, world + ".pwt")); return (T)new BinaryFormatter().Deserialize(fs); }
        /// <summary>Reads a screenshot that the program writes on a thread of its own: retries while its writer still holds it open, up to 10 s.</summary>
        protected static byte[] ReadWritten(string file)
        {
            byte[] bytes = null;
            System.Threading.SpinWait.SpinUntil(() => { try { bytes = File.ReadAllBytes(file); return true; } catch (IOException) { System.Threading.Thread.Sleep(50); return false; } }, 10000);
            return bytes ?? File.ReadAllBytes(file);
        }

        /// <summary>Picks an item in the planner as a user does: opens its kind in the block menu, clicks its slot, closes the menu.</summary>
        protected void Select(string kind, string item) => Run($"click \"{kind} Button\"", "wait 0.6", $"click \"Block Slots/{item}\"", $"click \"{kind} Button\"");
        /// <summary>The placed blocks, sorted: name@x,y, with <paramref name="full"/> also z, type, layer, sorting order, sprite and alpha.</summary>
        protected static string Placed(bool full = false) => string.Join(" | ", Find("Block Placement").transform.Cast<Transform>().Select(t =>
        {
            var r = t.GetComponent<SpriteRenderer>();
            return $"{t.name}@{t.position.x},{t.position.y}" + (full ? $",{t.position.z} {t.GetComponent<BlockSystem>().item.type} layer {t.gameObject.layer} order {r.sortingOrder} {r.sprite?.name} {r.color.a}" : "");
        }).OrderBy(s => s));

        public void Dispose()
        {
            Host.Reset();
            Environment.SetEnvironmentVariable("HOME", oldHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            RemoteConfigService.ConfigFile = oldConfigFile;
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }

        sealed class LineWriter : StringWriter
        {
            readonly List<string> lines;
            public LineWriter(List<string> lines) { this.lines = lines; }
            public override void WriteLine(string value) => lines.Add(value);
        }
    }
}
