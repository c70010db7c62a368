using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The boss stages (stage 3 of each chapter) played through the host's commands: the warning,
    // the boss with its music and bar, each boss fought to its death and the chapter unlocked;
    // and the damage rules the fights rest on.
    [Collection("Engine")]
    public class BossTests : StageFixture
    {
        // Starts the chapter's boss stage as the chapter screen would: NowChapterID/NowStageID saved.
        private void BossStage(int chapter)
        {
            Stage(chapter, 3);
        }

        private static bool BossOut
        {
            get { return Manager.Boss != null && Manager.Boss.activeSelf; }
        }

        // Shoots the waves down (looking at the nearest enemy) until the boss comes out.
        private void ShootTheWaves()
        {
            ShootEnemiesUntil(() => BossOut, 90f);
            Assert.True(BossOut);
        }

        // Ends the waves at once (as their last kill would) and waits for the boss.
        private void SkipTheWaves()
        {
            Run("wait 0.1");
            EndTheWaves();
            Assert.True(WaitFor(() => BossOut, 3f));
            Run("wait 0.1");
        }

        // Looks at the part and pulls the trigger five times a second until the stage is won.
        private void Shoot(string part, float seconds)
        {
            for (float t = 0f; t < seconds && !Manager.isComplet; t += 0.2f)
            {
                Run("look " + part);
                Run("click");
                Run("wait 0.2");
            }
        }

        private static T Boss<T>() where T : BossStateInitial
        {
            return Manager.Boss.GetComponent<T>();
        }

        private static bool AnimIs(string state)
        {
            return Manager.Boss.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        // Jobs 16, 17: warning, the ice bird with the boss music and its bar; shot down at the
        // wings it dashes at the player and explodes; chapter 2 is unlocked.
        [Fact]
        public void IceBirdFightFromStageStartToChapterTwoUnlocked()
        {
            BossStage(1);
            Assert.Contains("boss IceBird: not out", Run("status"));

            ShootTheWaves();
            Assert.True(Manager.BossWaring.isOver);
            Assert.False(Manager.BossWaring.gameObject.activeSelf);
            AudioSource music = Manager.bossAudio.GetComponent<AudioSource>();
            Assert.Equal("BossMusic", music.clip.name);
            Assert.True(music.isPlaying);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BossUIHPLogic>());
            Assert.Contains("PlayClipAtPoint IceBirdRoar", m_Host.Log);

            Shoot("RightWing", 90f);
            Assert.True(WaitFor(() => Manager.isComplet, 60f));

            Assert.Contains("PlayClipAtPoint IceBirdWingBreak", m_Host.Log);
            Assert.Contains("PlayClipAtPoint Victory", m_Host.Log);
            Assert.Equal("OK", PlayerPrefs.GetString("21"));
            Assert.True(Manager.GetHpRate() > 0f);
        }

        // Job 18: the sniper kneels to shoot; head shots break it, kill it, and stop its last
        // dash with the bomb; chapter 3 is unlocked.
        [Fact]
        public void SniperFightFromStageStartToChapterThreeUnlocked()
        {
            BossStage(2);
            ShootTheWaves();
            Assert.True(WaitFor(() => Boss<JuJiShouAI>().GetFSM().GetCurrentState() is JuJiShouGuiDiSheJiFirst, 30f));
            Assert.Contains("JuJiShouGuiDiSheJiFirst, anim GuiDi", Run("status"));

            Shoot("Head", 60f);
            Run("wait 0.5");

            Assert.True(Manager.isComplet);
            Assert.True(Boss<JuJiShouAI>().IsDeadDash);
            Assert.False(Manager.Boss.activeSelf);
            Assert.Equal("OK", PlayerPrefs.GetString("31"));
            Assert.True(Manager.GetHpRate() > 0f);
        }

        // Job 19: the sand worm surfaces and lunges; shot at Bone02 it dies; chapter 4 is unlocked.
        [Fact]
        public void SandWormFightFromStageStartToChapterFourUnlocked()
        {
            BossStage(3);
            ShootTheWaves();
            Assert.True(WaitFor(() => Boss<SandWormBossAI>().GetFSM().GetCurrentState() is SandWormAttackRunToPlayer, 10f));

            Shoot("Bone02", 60f);
            Assert.True(WaitFor(() => Manager.isComplet, 5f));

            Assert.True(AnimIs("Dead"));
            Assert.Contains("PlayClipAtPoint SandWormDeath", m_Host.Log);
            Assert.Equal("OK", PlayerPrefs.GetString("41"));
        }

        // Rule (ice bird): penetration wears the armour away; while any is left a hit does a
        // tenth. Player attack 30, boss defence 30, weapon 20: 900/60 + 20 = 35.
        [Fact]
        public void IceBirdTakesATenthWhileArmourLasts()
        {
            BossStage(1);
            SkipTheWaves();
            IceBirdAI bird = Boss<IceBirdAI>();
            Assert.Equal(600f, bird.HP);
            Assert.Equal(10f, bird.arm);

            for (int i = 0; i < 9; i++)
            {
                bird.ApplyDamage(30, 20, 1, IceBirdAI.HurtPosition.Tail);
            }
            Assert.Equal(1f, bird.arm);
            Assert.Equal(600f - 9 * 3.5f, bird.life, 3);
            bird.ApplyDamage(30, 20, 1, IceBirdAI.HurtPosition.Tail);
            Assert.Equal(600f - 9 * 3.5f - 35f, bird.life, 3);
            Run("wait 0.5");
            Assert.Equal(bird.life / 600f, BossBarFill("HPValue").fillAmount, 3);
            Assert.Equal(0f, BossBarFill("PenetrateValue").fillAmount, 3);
        }

        // Rule (ice bird): dying within range of its cone attack, it goes to its death and stops
        // shooting cones there and then.
        [Fact]
        public void IceBirdDyingInItsConeAttackStopsShooting()
        {
            BossStage(1);
            SkipTheWaves();
            IceBirdAI bird = Boss<IceBirdAI>();
            iTween.Stop(Manager.Boss);
            bird.transform.position = bird.m_player.position + new Vector3(0f, 10f, 40f);
            bird.GetFSM().ChangeState(bird.GetState(IceBirdAI.BossState.AttackToShotIceCone));
            Run("wait 0.02");
            Assert.True(Manager.Boss.GetComponent<Animator>().GetBool("ShouldShotIceCone"));

            bird.HP = 0f;
            Run("wait 0.02");
            Assert.IsType<IceBirdDead>(bird.GetFSM().GetCurrentState());
            Assert.False(Manager.Boss.GetComponent<Animator>().GetBool("ShouldShotIceCone"));
        }

        // Rule (ice bird): wing hits add up (full damage, armour or not) once it has started to
        // circle; at BreakDownDamage (300) the last wing hit breaks and that wing then takes
        // double damage until the bird falls.
        [Fact]
        public void IceBirdWingBreaksAtThreeHundredAndThenTakesDoubleDamage()
        {
            BossStage(1);
            SkipTheWaves();
            IceBirdAI bird = Boss<IceBirdAI>();
            Assert.True(WaitFor(() => bird.GetFSM().GetCurrentState() is IceBirdFlyAround, 15f));

            for (int i = 0; i < 8; i++)
            {
                bird.ApplyDamage(30, 20, 1, IceBirdAI.HurtPosition.Left);
            }
            Run("wait 0.1");
            Assert.Equal(280, bird.m_breakDownDamage);
            Assert.IsType<IceBirdFlyAround>(bird.GetFSM().GetCurrentState());

            bird.ApplyDamage(30, 20, 1, IceBirdAI.HurtPosition.Left);
            Run("wait 0.1");
            Assert.IsType<IceBirdHurtLeftWing>(bird.GetFSM().GetCurrentState());
            Assert.True(AnimIs("HurtLeftWing"));
            Assert.Equal(0, bird.m_breakDownDamage);

            float before = bird.life;
            Run("look LeftWing");
            Run("click");
            Assert.True(WaitFor(() => bird.life != before, 1f));
            Assert.Equal(before - 70f, bird.life, 3);
            Run("wait 0.1");
            Assert.Equal(1, bird.m_HurtToChangeStateCount);

            Assert.True(WaitFor(() => bird.GetFSM().GetCurrentState() is IceBirdFallDown, 5f));
        }

        // Rule (sniper): a body hit strips 8 armour (a tenth of the damage while any is left), a
        // head hit does double damage and leaves the armour.
        [Fact]
        public void SniperBodyArmourGoesAtOnceHeadTakesDouble()
        {
            BossStage(2);
            SkipTheWaves();
            JuJiShouAI sniper = Boss<JuJiShouAI>();
            GameObject body = Manager.Boss.transform.Find("Body").gameObject;
            GameObject head = Manager.Boss.transform.Find("Head").gameObject;

            body.SendMessage("ApplyDamage", 20);
            Assert.Equal(2f, sniper.arm);
            Assert.Equal(600f - 3.5f, sniper.life, 3);
            body.SendMessage("ApplyDamage", 20);
            Assert.Equal(-6f, sniper.arm);
            Assert.Equal(600f - 3.5f - 35f, sniper.life, 3);
            head.SendMessage("ApplyDamage", 20);
            Assert.Equal(-6f, sniper.arm);
            Assert.Equal(600f - 3.5f - 35f - 70f, sniper.life, 3);
        }

        // Rule (sniper): after a broken shot it picks its next move at random: leap away (8 in
        // 12), fly with grenade clusters (2 in 12) or fly dropping grenades (2 in 12); dead, it
        // always goes to its death.
        [Fact]
        public void SniperPicksEachOfItsThreeMovesAtRandom()
        {
            BossStage(2);
            SkipTheWaves();
            JuJiShouAI sniper = Boss<JuJiShouAI>();
            Dictionary<Type, int> seen = new Dictionary<Type, int>();
            for (int i = 0; i < 60 && seen.Count < 3; i++)
            {
                sniper.GetFSM().ChangeState(sniper.GetState(JuJiShouAI.BossState.SwitchState));
                Run("wait 0.52");
                Type next = sniper.GetFSM().GetCurrentState().GetType();
                seen[next] = seen.ContainsKey(next) ? seen[next] + 1 : 1;
            }
            Assert.Equal(3, seen.Count);
            Assert.True(seen.ContainsKey(typeof(JuJiShouZhenDiZhuanYi)));
            Assert.True(seen.ContainsKey(typeof(JuJiShouFlyDiuShouLei)));
            Assert.True(seen.ContainsKey(typeof(JuJiShouNormalDiuShouLei)));

            sniper.life = 0f;
            sniper.GetFSM().ChangeState(sniper.GetState(JuJiShouAI.BossState.SwitchState));
            Run("wait 0.52");
            Assert.IsType<JuJiShouDead>(sniper.GetFSM().GetCurrentState());
        }

        // Rule (sand worm): shut, its weak point takes hits through the armour (a tenth); open
        // during the lunge it takes double damage, stops the lunge and counts toward burrowing.
        [Fact]
        public void SandWormWeakPointOpenTakesDoubleDamage()
        {
            BossStage(3);
            SkipTheWaves();
            SandWormBossAI worm = Boss<SandWormBossAI>();
            Assert.False(worm.attackDetecter.enabled);

            Run("look Bone02");
            Run("click");
            Assert.True(WaitFor(() => worm.life != 600f, 1f));
            Assert.Equal(600f - 3.5f, worm.life, 3);
            Assert.Equal(9f, worm.arm);

            Assert.True(WaitFor(() => worm.GetFSM().GetCurrentState() is SandWormAttackRunToPlayer, 5f));
            Assert.True(worm.attackDetecter.enabled);
            // The worm runs fast: a shot may land on the armour behind the weak point; one at a
            // time until one finds it.
            float before = worm.life;
            float arm = worm.arm;
            for (int i = 0; i < 10 && worm.m_attackTimer == 0; i++)
            {
                before = worm.life;
                arm = worm.arm;
                Run("look Bone02");
                Run("click");
                Run("wait 0.4");
            }
            Assert.Equal(1, worm.m_attackTimer);
            Assert.Equal(before - 70f, worm.life, 3);
            Assert.Equal(arm, worm.arm);
            Run("wait 0.1");
            Assert.True(AnimIs("RunHurt"));
            Assert.False(worm.attackDetecter.enabled);
        }

        // The boss bar's fills (UI/HPPanel/BossHP, moved under its own canvas when shown).
        private static Image BossBarFill(string fill)
        {
            return UnityEngine.Object.FindObjectOfType<BossUIHPLogic>().transform.Find(fill).GetComponent<Image>();
        }
    }
}
