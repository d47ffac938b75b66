using System;
using System.Collections.Generic;
using System.IO;
using Player;
using StandIn;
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
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME");

        protected TestHost()
        {
            Home = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Directory.CreateDirectory(Path.Combine(Home, "Pictures"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Host.Reset();
            Commands = new Commands(new LineWriter(Output));
            Host.ExceptionHandler = e => throw new Exception("script threw", e);
        }

        protected string Documents => Path.Combine(Home, "Documents");
        protected string Pictures => Path.Combine(Home, "Pictures");

        /// <summary>Builds scene <paramref name="scene"/> through the Player's builders and runs its first frame.</summary>
        protected void Start(int scene = 0) => Commands.Start(scene);
        protected void Run(params string[] lines) { foreach (var l in lines) Commands.Execute(l); }
        protected static GameObject Find(string name) => Host.Named(name) ?? throw new Exception("no object " + name);
        protected static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();

        public void Dispose()
        {
            Host.Reset();
            Environment.SetEnvironmentVariable("HOME", oldHome);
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
