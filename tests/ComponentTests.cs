/*
 * Builds single game components by hand inside the loaded example01 scene and checks what they do
 * to transforms, materials, colliders, shader globals and the log as frames pass. Each test opens
 * a Play through Scene and creates objects with Add. It wires public fields directly and private
 * ones through Set, then steps the runner a counted number of frames. Results are checked with the
 * Near distance tolerance or the Turned angle tolerance. The expected numbers fit 60 frames to a
 * second of game time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The components and members that no game job reaches, each built in a loaded sample scene.</summary>
    public class ComponentTests
    {
        /// <summary>
        /// Parents with worldPositionStays false, so local position, rotation and scale set
        /// afterwards are relative to the parent; a null parent leaves the object at the scene
        /// root.
        /// </summary>
        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static Play Scene()
        {
            return new Play("example01");
        }

        /// <summary>
        /// GetField gives null for a name that does not exist, so a misspelt field name fails here
        /// with a NullReferenceException instead of being skipped.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Vector2 arguments widen to Vector3 with z 0, so the same check serves texture offsets
        /// and anchored positions; the 0.01 distance absorbs float drift from stepping frames.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True((expected - actual).magnitude < 0.01f, "was " + actual);
        }

        /// <summary>
        /// Compares the world rotation by angle, so any Euler form of the same orientation passes
        /// within a tenth of a degree.
        /// </summary>
        static void Turned(Quaternion expected, Component actual)
        {
            Assert.True(Quaternion.Angle(expected, actual.transform.rotation) < 0.1f, "was " + actual.transform.eulerAngles);
        }

        /// <summary>
        /// Returns the three globals in a fixed order so a test can compare all of them with one
        /// array.
        /// </summary>
        static object[] Globals()
        {
            return new[] { Shader.globals["_Dist"], Shader.globals["_PlayerDist"], Shader.globals["_QOffset"] };
        }

        /// <summary>
        /// Builds an indicator that shrinks from size 2 to size 1, with the target and the three
        /// base sprites as its children so they go with it when it is destroyed.
        /// </summary>
        static TapIndicator Indicator()
        {
            TapIndicator indicator = Add<TapIndicator>("Indicator");
            Transform t = indicator.transform;
            indicator.startSize = 2;
            indicator.endSize = 1;
            indicator.target = Add<SpriteRenderer>("Target", t).gameObject;
            indicator.indicatorBaseOk = Add<SpriteRenderer>("Ok", t);
            indicator.indicatorBaseFailInner = Add<SpriteRenderer>("Inner", t);
            indicator.indicatorBaseFailOuter = Add<SpriteRenderer>("Outer", t);
            return indicator;
        }

        [Fact]
        public void TapIndicatorShrinksToTheTapThenGoes()
        {
            using (var play = Scene())
            {
                TapIndicator indicator = Indicator();
                // With progress 0.5 the Ok base is expected midway between start size 2 and end
                // size 1, which is 1.5; the outer fail base takes the start size and the inner one
                // the end size.
                indicator.Animate(1, 0.5f);
                Near(Vector3.one * 1.5f, indicator.indicatorBaseOk.transform.localScale);
                Near(Vector3.one * 2, indicator.indicatorBaseFailOuter.transform.localScale);
                Near(Vector3.one, indicator.indicatorBaseFailInner.transform.localScale);
                // 30 frames are half of the one-second animation, so the target has gone from 2
                // halfway to 1; after 65 frames in all it has reached the end size.
                play.Runner.Frames(30);
                Near(Vector3.one * 1.5f, indicator.target.transform.localScale);
                play.Runner.Frames(35);
                Near(Vector3.one, indicator.target.transform.localScale);
                // A destroyed Unity object compares equal to null, so the check shows the
                // indicator still exists at 65 frames and is removed by 77.
                Assert.True(indicator != null);
                play.Runner.Frames(12);
                Assert.True(indicator == null);
            }
        }

        [Fact]
        public void TapIndicatorShowsTheOutcomeForAFifthOfASecond()
        {
            using (var play = Scene())
            {
                TapIndicator hit = Indicator(), miss = Indicator();
                hit.Animate(1, 0.5f);
                // Six frames into the shrink, one indicator is marked a hit and a fresh one a
                // miss.
                play.Runner.Frames(6);
                hit.ShowSuccess();
                miss.ShowFailure();
                // The scale is recorded so the test can check that showing the outcome stops the
                // shrinking: six frames later it has not moved.
                Vector3 scale = hit.target.transform.localScale;
                Assert.Equal(Color.green, hit.target.GetComponent<SpriteRenderer>().color);
                Assert.Equal(Color.red, miss.target.GetComponent<SpriteRenderer>().color);
                play.Runner.Frames(6);
                Assert.True(hit != null && miss != null);
                Near(scale, hit.target.transform.localScale);
                // After 6 plus 8 frames, past the 12 frames of a fifth of a second, both
                // indicators are gone.
                play.Runner.Frames(8);
                Assert.True(hit == null && miss == null);
            }
        }

        [Fact]
        public void SkyTextureMovesDownOneOverTheTime()
        {
            using (var play = Scene())
            {
                GameSkyAnimator sky = Add<GameSkyAnimator>("Sky");
                sky.target = sky.gameObject.AddComponent<MeshRenderer>();
                sky.target.material.mainTextureOffset = new Vector2(0.3f, 0.2f);
                // Animate is static and reaches the animator created above without a reference to
                // it. Over 2 seconds the y offset falls by 1 from 0.2: after 60 frames, half the
                // time, it is at -0.3. After 150 frames, past the end, it has stopped at -0.8,
                // while x stays at 0.3.
                GameSkyAnimator.Animate(2);
                play.Runner.Frames(60);
                Near(new Vector2(0.3f, -0.3f), sky.target.material.mainTextureOffset);
                play.Runner.Frames(90);
                Near(new Vector2(0.3f, -0.8f), sky.target.material.mainTextureOffset);
            }
        }

        [Fact]
        public void MeasurePutsTheRenderersBoundsIntoTheCollider()
        {
            using (var play = Scene())
            {
                GameObjectMeasure measure = Add<GameObjectMeasure>("Measure");
                measure.calculateRealBounds = true;
                measure.boxCollider = measure.gameObject.AddComponent<BoxCollider>();
                measure.transform.localScale = Vector3.one * 2;
                measure.transform.position = new Vector3(10, 0, 0);
                Add<MeshRenderer>("Left", measure.transform).transform.localPosition = new Vector3(-1, 0, 0);
                Transform right = Add<MeshRenderer>("Right", measure.transform).transform;
                right.localPosition = new Vector3(4, 0, 0);
                right.localScale = Vector3.one * 2;
                // After one frame the collider holds the renderers' bounds in the measured
                // object's own space. The expected values treat each renderer as a cube one unit
                // across times its world scale. Left sits at world x 8, spanning 7 to 9, and Right
                // at 18 with world scale 4, spanning 16 to 20. Their union, 7 to 20, is 13 wide
                // around 13.5. Taken relative to x 10 and divided by the scale of 2, that gives
                // center 1.75 and size 6.5, and the height of 4 gives 2.
                play.Runner.Frames(1);
                Near(new Vector3(1.75f, 0, 0), measure.boxCollider.center);
                Near(new Vector3(6.5f, 2, 2), measure.boxCollider.size);
            }
        }

        [Fact]
        public void ScrollToSelectionStartsEachSelectionFromWhereTheContentIs()
        {
            using (var play = Scene())
            {
                var view = new GameObject("View", typeof(RectTransform));
                ((RectTransform)view.transform).sizeDelta = new Vector2(100, 400);
                var content = new GameObject("Content", typeof(RectTransform));
                content.transform.SetParent(view.transform, false);
                ((RectTransform)content.transform).sizeDelta = new Vector2(100, 1000);
                ScrollRect scroll = view.AddComponent<ScrollRect>();
                scroll.content = (RectTransform)content.transform;
                UIScrollToSelection toSelection = view.AddComponent<UIScrollToSelection>();
                Set(toSelection, "m_RectTransform", view.transform);
                var far = new GameObject("Far", typeof(RectTransform));
                far.transform.SetParent(content.transform, false);
                far.transform.localPosition = new Vector3(0, -500, 0);
                var near = new GameObject("Near", typeof(RectTransform));
                near.transform.SetParent(content.transform, false);
                near.transform.localPosition = new Vector3(0, -100, 0);

                // The component stays enabled until the scroll has arrived, so each wait ends when
                // it disables itself.
                toSelection.SelectGameObject(far, 0);
                play.Until(() => !toSelection.enabled);
                Assert.Equal(0.75f, scroll.normalizedPosition.y, 3);
                // The second selection starts from 0.75, where the first left the content: one
                // frame in, the position is still between 0.75 and 0.76, not reset to the top, and
                // it then settles near 0.9167 for the nearer item.
                toSelection.SelectGameObject(near, 0);
                play.Runner.Frames(1);
                Assert.InRange(scroll.normalizedPosition.y, 0.75f, 0.76f);
                play.Until(() => !toSelection.enabled);
                Assert.Equal(0.9167f, scroll.normalizedPosition.y, 3);
            }
        }

        [Fact]
        public void TestSerializationLogsThePlaceholderMissionAsJson()
        {
            using (var play = Scene())
            {
                Add<TestSerialization>("Test");
                // Within 0.02 seconds the component logs the mission as indented JSON with an id
                // of 36 hex digits and dashes and an empty levels array.
                Assert.Matches("\"objectId\": \"[0-9a-f-]{36}\",[^}]+\"levels\": \\[\\],", play.Run("wait 0.02"));
            }
        }

        [Fact]
        public void CreateDummyDataFillsPlaceholders()
        {
            // No scene is opened, since dummy data is filled on plain objects made with new.
            var level = new LevelProperties();
            level.CreateDummyData();
            Assert.Equal("LEVEL_X_Y", level.name);
            Assert.InRange(level.loseTimeLimit, 0, 1000);
            Assert.InRange(level.winTimeLimit, 0, 1000);
            Assert.NotNull(Assert.Single(level.enemies));
            var attack = new AttackProperties();
            attack.CreateDummyData();
            // Assert.Equal compares arrays element by element, so the shoot curves must be exactly
            // two default entries.
            Assert.Equal(new CurveProperties[2], attack.shoot.curves);
            var tap = new TapProperties();
            tap.CreateDummyData();
            Assert.Equal(new Vector2(0.5f, 0.3f), tap.tapPointPosition.value);
            Assert.Equal(new Vector2(0.2f, 0.2f), tap.tapPointPosition.variance);
            Assert.Equal(0.5f, tap.tapTimeWindow.value);
            Assert.Equal(1f, tap.tapShowLocationTime.value);
        }

        [Fact]
        public void EditingNamesShowTheLevelsBackgroundAndEnemy()
        {
            using (var play = Scene())
            {
                // Adding the configuration component gives it enemies, and the first one's
                // objectId serves as the template the level points to.
                EnemyProperties enemy = Add<GameConfiguration>("Configuration").enemiesConfiguration.enemies[0];
                var level = new LevelProperties { name = "L1", backgroundAsset = "Park" };
                // Before any enemy is set, the name is followed only by the background asset in
                // upper case.
                Assert.Equal("L1; bg: PARK", level.GetEditingName());
                level.enemies = new[] { new EnemyProperties { templateObjectId = enemy.objectId } };
                // The enemy template is looked up by its objectId and its name is appended in
                // upper case.
                Assert.Equal("L1; bg: PARK; enemy: " + enemy.name.ToUpper(), level.GetEditingName());
                Assert.Equal("Attack", new AttackProperties { name = "Attack" }.GetEditingName());
            }
        }

        [Fact]
        public void CharactersFaceTheCameraOnTheChosenAxesAndTheShadowFollowsTheBall()
        {
            using (var play = Scene())
            {
                // Tagging it MainCamera makes it Camera.main in Unity.
                var camera = new GameObject("Camera", typeof(Camera));
                camera.tag = "MainCamera";
                camera.transform.rotation = Quaternion.Euler(30, 40, 0);
                FaceCamera all = Add<FaceCamera>("All"), onlyY = Add<FaceCamera>("OnlyY");
                all.x = all.y = all.z = true;
                onlyY.y = true;
                onlyY.transform.rotation = Quaternion.Euler(10, 0, 20);
                Transform ball = new GameObject("Ball").transform;
                ball.position = new Vector3(2, 3, 4);
                BallShadow shadow = Add<BallShadow>("Shadow", ball);
                shadow.rotator = new GameObject("Rotator").transform;
                shadow.rotator.rotation = Quaternion.Euler(0, 0, 30);
                play.Runner.Frames(1);
                // With all three axes the component copies the camera's rotation. With only y, the
                // object keeps its own x of 10 and z of 20 and takes the camera's y of 40.
                Turned(Quaternion.Euler(30, 40, 0), all);
                Turned(Quaternion.Euler(10, 40, 20), onlyY);
                // The shadow drops from the ball at (2, 3, 4) to y 0 and turns about y by the
                // negative of the rotator's 30 degrees about z. At a ball height of 3 it is
                // expected at scale 0.625.
                Near(new Vector3(2, 0, 4), shadow.transform.position);
                Turned(Quaternion.Euler(0, -30, 0), shadow);
                Near(Vector3.one * 0.625f, shadow.transform.localScale);
            }
        }

        [Fact]
        public void RotationAndOscillationFollowTheirClocks()
        {
            using (var play = Scene())
            {
                RotateAxis world = Add<RotateAxis>("World"), local = Add<RotateAxis>("Local");
                local.local = true;
                foreach (RotateAxis r in new[] { world, local })
                {
                    // Both turn about y at 90 a second, starting from the same 90 degrees about x.
                    r.axis = new Vector3(0, 90, 0);
                    r.transform.rotation = Quaternion.Euler(90, 0, 0);
                }
                var pulsing = new GameObject("Oscillate");
                pulsing.transform.localScale = Vector3.one * 2;
                OscillateScale oscillate = pulsing.AddComponent<OscillateScale>();
                oscillate.amplitude = 0.5f;
                // At 30 frames the scale is the base 2 minus the amplitude 0.5. At 60 frames it is
                // the base plus the amplitude, and Reset brings it back to the base.
                play.Runner.Frames(30);
                Near(Vector3.one * 1.5f, pulsing.transform.localScale);
                play.Runner.Frames(30);
                Near(Vector3.one * 2.5f, pulsing.transform.localScale);
                oscillate.Reset();
                Near(Vector3.one * 2, pulsing.transform.localScale);
                // The 30 paused frames add no rotation, so the 60 unpaused frames at 90 a second
                // give exactly 90 degrees.
                TimeManager.PauseGameTime();
                play.Runner.Frames(30);
                TimeManager.UnPauseGameTime();
                // The world turn multiplies on the left, about the fixed world y axis, and the
                // local turn on the right, about the object's own y, so the two end in different
                // orientations.
                Turned(Quaternion.Euler(0, 90, 0) * Quaternion.Euler(90, 0, 0), world);
                Turned(Quaternion.Euler(90, 0, 0) * Quaternion.Euler(0, 90, 0), local);
            }
        }

        [Fact]
        public void CurveShaderValuesSetTheGlobalsOrNeutralOnes()
        {
            using (var play = Scene())
            {
                CurveShaderValues curve = Add<CurveShaderValues>("Camera");
                curve.enable = true;
                curve.distance = 7;
                curve.curveParameters = new Vector3(1, 2, 3);
                play.Runner.Frames(1);
                // While the component is enabled, both distance globals take the distance and
                // _QOffset takes the curve parameters with w 0; disabled, it writes the neutral 1,
                // 1 and zero.
                Assert.Equal(new object[] { 7f, 7f, new Vector4(1, 2, 3, 0) }, Globals());
                curve.enable = false;
                play.Runner.Frames(1);
                Assert.Equal(new object[] { 1f, 1f, Vector4.zero }, Globals());
            }
        }

        [Fact]
        public void AppearAndFadeTweenBetweenShownAndHidden()
        {
            using (var play = Scene())
            {
                var panel = new GameObject("Panel", typeof(RectTransform));
                var rt = (RectTransform)panel.transform;
                rt.anchoredPosition = new Vector2(10, 20);
                // The panel stays inactive while the animator is added and its private hidden
                // position and scale are set, so both are in place when it activates.
                panel.SetActive(false);
                AppearAnim appear = panel.AddComponent<AppearAnim>();
                Set(appear, "hiddenPos", new Vector2(0, -100));
                Set(appear, "hiddenScale", Vector3.zero);
                panel.SetActive(true);
                FadeAnim fade = panel.AddComponent<FadeAnim>();
                appear.Show();
                // hiddenPos acts as an offset from the anchored position held at activation: (10,
                // 20) plus (0, -100) gives (10, -80). Show starts from there at scale zero.
                Near(new Vector2(10, -80), rt.anchoredPosition);
                Near(Vector3.zero, rt.localScale);
                // 31 frames cover the show tween back to (10, 20) and scale one.
                play.Runner.Frames(31);
                Near(new Vector2(10, 20), rt.anchoredPosition);
                Near(Vector3.one, rt.localScale);
                appear.Hide();
                fade.Hide();
                // 61 frames cover both the hide slide and the fade of the panel's Image to alpha
                // 0.
                play.Runner.Frames(61);
                Near(new Vector2(10, -80), rt.anchoredPosition);
                Assert.Equal(0, panel.GetComponent<Image>().color.a);
                // ShowInstant jumps straight back without stepping frames, while the fade back to
                // full alpha needs its own 61 frames.
                appear.ShowInstant();
                Near(new Vector2(10, 20), rt.anchoredPosition);
                fade.Show();
                play.Runner.Frames(61);
                Assert.Equal(1, panel.GetComponent<Image>().color.a);
            }
        }

        [Fact]
        public void PlayFxOnTapPlaysItsClipWhenTheButtonIsClicked()
        {
            using (var play = Scene())
            {
                // One AudioSource serves as the fx, music and ambient channel alike.
                AudioManager audio = Add<AudioManager>("Audio");
                audio.fx = audio.music = audio.ambient = audio.gameObject.AddComponent<AudioSource>();
                PlayFxOnTap tap = Add<PlayFxOnTap>("Button");
                tap.clip = FxClip.SpecialHit;
                // One frame runs before the press, and the click is expected to play the chosen
                // clip once through the audio manager.
                play.Runner.Frames(1);
                tap.GetComponent<Button>().Press();
                Assert.Contains("Audio plays SpecialHit once", play.Output);
            }
        }
    }
}
