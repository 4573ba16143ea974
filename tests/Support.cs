using System;
using System.IO;
using System.Reflection;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A scene loaded by the start, in the repository root (for Assets/), with PlayerPrefs in a fresh file and
    /// everything printed captured. Dispose restores the console and removes the prefs.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly Runner Runner = new Runner();
        public readonly string PrefsPath;
        readonly bool ownPrefs;
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        public Play(string scene = "game", string prefsPath = null)
        {
            Directory.SetCurrentDirectory(RepositoryRoot());
            ownPrefs = prefsPath == null;
            PrefsPath = prefsPath ?? NewPrefsPath();
            Environment.SetEnvironmentVariable("PLAYERPREFS", PrefsPath);
            ResetScriptStatics();
            Console.SetOut(output);
            Scenes.Load(scene, Runner);
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                Runner.Execute(command);
            }
            return output.ToString().Substring(from);
        }

        public string Output { get { return output.ToString(); } }

        public T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
        public void Until(Func<bool> condition, float seconds = 10)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < seconds * 60, "timed out waiting");
                Runner.Frames(1);
            }
        }

        /// <summary>Waits for the enemy's shot to come into the tap window (shown for less than 'left' seconds), then taps.</summary>
        public string TapInWindow(float left = 0.35f)
        {
            Until(() => Find<GameManager>().turnState == TurnState.none && Find<GameManager>().gameState == GameState.playing
                && !TimeManager.IsGamePaused && Field<float>(Find<GameManager>(), "showIndicatorTime") < left);
            return Run("tap");
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>The scripts' own statics outlive a scene; a new run of the start would begin without them.</summary>
        static void ResetScriptStatics()
        {
            TimeManager.UnPauseGameTime();
            TimeManager.UnPauseUITime();
            TimeManager.ResetGameTime();
            TimeManager.ResetUiTime();
            UserInventory.currentProCupOverride = null;
            typeof(ResourcesManager).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            typeof(BackDetector).GetField("stack", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Collections.Generic.Stack<BackDetector>());
        }

        public static string RepositoryRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Assets")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Engine.Reset();
            if (ownPrefs)
            {
                File.Delete(PrefsPath);
            }
        }

        public static string NewPrefsPath()
        {
            return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        }
    }
}
