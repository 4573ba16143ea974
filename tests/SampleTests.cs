/*
 * Loads the sample scenes through Play and reads numbers back from the text that "show" prints. It
 * checks the scroll view cells, the cooldown cut-off, the wheel's clamped motion amount and
 * MaterialFactory's per-shader cache. Value takes the last matching "name: value" line, so it
 * reads the newest state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

namespace Tests
{
    /// <summary>The sample scenes, played through the start, and MaterialFactory.</summary>
    public class SampleTests
    {
        /// <summary>
        /// Both example scenes must list exactly Cell 0 to Cell 19, in this order.
        /// </summary>
        [Theory]
        [InlineData("example01")]
        [InlineData("example02")]
        public void ScrollViewShowsTwentyCells(string scene)
        {
            using (var play = new Play(scene))
            {
                // Keeps only the Message lines and takes the text after the first ": " as the
                // cell's content.
                string[] cells = play.Run("wait 0.1", "show").Split('\n').Where(l => l.Contains("/Message: "))
                    .Select(l => l.Substring(l.IndexOf(": ") + 2).Trim()).ToArray();
                Assert.Equal(Enumerable.Range(0, 20).Select(i => "Cell " + i), cells);
            }
        }

        [Fact]
        public void CutOffFollowsTheCooldownAndStaysAtOne()
        {
            using (var play = new Play("cooldown"))
            {
                // The cut-off rises by 0.5 over one second, then holds at 1 in the following
                // seconds.
                float start = Value(play.Run("show"), "cut-off");
                float second = Value(play.Run("wait 1", "show"), "cut-off");
                Assert.Equal(0.5f, second - start, 2);
                Assert.Equal(1f, Value(play.Run("wait 1", "show"), "cut-off"));
                Assert.Equal(1f, Value(play.Run("wait 1", "show"), "cut-off"));
            }
        }

        [Fact]
        public void UpArrowSpinsTheWheelAndTheMotionAmountIsClamped()
        {
            using (var play = new Play("wheel"))
            {
                // One UpArrow press gives a motion amount of 0.1. After three more presses, the
                // angular speed is over three times as high, but the motion amount stops at 0.25.
                string once = play.Run("key UpArrow", "show");
                Assert.Equal(0.1f, Value(once, "motion amount"), 3);
                string more = play.Run("key UpArrow", "key UpArrow", "key UpArrow", "show");
                Assert.True(Value(more, "angular speed") > 3 * Value(once, "angular speed"));
                Assert.Equal(0.25f, Value(more, "motion amount"));
            }
        }

        [Fact]
        public void MaterialFactoryKeepsOneMaterialPerShaderUntilDisposed()
        {
            using (var play = new Play("example01"))
            {
                // The shaders are registered so the factory can find them by name, while the
                // unregistered Missing one makes Get throw.
                Shader.Register("Hidden/Post FX/Bloom");
                Shader.Register("Hidden/Post FX/Uber");
                var factory = new MaterialFactory();
                Material bloom = factory.Get("Hidden/Post FX/Bloom");
                Material uber = factory.Get("Hidden/Post FX/Uber");
                // A second Get for the same shader returns the cached material, which is named
                // after the shader.
                Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
                Assert.NotSame(bloom, uber);
                Assert.Equal("PostFX - Bloom", bloom.name);
                Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));
                factory.Dispose();
                // One frame runs before the check, so materials destroyed by Dispose compare equal
                // to null.
                play.Runner.Frames(1);
                Assert.True(bloom == null && uber == null);
            }
        }

        /// <summary>The number on the last 'name: value' line of what 'show' printed.</summary>
        static float Value(string shown, string name)
        {
            // Last is used so that, when several lines carry the name, the latest one wins.
            // Parsing with the invariant culture expects a dot as the decimal point, whatever the
            // machine's culture.
            string line = shown.Split('\n').Last(l => l.StartsWith(name + ": "));
            return float.Parse(line.Substring(name.Length + 2), CultureInfo.InvariantCulture);
        }
    }
}
