/*
 * Checks how a contact resolves by spawning a HIT particle of a given trigger type at the centre
 * of the target's first part rectangle and running one particle update. It then reads hp,
 * animation and air state. Separate cases cover a launching hit, a killing hit on the ground and
 * in the air, and three kinds of miss. The last test checks that trigger directions mirror with
 * the facing.
 */
using Microsoft.Xna.Framework;
using ProjectFight.character;
using ProjectFight.particles;
using xCharEdit;
using Xunit;

namespace ProjectFight.Tests {
    [Collection("game")]
    public class HitTests {
        /// <summary>
        /// Throws a contact of the given trigger type by fighter 0 at the centre of a body part of
        /// target.
        /// </summary>
        static void Contact(Character target, Vector2 offset, int type) {
            // Refreshes the rectangles so the contact is placed where the target is now.
            target.rect.Update();
            Vector2 loc = new Vector2(target.rect.rect[0].Center.X, target.rect.rect[0].Center.Y) + offset;
            ParticleManager.AddAdditiveParticle(ParticleCatalog.HIT, loc, Vector2.Zero, 1f, 0f, type, 0);
            ParticleManager.Update();
        }

        [Fact]
        public void AContactOnTheOtherFighterTakesHpAndLaunchesIt() {
            GameFixture.NewFight();
            Character victim = CharMgr.character[1];
            Contact(victim, Vector2.Zero, Triggers.TRIGGER_SLAM_MAIN);
            Assert.True(victim.hp < victim.maxHP);
            Assert.Equal("smashed", victim.anim.animName);
            Assert.Equal(Character.STATE_AIR, victim.state);
            // Fighter 0's hp staying at 100 shows the contact does not hurt its own source.
            Assert.Equal(100f, CharMgr.character[0].hp);
        }

        [Fact]
        public void AKillingBlowPlaysTheDeath() {
            GameFixture.NewFight();
            Character victim = CharMgr.character[1];
            // At 1 hp one bump is enough; hp must end below zero, the same line RoundTests uses
            // for a loss.
            victim.hp = 1f;
            Contact(victim, Vector2.Zero, Triggers.TRIGGER_BUMP);
            Assert.True(victim.hp < 0f);
            Assert.Equal("death", victim.anim.animName);
        }

        [Fact]
        public void AFighterKilledInTheAirLandsDead() {
            GameFixture.NewFight();
            Character victim = CharMgr.character[1];
            // A jump and one update put the victim in the air first; the loop then allows up to
            // 120 frames, two seconds at 1/60, for it to land.
            victim.SetJump(900);
            victim.Update(Game1.frameTime);
            victim.hp = 1f;
            Contact(victim, Vector2.Zero, Triggers.TRIGGER_BUMP);
            for (int i = 0; i < 120 && victim.state == Character.STATE_AIR; i++) {
                victim.Update(Game1.frameTime);
            }
            Assert.Equal(Character.STATE_GROUND, victim.state);
            Assert.Equal("death", victim.anim.animName);
        }

        [Fact]
        public void AContactMissesOutOfReachEtherealOrOnTheAttacker() {
            GameFixture.NewFight();
            Character attacker = CharMgr.character[0];
            Character victim = CharMgr.character[1];
            Contact(victim, new Vector2(0f, -2000f), Triggers.TRIGGER_SLAM_MAIN);
            Contact(attacker, Vector2.Zero, Triggers.TRIGGER_SLAM_MAIN);
            victim.ethereal = true;
            Contact(victim, Vector2.Zero, Triggers.TRIGGER_KICK);
            Assert.Equal(attacker.maxHP, attacker.hp);
            Assert.Equal(victim.maxHP, victim.hp);
        }

        [Fact]
        public void TriggerDirectionsMirrorWithTheFacing() {
            // Twelve rotations from -3 to 2.5 are checked to four decimals.
            for (float r = -3f; r < 3f; r += 0.5f) {
                Vector2 left = ParticleManager.GetTrajFromFaceRot(Character.FACE_LEFT, r);
                Vector2 right = ParticleManager.GetTrajFromFaceRot(Character.FACE_RIGHT, -r);
                Assert.Equal(-left.X, right.X, 4);
                Assert.Equal(left.Y, right.Y, 4);
            }
            Assert.True(ParticleManager.GetTrajFromFaceRot(Character.FACE_LEFT, 0f).X < 0f);
        }
    }
}
