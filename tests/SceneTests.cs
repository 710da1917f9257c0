/*
 * Exercises the game scene by scene through the shared Game helpers: each test loads a scene
 * (mostly the battle via City), feeds input lines with Step, and then reads fighter, bullet, pool,
 * audio and UI state directly. Step fails a test on any logged error, so every test also checks
 * that no step logs one. GameSystem, BulletManager, ObjectPool and AudioManager are static or
 * singletons that carry over between tests, so tests run one at a time because the assembly
 * disables test parallelization.
 */
using System.Linq;
using Danmaku;
using Danmaku.YoumuC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SceneTests
{
    /// <summary>
    /// Counts bullets of type T in BulletManager.bullets whose GameObject is active, so bullets
    /// that are still listed but deactivated are left out.
    /// </summary>
    static int Live<T>() where T : Bullet
    {
        return BulletManager.bullets.Values.Count(b => b is T && b.gameObject.activeSelf);
    }

    /// <summary>
    /// Reads the fill of the Image on the first T found in the scene; a bar's fill is taken as its
    /// shown ratio.
    /// </summary>
    static float Fill<T>() where T : MonoBehaviour
    {
        return Find<T>().GetComponent<Image>().fillAmount;
    }

    [Fact]
    public void StartScreenShowsPointsAndDescriptionThenLoadsMain()
    {
        // APoint is static and read while the scene loads; resetting it to 0 before any further
        // step shows the texts keep the value from load and keeps it from leaking into other
        // tests.
        GameSystem.APoint = 3;
        Load("Start");
        GameSystem.APoint = 0;
        UIS ui = Find<UIS>();
        Assert.Equal("3", ui.texta.text);
        Assert.Equal("0", ui.textb.text);
        // The description panel is closed two ways, by Cancel and by its back button.
        Step("click:DesButton");
        Assert.True(ui.UIDes.activeSelf);
        Step("Cancel");
        Assert.False(ui.UIDes.activeSelf);
        Step("click:DesButton");
        Step("click:BackButton");
        Assert.False(ui.UIDes.activeSelf);
        Step("click:StartButton");
        Assert.True(ui.Black.activeSelf);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TitlePlaysMusicLogsAndSubmitClearsPoolIntoCity()
    {
        // LastLog is the last debug line written, kept by Game's Log writer.
        Load("Main");
        Assert.Equal("title", Music);
        Assert.Contains("||", LastLog);
        // Taking one bullet and recycling it leaves it in the pool, so a different object after
        // Submit shows the pool was emptied.
        GameObject kept = ObjectPool.GetInstance().GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity);
        ObjectPool.GetInstance().RecycleObj(kept);
        Step("Submit");
        Assert.Equal("City", SceneManager.GetActiveScene().name);
        Assert.Empty(BulletManager.BulletsToAdd);
        Assert.Empty(BulletManager.IdsToRemove);
        Assert.NotSame(kept, ObjectPool.GetInstance().GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void BattleStartsWithPairedFullFighters()
    {
        City();
        Assert.Equal("battle", Music);
        Assert.Same(P2, P1.enemyTarget);
        Assert.Same(P1, P2.enemyTarget);
        Assert.Equal(2, P2.PlayerID);
        foreach (Character c in new[] { P1, P2 })
        {
            // Comparing tuples checks four values in a single assertion.
            Assert.Equal((20000, 20000, 150, 600), (c.HP, c.HPMax, c.MP, c.MpMax));
            Assert.Equal((100, 100, 100, 100), (c.SPA, c.spAMax, c.SPB, c.spBMax));
        }
    }

    [Fact]
    public void LeftStickMovesAtFiveWithinTheField()
    {
        City();
        // A first step with the stick enters StateMove; the test expects 50 further counts to
        // reach x = 5.
        Step("Horizontal1=1");
        Assert.Equal("StateMove", State(P1));
        Step("50 Horizontal1=1");
        Assert.Equal(5f, P1.Position.x, 3);
        Step("");
        Assert.Equal("StateStand", State(P1));
        // Holding a diagonal long enough stops the fighter on the field's edge at radius
        // BattleFieldRadius.
        Step("500 Horizontal1=1 Vertical1=1");
        Assert.Equal(GameSystem.BattleFieldRadius, P1.Position.magnitude, 3);
    }

    [Fact]
    public void RushSlowsBackToStandAndRestartsOnPress()
    {
        City();
        Step("Horizontal1=1");
        // Rush is entered from a moving state, so the line before it holds the stick.
        Step("Rush1 Horizontal1=1");
        Assert.Equal("StateRush", State(P1));
        // The state at index 2 of the machine is taken as the rush state.
        var rush = (StateRush)((FinateStateMachine<Character>)P1.Action).States[2].action;
        float x = P1.Position.x;
        Step("10");
        // Speed starts at 12 and is expected to drop 8 per unit over 0.2 units, giving 10.4; the
        // position check uses the mean speed (12 + 10.56) / 2 times 0.2, about 2.26.
        Assert.Equal(12 - 8 * 0.2f, rush.Speed, 3);
        Assert.Equal(x + (12 + 10.56f) / 2 * 0.2f, P1.Position.x, 1);
        // Pressing Rush1 again restores the starting speed of 12.
        Step("Rush1");
        Assert.Equal(12, rush.Speed, 3);
        Step("60");
        Assert.Equal("StateStand", State(P1));
        Assert.True(rush.Speed < 3);
    }

    [Fact]
    public void DefendHeldMovesAtTwoAndReleaseStands()
    {
        City();
        Step("Defend1");
        Assert.Equal("StateDefend", State(P1));
        // The same 50 counts that move 5 in StateMove move only 2 while defending.
        Step("50 Defend1 Horizontal1=1");
        Assert.Equal(2f, P1.Position.x, 3);
        Assert.Equal("StateDefend", State(P1));
        Step("");
        Assert.Equal("StateStand", State(P1));
    }

    [Fact]
    public void MoveWithRulesCheckedInOrderReleaseBeforeDefend()
    {
        City();
        Step("Horizontal1=1");
        // From moving, the first Defend1 only returns to stand and a second one enters defend,
        // because release is checked before defend.
        Step("Defend1");
        Assert.Equal("StateStand", State(P1));
        Step("Defend1");
        Assert.Equal("StateDefend", State(P1));
    }

    [Fact]
    public void FacingFollowsEnemyUnderLockElseStick()
    {
        City();
        // P2 is moved first so the direction toward it is not zero.
        Step("50 Horizontal2=1");
        Step("");
        Assert.True(P1.Lock);
        Assert.Equal((P2.Position - P1.Position).normalized.x, P1.Direction.x, 3);
        Step("MouseX1=1");
        Assert.Equal(90, P1.AngleDiration, 1);
        // Each TargetLock1 flips Lock, so the second press turns it back on.
        Step("TargetLock1");
        Assert.False(P1.Lock);
        Step("10 Horizontal1=-1");
        Assert.Equal(270, P1.AngleDiration, 1);
        Step("TargetLock1");
        Assert.True(P1.Lock);
    }

    [Fact]
    public void FireSofaShootsThreeLinesWithCooldownAndSilence()
    {
        City();
        Step("Fire11");
        // The first Fire11 costs 30 of the 100 SPA.
        Assert.Equal(70, P1.SPA);
        Step("");
        Assert.Equal(3, Live<BulletLine>());
        BulletLine line = BulletManager.bullets.Values.OfType<BulletLine>().First();
        Vector2 toTarget = new Vector2(0, 5) - line.Position;
        // The dot product of the line's direction with the unit vector toward (0, 5) must be 1, so
        // the shot points straight there.
        Assert.Equal(0, Vector2.Dot(line.direction, toTarget.normalized) - 1, 3);
        Step("30");
        // Within the cooldown a second Fire11 costs nothing; 30 counts later it costs 30 again, 70
        // to 40.
        Step("Fire11");
        Assert.Equal(70, P1.SPA);
        Step("30");
        Step("Fire11");
        Assert.Equal(40, P1.SPA);
        P1.SPA = 30;
        P1.SPATime = 2;
        Step("60");
        // With SPA forced to 30, firing empties it and sets a silence of 4.
        Step("Fire11");
        Assert.Equal(0, P1.SPA);
        Assert.Equal(4, P1.SilenceTimeA);
        P1.SPA = 100;
        Step("60");
        // While silenced a full SPA bar is not spent; after 150 more counts firing costs 30 again.
        Step("Fire11");
        Assert.Equal(100, P1.SPA);
        Step("150");
        Step("Fire11");
        Assert.Equal(70, P1.SPA);
    }

    [Fact]
    public void BowlThrowFromRushBurstsIntoNormalBullets()
    {
        City();
        Step("Horizontal1=1");
        Step("Rush1 Horizontal1=1");
        // Fired during rush, this skill spends 30 SPB and spawns a single bowl 2.5 from P1.
        Step("Fire21");
        Assert.Equal(70, P1.SPB);
        Step("");
        BulletFL bowl = BulletManager.bullets.Values.OfType<BulletFL>().Single();
        Assert.Equal(2.5f, (bowl.Position - P1.Position).magnitude, 1);
        Step("51");
        Assert.False(bowl.gameObject.activeSelf);
        // When the bowl deactivates, the live normal bullets equal its CreateCount.
        Assert.Equal(bowl.CreateCount, Live<BulletNormal>());
    }

    [Fact]
    public void TVBeamIsTwoHomingInRushAndFiveDirectedInDefend()
    {
        City();
        Step("Horizontal1=1");
        Step("Rush1 Horizontal1=1");
        Step("Fire11");
        Step("");
        // In rush Fire11 costs 40 SPA, 100 to 60, and spawns two homing beams.
        Assert.Equal(60, P1.SPA);
        Assert.Equal(2, Live<BulletBeamTVDes>());
        Step("70");
        Step("Defend1");
        // Defend1 is held on each line to stay in defend, where the same button spawns five
        // directed beams for another 40 SPA.
        Step("Fire11 Defend1");
        Step("Defend1");
        Assert.Equal(5, Live<BulletBeamTVDir>());
        Assert.Equal(20, P1.SPA);
    }

    [Fact]
    public void StarCirclesTheCasterWaitsThenFliesOut()
    {
        City();
        Step("Fire21");
        // Fired from stand, this skill spends 40 SPB and spawns 18 stars.
        Assert.Equal(60, P1.SPB);
        Step("");
        Assert.Equal(18, Live<BulletStarAttack>());
        Step("100");
        var stars = BulletManager.bullets.Values.OfType<BulletStarAttack>().ToList();
        Assert.All(stars, s => Assert.Equal(2, s.Phase));
        // In phase 2 every star sits between RadiusPhase1 and 0.1 beyond it from P1.
        Assert.All(stars, s => Assert.InRange((s.Position - P1.Position).magnitude, s.RadiusPhase1, s.RadiusPhase1 + 0.1f));
        Step("120");
        Assert.All(stars, s => Assert.True(s.Phase == 3 || !s.gameObject.activeSelf));
    }

    [Fact]
    public void WaveAndParticleNeedsMpAndFiresForSixSeconds()
    {
        City();
        Step("Fire31");
        // The skill uses all 150 MP.
        Assert.Equal(0, P1.MP);
        Step("2");
        Assert.Equal(1, Live<BulletWaveAndParticleCreater>());
        int before = Live<BulletNormal>();
        Step("50");
        // About 60 normal bullets are expected in a 50-count window, allowing 57 to 63.
        Assert.InRange(Live<BulletNormal>() - before, 57, 63);
        Step("300");
        Assert.Equal(0, Live<BulletWaveAndParticleCreater>());
        Step("100");
        P1.MP = 149;
        // With 149 MP, one short, nothing is cast and no MP is spent.
        Step("Fire31");
        Assert.Equal(149, P1.MP);
        Assert.Null(P1.SkillSystem.SkillCasting);
        P1.MP = 150;
        Step("");
        Step("Fire31");
        Assert.Equal(0, P1.MP);
    }

    [Fact]
    public void ThrowBedWarnsAtEnemyXThenDropsBed()
    {
        City();
        Step("50 Horizontal2=1");
        Step("Defend1");
        Step("Fire31 Defend1");
        Assert.Equal(0, P1.MP);
        Step("Defend1");
        GameObject warning = GameObject.Find("Warning(Clone)");
        // The warning is placed at P2's x.
        Assert.Equal(P2.Position.x, warning.transform.position.x, 3);
        Step("34 Defend1");
        // Unity objects convert to false once destroyed, so this checks the warning still exists
        // after 34 counts and is gone one step later.
        Assert.True(warning);
        Assert.Equal(0, Live<BulletBed>());
        Step("Defend1");
        Assert.False(warning);
        Step("Defend1");
        BulletBed bed = BulletManager.bullets.Values.OfType<BulletBed>().Single();
        Assert.Equal(P2.Position.x, bed.Position.x, 3);
        // The bed drops from more than 9 above P2.
        Assert.True(bed.Position.y > P2.Position.y + 9);
    }

    [Fact]
    public void HitTakesHpAndGrazeGivesMpMoreWhileDefending()
    {
        City();
        Step("Fire11");
        Step("40");
        Assert.True(P2.HP < 20000);
        // A hit raises P2's ball tint above 0 and plays the sound at audios[1].
        Assert.True(P2.ballC.BC > 0);
        Assert.Contains(AudioManager.Instance.audios[1], AudioManager.Instance.audiosource.oneShots);

        foreach (string held in new[] { "", "Defend2" })
        {
            // Two plain steps let earlier shots and states settle before measuring.
            Step(held);
            Step(held);
            int mp = P2.MP;
            int hp = P2.HP;
            BulletNormal b = ObjectPool.GetInstance().GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity).GetComponent<BulletNormal>();
            b.source = P1.SkillSystem.skills[0];
            b.enemyTarget = P2;
            // The bullet starts 1 to the side and 3 below P2, moving up, so it passes beside P2
            // without hitting.
            b.Position = P2.Position + new Vector2(1, -3);
            b.Direction = new Vector2(0, 1);
            b.speed = 10;
            Step("30 " + held);
            Assert.Equal(hp, P2.HP);
            // A graze gives 2 MP, or 3 while Defend2 is held, and takes no HP.
            Assert.Equal(mp + (held == "" ? 2 : 3), P2.MP);
        }
    }

    [Fact]
    public void EnergyRefillsAfterHoldAndSilenceRunsDown()
    {
        City();
        Step("Fire11");
        P1.SilenceTimeB = 1;
        // SilenceTimeB runs out within 99 counts while SPA stays at 70, since the refill waits out
        // its hold.
        Step("99");
        Assert.Equal(70, P1.SPA);
        Assert.True(P1.SilenceTimeB <= 0);
        Step("10");
        // Ten more counts refill 6 SPA, 70 to 76.
        Assert.Equal(76, P1.SPA);
    }

    [Fact]
    public void DeathExplodesShowsEndAndReturnsToStartOnce()
    {
        City();
        int points = GameSystem.APoint;
        P2.HP = 1;
        Step("Fire11");
        Step("40");
        Assert.Equal(0, P2.HP);
        // APoint is static, so the gain is measured against the value read at the start.
        Assert.Equal(points + 1, GameSystem.APoint);
        Assert.Equal("death", Music);
        Assert.True(P2.explosion.isPlaying);
        Assert.False(P2.model.gameObject.activeSelf);
        Assert.True(GameSystem.endcg.activeSelf);
        Assert.Single(AudioManager.Instance.audiosource.oneShots, AudioManager.Instance.audios[2]);
        // Setting HP to 0 again must not replay the death sound or award another point, so death
        // is handled once.
        P2.HP = 0;
        Assert.Single(AudioManager.Instance.audiosource.oneShots, AudioManager.Instance.audios[2]);
        Assert.Equal(points + 1, GameSystem.APoint);
        Step("200");
        Assert.Equal("City", SceneManager.GetActiveScene().name);
        Step("50");
        // The end screen stays in City for 200 counts and reaches Start within 50 more.
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Assert.Equal((points + 1).ToString(), Find<UIS>().texta.text);

        Load("Main");
        // Music started with StartDeathAudio(2, 0) plays through 449 counts and the title music
        // returns on the next step.
        AudioManager.Instance.StartDeathAudio(2, 0);
        Step("449");
        Assert.Equal("death", Music);
        Step("");
        Assert.Equal("title", Music);
    }

    [Fact]
    public void HudBarsFollowRatiosAndCameraFollowsFighters()
    {
        City();
        P2.HP = 5000;
        P1.MP = 300;
        P1.SPB = 25;
        Step("");
        // Fills are value over max: P1 MP 300 / 600 = 0.5, SPB 25 / 100 = 0.25, P2 HP 5000 / 20000
        // = 0.25.
        Assert.Equal((1f, 0.5f, 1f, 0.25f), (Fill<UI_HP>(), Fill<UI_MP>(), Fill<UI_SPA>(), Fill<UI_SPB>()));
        Assert.Equal((0.25f, 0.25f, 1f, 1f), (Fill<UI_HP2>(), Fill<UI_MP2>(), Fill<UI_SPA2>(), Fill<UI_SPB2>()));
        Assert.Equal(Find<MainCamera>().transform.rotation, Find<UIATZ>().transform.rotation);
        Vector3 camera = Find<MainCamera>().transform.position;
        Assert.Equal((0f, 15f, 0f), (camera.x, camera.y, camera.z));
        Step("100 Horizontal1=1 Vertical2=1");
        camera = Find<MainCamera>().transform.position;
        // The camera centres on the fighters' midpoint, mapping y to z, and rises to their y gap
        // plus 5.
        Assert.Equal((P1.Position.x + P2.Position.x) / 2, camera.x, 3);
        Assert.Equal((P1.Position.y + P2.Position.y) / 2, camera.z, 3);
        Assert.Equal(Mathf.Abs(P2.Position.y - P1.Position.y) + 5, camera.y, 3);
    }

    [Fact]
    public void BulletsJoinAndLeaveAfterTheLoopAndAreReused()
    {
        City();
        ObjectPool pool = ObjectPool.GetInstance();
        GameObject go = pool.GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity);
        BulletNormal b = go.GetComponent<BulletNormal>();
        b.enemyTarget = P2;
        // Placed at x = 20 moving outward at speed 10, the bullet leaves the field within 30
        // counts.
        b.Position = new Vector2(20, 0);
        b.Direction = new Vector2(1, 0);
        b.speed = 10;
        // A bullet from the pool joins the list only on the next step.
        Assert.DoesNotContain(b, BulletManager.bullets.Values);
        Step("");
        Assert.Contains(b, BulletManager.bullets.Values);
        Step("30");
        Assert.False(go.activeSelf);
        Assert.DoesNotContain(b, BulletManager.bullets.Values);
        pool.RecycleObj(go);
        // A recycled bullet is returned by the next request, and a further request gets a
        // different object.
        Assert.Same(go, pool.GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity));
        Assert.NotSame(go, pool.GetBullet("YoumuC/BulletN", Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void BallTintRisesUnderLockAndFallsWithout()
    {
        City();
        BallC ball = P1.ballC;
        Step("50");
        // With no hits for 50 counts the tint is at or below 0.
        Assert.True(ball.BC <= 0);
        ball.CRSet();
        Assert.Equal(1f, ball.transform.localScale.x);
        float bc = ball.BC;
        Step("20");
        // After CRSet (scale 1) the tint rises by 0.6 over 20 counts and drives the material's red
        // through CR.r times BC.
        Assert.Equal(bc + 0.6f, ball.BC, 2);
        Assert.Equal(ball.CR.r * ball.BC, ball.GetComponent<MeshRenderer>().material.GetColor("_TintColor").r, 2);
        ball.CRReset();
        Assert.Equal(2f, ball.transform.localScale.x);
        bc = ball.BC;
        Step("10");
        // After CRReset (scale 2) the tint falls by 0.3 over 10 counts.
        Assert.Equal(bc - 0.3f, ball.BC, 2);
    }
}
