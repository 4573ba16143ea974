// The sample scenes of the UI add-ons and the wheel, built in code as their scene files would hold them.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;

namespace Start
{
    static class SampleScenes
    {
        /// <summary>
        /// Builds the scene named by scene; ShowState is set only for cooldown and wheel, and a
        /// name not matched below throws ArgumentException.
        /// </summary>
        public static void Build(string scene, Runner runner)
        {
            switch (scene)
            {
                case "example01":
                    // Both examples share one builder and differ only in the scene, view and cell
                    // types passed to it.
                    Example<Example01Scene, Example01ScrollView, Example01ScrollViewCell>();
                    break;
                case "example02":
                    Example<Example02Scene, Example02ScrollView, Example02ScrollViewCell>();
                    break;
                case "cooldown":
                    CooldownButton button = new GameObject("Cooldown").AddComponent<CooldownButton>();
                    button.CooldownTimeout = 2;
                    // The effect sits on its own object and gets the button through its cooldown
                    // field.
                    CooldownEffect_SAUIM effect = new GameObject("SoftMask").AddComponent<CooldownEffect_SAUIM>();
                    effect.cooldown = button;
                    // The lambda looks up SoftMaskScript on the effect's object at each call, so
                    // it reads the current cut-off and not one captured at build time.
                    runner.ShowState = () => new[] { "cut-off: " + Number(effect.GetComponent<SoftMaskScript>().CutOff) };
                    break;
                case "wheel":
                    // The Rigidbody is given in the GameObject constructor, so it exists before
                    // the controller is added.
                    ExampleWheelController wheel = new GameObject("Wheel", typeof(Rigidbody)).AddComponent<ExampleWheelController>();
                    wheel.acceleration = 600;
                    // This renderer sits on the wheel's own object; ShowState reads _MotionAmount
                    // from its material.
                    wheel.motionVectorRenderer = wheel.gameObject.AddComponent<MeshRenderer>();
                    runner.ShowState = () => new[]
                    {
                        "angular speed: " + Number(wheel.GetComponent<Rigidbody>().angularVelocity.magnitude),
                        "motion amount: " + Number(wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"))
                    };
                    break;
                default:
                    throw new ArgumentException("no scene " + scene + " (game, example01, example02, cooldown, wheel)");
            }
        }

        /// <summary>Three decimals; adding 0 turns a negative zero into 0, so a wheel at rest shows 0, not -0.</summary>
        static string Number(float value)
        {
            // For example, 1.23456 rounds to 1.235 and prints "1.235", and 2.5 prints "2.5"
            // because the format drops trailing zeros; the invariant culture keeps the dot as
            // separator.
            return ((float)Math.Round(value, 3) + 0f).ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>A canvas with the fancy scroll view, its position controller and a cell prefab, and the scene script.</summary>
        static void Example<TScene, TView, TCell>() where TScene : MonoBehaviour where TView : MonoBehaviour where TCell : MonoBehaviour
        {
            // The cell comes first because the view takes it as cellBase; the lambda builds a cell
            // with an Animator and a Message text under it.
            GameObject cell = Engine.RegisterPrefab(null, () =>
            {
                TCell c = Make.Node<TCell>("Cell", null);
                Make.Set(c, "animator", c.gameObject.AddComponent<Animator>());
                Make.Set(c, "message", Make.Text("Message", c.transform));
                return c.gameObject;
            });
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            TView view = Make.Node<TView>("ScrollView", canvas.transform);
            Make.Set(view, "scrollPositionController", view.gameObject.AddComponent<ScrollPositionController>());
            Make.Set(view, "cellBase", cell);
            Make.Set(view, "cellContainer", Make.Node("Content", view.transform).transform);
            // The scene script is added last, on its own object, once the view it is given is
            // fully set up.
            Make.Set(new GameObject("Scene").AddComponent<TScene>(), "scrollView", view);
        }
    }
}
