/*
 * Tests movers that read keys themselves, plus several effect and visual scripts, each on bare
 * objects built in the test. Keys, the pointer and time are driven through Run. The checks cover
 * rigidbody velocities, local yaw, animator parameters, sprites, renderer states and material
 * values. Part builds the nested children some scripts look up by path and gives the last one a
 * SpriteRenderer. Yaw reads the left/right facing that these movers set.
 */
using System.Collections.Generic;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The movers that read keys themselves, and the effect scripts; none is in the game scene.</summary>
    public class MoverTests : SceneTest
    {
        /// <summary>A SpriteRenderer on the child at path below parent, made along the way.</summary>
        static SpriteRenderer Part(GameObject parent, string path)
        {
            Transform at = parent.transform;
            foreach (string name in path.Split('/'))
            {
                // An existing child with that name is reused, so two paths that share a first
                // segment share that child.
                Transform next = at.Find(name) ?? new GameObject(name).transform;
                // With false the new child keeps identity local values, so every part sits at its
                // parent's position.
                next.SetParent(at, false);
                at = next;
            }
            return at.gameObject.AddComponent<SpriteRenderer>();
        }

        /// <summary>
        /// These movers face left or right by yaw, 0 for one way and 180 for the other.
        /// </summary>
        static float Yaw(Component c) => c.transform.localEulerAngles.y;

        [Fact]
        public void KongzhiWalksTurnsAndDashes()
        {
            var hero = new GameObject("hero", typeof(Animator), typeof(Rigidbody2D), typeof(Player), typeof(控制));
            Player status = hero.GetComponent<Player>();
            // Both HP and MaxHP get 10 before any frame runs.
            status.HP = status.MaxHP = 10;
            Rigidbody2D rb = hero.GetComponent<Rigidbody2D>();
            Run("down D\nframes 2");
            // Holding D gives velocity 10 along x, yaw 180 and faceWith 1, with the run flag on.
            Assert.Equal(new Vector2(10, 0), rb.velocity);
            Assert.Equal(180, Yaw(rb));
            Assert.Equal(1, status.faceWith);
            Assert.True(hero.GetComponent<Animator>().GetBool("run"));
            Run("press Space\nframes 1");
            // Space dashes at 100 along the facing, ten times the walk speed, for that frame.
            Assert.Equal(new Vector2(100, 0), rb.velocity);
            Run("up D\ndown A\nframes 1");
            // Releasing D and holding A in one frame reverses to -10, with yaw 0 and faceWith -1.
            Assert.Equal(new Vector2(-10, 0), rb.velocity);
            Assert.Equal(0, Yaw(rb));
            Assert.Equal(-1, status.faceWith);
            Run("up A\nframes 1");
            Assert.False(hero.GetComponent<Animator>().GetBool("run"));
        }

        [Fact]
        public void MoveGivesOneImpulsePerKeyPress()
        {
            Rigidbody2D rb = new GameObject("ball", typeof(Rigidbody2D), typeof(Move)).GetComponent<Rigidbody2D>();
            rb.mass = 2;
            Run("frames 1\ndown D\nframes 5");
            // Mass 2 and velocity 2.5 mean one press gives an impulse of 5 along x. Holding D for
            // five frames adds nothing further.
            Assert.Equal(new Vector2(2.5f, 0), rb.velocity);
            Run("press W\nframes 1\npress A\nframes 2");
            // W adds (0, 2.5), making (2.5, 2.5). A then adds (-2.5, 0), leaving (0, 2.5).
            Assert.Equal(new Vector2(0, 2.5f), rb.velocity);
            Assert.True(rb.position.x > 0 && rb.position.y > 0);
            // At double speed a frame holds two physics steps, and the press still gives one impulse.
            Time.timeScale = 2;
            // S adds (0, -2.5), bringing the ball to rest.
            Run("press S\nframes 2");
            Assert.Equal(Vector2.zero, rb.velocity);
        }

        [Fact]
        public void CameraFollowKeepsItsDepth()
        {
            var cam = new GameObject("cam", typeof(CameraFollow));
            cam.transform.position = new Vector3(0, 0, -10);
            var target = new GameObject("target").transform;
            // The camera starts at z = -10. InitCamera hands it the target, which then moves to
            // (3, 1, 0).
            cam.GetComponent<CameraFollow>().InitCamera(target);
            target.position = new Vector3(3, 1, 0);
            Run("seconds 1");
            Assert.Equal(-10, cam.transform.position.z);
            // After one second the camera has kept z = -10 and reached x between 2 and 3, so it
            // eases toward the target rather than snapping.
            Assert.InRange(cam.transform.position.x, 2, 3);
        }

        [Fact]
        public void CharacterMotionFacesItsInputAndSetsForward()
        {
            Animator body = new GameObject("body", typeof(Animator), typeof(CharacterMotion)).GetComponent<Animator>();
            Run("down A\nframes 2");
            // A turns the body to yaw 180 and sets Forward to 1.
            Assert.Equal(180, Yaw(body));
            Assert.Equal(1, body.GetFloat("Forward"));
            Run("up A\nframes 1");
            // Releasing A drops Forward to 0 but keeps the last facing. A D press turns it back to
            // 0.
            Assert.Equal(180, Yaw(body));
            Assert.Equal(0, body.GetFloat("Forward"));
            Run("press D\nframes 1");
            Assert.Equal(0, Yaw(body));
        }

        [Fact]
        public void CeshiSwapsArmourAndMirrorsAllButTheWeapons()
        {
            var man = new GameObject("man");
            SpriteRenderer helmet = Part(man, "hand/Helmet"), armour = Part(man, "body/Eorselet");
            SpriteRenderer left = Part(man, "weapon-l"), right = Part(man, "weapon-r");
            // Both weapons carry the Weapon tag, which the mirroring below leaves unflipped.
            left.gameObject.tag = right.gameObject.tag = "Weapon";
            man.AddComponent<ceshi>();
            Run("frames 1");
            Assert.True(left.gameObject.activeSelf);
            // After start-up only the left weapon is active.
            Assert.False(right.gameObject.activeSelf);
            Run("press Space\nframes 1");
            // Space swaps in new sprites, whose names here are their resource paths.
            Assert.Equal("Img/盔-03", helmet.sprite.name);
            Assert.Equal("Img/身-02", armour.sprite.name);
            Run("down D\nframes 1");
            // Holding D flips the helmet and armour but not the tagged weapon, and switches which
            // weapon is active.
            Assert.True(helmet.flipX && armour.flipX);
            Assert.False(right.flipX);
            Assert.True(right.gameObject.activeSelf);
            Assert.False(left.gameObject.activeSelf);
        }

        [Fact]
        public void DissolveFollowsKAndLAndTestingDissolvesTAndY()
        {
            var effect = new GameObject("fx", typeof(DissolveEffectCopy)).GetComponent<DissolveEffectCopy>();
            var tester = new GameObject("tester", typeof(Testing_Dissolve)).GetComponent<Testing_Dissolve>();
            var material = new Material("dissolve");
            Color start = new Color(4, 0, 0), stop = new Color(0, 0, 4);
            Scenes.Set(effect, "material", material);
            Scenes.Set(tester, ("dissolveEffect", effect), ("startDissolveColor", start), ("stopDissolveColor", stop));
            // The effect's and tester's private fields are set by reflection. The material's
            // private colors dictionary is read to check the dissolve colour.
            var colours = Field<Dictionary<string, Color>>(material, "colors");
            // Each key turns the amount from the next frame on: the effect reads K and L after moving it, and
            // updates before the tester reads T and Y. Speed 1 (0.02 a frame), then 0.7 (0.014 a frame).
            Run("press K\nframes 26");
            // K: one frame without change, then 25 frames of +0.02 from 0 reach 0.5.
            Assert.Equal(0.5f, material.GetFloat("_DissolveAmount"), 3);
            Run("press L\nframes 11");
            // L: its first frame still adds 0.02 (0.52), then 10 frames of -0.02 give 0.32.
            Assert.Equal(0.32f, material.GetFloat("_DissolveAmount"), 3);
            Run("press T\nframes 11");
            // T: its first frame still falls to 0.30, then 10 frames of +0.014 give 0.44, and the
            // start colour is set.
            Assert.Equal(0.44f, material.GetFloat("_DissolveAmount"), 3);
            Assert.Equal(start, colours["_DissolveColor"]);
            Run("press Y\nframes 6");
            // Y: its first frame still rises to 0.454, then 5 frames of -0.014 give 0.384, and the
            // stop colour is set.
            Assert.Equal(0.384f, material.GetFloat("_DissolveAmount"), 3);
            Assert.Equal(stop, colours["_DissolveColor"]);
        }

        [Fact]
        public void SpriteCycleParallaxWrapsTheStripWithItsTarget()
        {
            var strip = new GameObject("bg", typeof(SpriteCycleParallax));
            // 1000 pixels at Sprite.Create's default 100 pixels per unit make each sprite 10 units
            // wide.
            var wide = Sprite.Create(new Texture2D(1000, 100), new Rect(0, 0, 1000, 100), Vector2.zero);
            SpriteRenderer a = Part(strip, "a"), b = Part(strip, "b");
            a.sprite = b.sprite = wide;
            strip.GetComponent<SpriteCycle>().spriteRenderers.AddRange(new[] { a, b });
            var parallax = strip.GetComponent<SpriteCycleParallax>();
            parallax.target = new GameObject("eye").transform;
            parallax.target.position = new Vector3(-30, 4);
            parallax.factor = new Vector2(0.5f, 0.25f);
            Run("frames 1");
            // Both sprites are 10 units wide and end exactly 10 apart, at local x 5 and -5.
            Assert.Equal(new Vector3(5, 0), a.transform.localPosition);
            Assert.Equal(new Vector3(-5, 0), b.transform.localPosition);
            // Vertically the strip moves by the target's y times the y factor: 4 × 0.25 = 1.
            Assert.Equal(1, strip.transform.localPosition.y);
        }

        [Fact]
        public void EquipmentSwitchTurnsTheFrontAndBackRenderers()
        {
            var man = new GameObject("man");
            SpriteRenderer front = Part(man, "人前"), back = Part(man, "人后");
            var toggle = man.AddComponent<测试装备开关>();
            Run("frames 1");
            // Both renderers are off after start-up.
            Assert.False(front.enabled || back.enabled);
            // Setting the private 前置装备开关 flag to true turns on only the 人前 renderer.
            Scenes.Set(toggle, "前置装备开关", true);
            Run("frames 1");
            Assert.True(front.enabled);
            Assert.False(back.enabled);
        }
    }
}
