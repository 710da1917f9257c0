using System;
using System.Linq;
using AmplifyImpostors;
using Danmaku;
using UnityEngine;
using Xunit;
using static Game;

public class CallerTests
{
    /// <summary>
    /// Test double for behavior-tree children: each Execute adds one to Runs and reports Result as
    /// its ExecuteState, finishied unless a test sets failed.
    /// </summary>
    sealed class Leaf : BTNode<int>
    {
        public BehaviorExecuteState Result = BehaviorExecuteState.finishied;
        public int Runs;

        public override void Execute()
        {
            Runs++;
            ExecuteState = Result;
        }
    }

    [Fact]
    public void RuleCombinatorsAndOperators()
    {
        ExecuteRule t = new RuleTrue(), f = new RuleFalse();
        Assert.Equal((false, true), ((bool)new RuleAnd(t, f), (bool)new RuleAnd(t, t)));
        Assert.Equal((true, false), ((bool)new RuleOR(f, t), (bool)new RuleOR(f, f)));
        Assert.Equal((true, false), ((bool)new RuleNOT(f), (bool)new RuleNOT(t)));
        Assert.Equal((true, false), ((bool)new RuleXOR(t, f), (bool)new RuleXOR(t, t)));
        // RuleEOR is expected to be true when its inputs agree: (f, f) gives true and (t, f) gives
        // false, the opposite of RuleXOR.
        Assert.Equal((true, false), ((bool)new RuleEOR(f, f), (bool)new RuleEOR(t, f)));
        // The & operator and the ! prefix on ExecuteRule are expected to match RuleAnd and
        // RuleNOT, so t & !f works out as t & true.
        Assert.Equal((false, true), ((bool)(t & f), (bool)(t & !f)));
    }

    [Fact]
    public void TimeOverLeavesPausedTimeOut()
    {
        Load("Start");
        var rule = new RuleTimeOver(0.1f);
        rule.Reset();
        Step("4");
        Assert.False((bool)rule);
        // The rule turns true only once this second step has pushed the elapsed time past 0.1
        // seconds.
        Step("2");
        Assert.True((bool)rule);
        rule.Reset();
        // The same measure repeats with a long paused stretch in between, and the asserts below
        // expect the paused steps not to count, so both later steps are still needed.
        GameSystem.PauseOpen();
        Step("10");
        GameSystem.PauseClose();
        Step("4");
        Assert.False((bool)rule);
        Step("2");
        Assert.True((bool)rule);
    }

    [Fact]
    public void FighterRulesFollowSilenceAndCasting()
    {
        City();
        var unsilenced = new RuleUnSilenceB(P1);
        var idle = new RuleSkillInActive(P1.SkillSystem);
        // Silence on the B side only: RuleUnSilenceB turns false while RuleUnSilenceA stays true.
        P1.SilenceTimeB = 1;
        Assert.False((bool)unsilenced);
        Assert.True((bool)new RuleUnSilenceA(P1));
        Assert.True((bool)idle);
        // Fire1 for player 1 starts a cast, and RuleSkillInActive reports false while it lasts.
        Step("Fire11");
        Assert.False((bool)idle);
        // After this longer step, both the silence and the cast are expected to be over.
        Step("50");
        Assert.True((bool)unsilenced);
        Assert.True((bool)idle);
    }

    [Fact]
    public void SequenceRunsChildrenInOrderAndFailsOnFailure()
    {
        // Two finishing children get more Execute calls than there are children, yet each still
        // runs exactly once, so a finished sequence does not restart them.
        var seq = new BTSequenceNode<int>();
        Leaf a = new Leaf(), b = new Leaf(), c = new Leaf();
        seq.SubNodes.AddLast(a);
        seq.SubNodes.AddLast(b);
        seq.Reset();
        for (int i = 0; i < 4; i++)
        {
            seq.Execute();
        }
        Assert.Equal((1, 1, BehaviorExecuteState.finishied), (a.Runs, b.Runs, seq.ExecuteState));

        // The middle child now fails and a third child is appended; the failure must stop the
        // sequence before the third child ever runs.
        b.Result = BehaviorExecuteState.failed;
        seq.SubNodes.AddLast(c);
        seq.Reset();
        for (int i = 0; i < 6; i++)
        {
            seq.Execute();
        }
        Assert.Equal((0, BehaviorExecuteState.failed), (c.Runs, seq.ExecuteState));
    }

    [Fact]
    public void ParallelAllClearNeedsNoFailureOneFinishNeedsOneFinished()
    {
        foreach (var mode in new[] { ParallelNodeFinishMode.AllClear, ParallelNodeFinishMode.oneFinish })
        {
            var par = new BTParallelNode<int>(mode);
            par.Reset();
            // With no children, AllClear has nothing failing and finishes, while oneFinish has
            // nothing finished and fails.
            par.Execute();
            Assert.Equal(mode == ParallelNodeFinishMode.AllClear ? BehaviorExecuteState.finishied : BehaviorExecuteState.failed, par.ExecuteState);

            par.SubNodes.AddLast(new Leaf());
            par.SubNodes.AddLast(new Leaf { Result = BehaviorExecuteState.failed });
            par.Reset();
            // With one finishing and one failing leaf, the first Execute runs each leaf once and
            // leaves the node Ready. The next Execute decides: AllClear fails because of the
            // failed leaf, and oneFinish finishes because of the finished one.
            par.Execute();
            Assert.Equal(BehaviorExecuteState.Ready, par.ExecuteState);
            Assert.All(par.SubNodes, n => Assert.Equal(1, ((Leaf)n).Runs));
            par.Execute();
            Assert.Equal(mode == ParallelNodeFinishMode.AllClear ? BehaviorExecuteState.failed : BehaviorExecuteState.finishied, par.ExecuteState);
        }
    }

    [Fact]
    public void KnockOverInterruptsSlowsAndReleases()
    {
        City();
        // P1 gets a Rigidbody so the buff has a body whose velocity it can set.
        Rigidbody body = P1.gameObject.AddComponent<Rigidbody>();
        // A cast is started for P1 so that Enter has something to interrupt.
        Step("Fire11");
        var buff = new BuffKnockOver(P2, 2, new Vector3(6, 2, 0)) { Owner = P1.BuffSystem };
        buff.Enter();
        Assert.Equal(1, P1.Interrupt);
        Assert.Null(P1.SkillSystem.SkillCasting);
        // While knocked over, held horizontal input does not move P1, and the interrupted cast has
        // left no BulletLine behind.
        Step("10 Horizontal1=1");
        Assert.Equal(0f, P1.Position.x);
        Assert.Empty(BulletManager.bullets.Values.OfType<BulletLine>());
        // Fifty Execute calls bring the horizontal speed from the given 6 down to 3, while the
        // vertical 2 and the z of 0 stay as given. Only x is rounded, because it comes out of
        // repeated float arithmetic.
        for (int i = 0; i < 50; i++)
        {
            buff.Execute();
        }
        Assert.Equal((3f, 2f, 0f), (MathF.Round(body.velocity.x, 3), body.velocity.y, body.velocity.z));
        // Exit clears the interrupt, and the same input then moves P1 to a positive x.
        buff.Exit();
        Assert.Equal(0, P1.Interrupt);
        Step("10 Horizontal1=1");
        Assert.True(P1.Position.x > 0);
    }

    [Fact]
    public void HealAndBuffDamagePassThroughHandlers()
    {
        City();
        P1.HP = 10000;
        P1.BeHeal(500, HealMode.EnergyBag, P2);
        Assert.Equal(10500, P1.HP);
        // The handler doubles HealValue before it is applied, so 1000 heals 2000 and gives 12500.
        // The next 10000 would reach 32500, so the expected 20000 shows that P1's HP is capped.
        P1.OnHealing += (s, e) => e.HealValue *= 2;
        P1.BeHeal(1000, HealMode.EnergyBag, P2);
        Assert.Equal(12500, P1.HP);
        P1.BeHeal(10000, HealMode.EnergyBag, P2);
        Assert.Equal(20000, P1.HP);

        // Without a handler, buff damage takes the full 1000. The handler then cuts Damage to a
        // quarter, so the second call removes 250 and leaves 18750.
        P1.BeDamageOverBuff(1000, null, DamageMode.Bullet);
        Assert.Equal(19000, P1.HP);
        P1.OnBeingDamageByBuff += (s, e) => e.Damage /= 4;
        P1.BeDamageOverBuff(1000, null, DamageMode.Bullet);
        Assert.Equal(18750, P1.HP);
    }

    [Fact]
    public void GeometryOfDirectionsLinesAndSphere()
    {
        Vector2 a = new Vector2(-1, 0), b = new Vector2(1, 0);
        // All four points are measured against the segment from a to b, not the whole line. (0.5,
        // 1) is 1 above it, (2, 1) lies past b and is √2 from b, (-2, 0) is 1 from a, and (0.3, 0)
        // lies on it.
        Assert.Equal(1, GameSystem.DistancePointToLine(new Vector2(0.5f, 1), a, b), 4);
        Assert.Equal(MathF.Sqrt(2), GameSystem.DistancePointToLine(new Vector2(2, 1), a, b), 4);
        Assert.Equal(1, GameSystem.DistancePointToLine(new Vector2(-2, -0f), a, b), 4);
        Assert.Equal(0, GameSystem.DistancePointToLine(new Vector2(0.3f, 0), a, b), 4);

        // Size 4 gives 12 points, all of unit length, while size 6 gives none.
        Vector3[] points = GameSystem.GetPointsOnSphere(Vector2.zero, 4);
        Assert.Equal(12, points.Length);
        Assert.All(points, p => Assert.Equal(1, p.magnitude, 4));
        Assert.Empty(GameSystem.GetPointsOnSphere(Vector2.zero, 6));
        // 16 gives 5 points an edge, 22.5° apart, so the fifth point is the corner (1, 0, 0)
        Vector3 corner = GameSystem.GetPointsOnSphere(Vector2.zero, 16)[4];
        Assert.Equal((1f, 0f, 0f), (MathF.Round(corner.x, 4), MathF.Round(corner.y, 4), MathF.Round(corner.z, 4)));
        Vector3 turnedFirst = GameSystem.GetPointsOnSphere(new Vector2(0, 90), 4)[0];
        Assert.Equal((1f, 0f, 0f), (MathF.Round(turnedFirst.x, 4), MathF.Round(turnedFirst.y, 4), MathF.Round(turnedFirst.z, 4)));

        // Directions become degrees counterclockwise from +x, in the range 0 to 360, and their
        // length does not matter: (0, 3) is 90, (-1, 0) is 180, and (0, -1) is 270 rather than
        // -90.
        Assert.Equal(90, GameSystem.ConvertDirationTOEularAngles(new Vector2(0, 3)), 3);
        Assert.Equal(180, GameSystem.ConvertDirationTOEularAngles(new Vector2(-1, 0)), 3);
        Assert.Equal(270, GameSystem.ConvertDirationTOEularAngles(new Vector2(0, -1)), 3);
        Vector2 d = GameSystem.ConvertEularAnglesToDiration(90);
        Assert.Equal((0f, 1f), (MathF.Round(d.x, 4), d.y));

        // The rotation for direction (1, 0) turns forward (0, 0, 1) onto +x.
        Vector3 facing = GameSystem.GetRotationOfDirection(new Vector2(1, 0)) * Vector3.forward;
        Assert.Equal((1f, 0f, 0f), (MathF.Round(facing.x, 4), MathF.Round(facing.y, 4), MathF.Round(facing.z, 4)));
        // The Vector2 (1, 1) widens to (1, 1, 0), and the matrix for direction (0, -2) must send
        // it to exactly (-1, -1), compared without rounding.
        Vector3 turned = GameSystem.GetMatrixOfDirection(new Vector2(0, -2)).MultiplyVector(new Vector2(1, 1));
        Assert.Equal((-1f, -1f), (turned.x, turned.y));
    }

    [Fact]
    public void ControllReadsPerPlayerAndValidSwitchesBlockBoth()
    {
        Load("Start");
        // Every input of both players is held in one step, so each Valid switch below has
        // something to block.
        string all = "Horizontal1=1 Horizontal2=1 MouseX1=1 MouseX2=1 Fire11 Fire12 Fire21 Fire22 Fire31 Fire32 Defend1 Defend2 Rush1 Rush2 TargetLock1 TargetLock2";
        // Input names end in the player number: Horizontal2 and Fire12 show up only when reading
        // player 2.
        Step("Horizontal2=-1 Fire12");
        Assert.Equal(-1f, Controll.getAxisLeft(2).x);
        Assert.Equal(0f, Controll.getAxisLeft(1).x);
        Assert.True(Controll.getFire1Down(2));
        Assert.False(Controll.getFire1Down(1));
        Step("");
        Step(all);
        var checks = new (string field, Func<int, bool> input)[]
        {
            ("LeftAxisValid", id => Controll.getAxisLeft(id).x != 0),
            ("RightAxisValid", id => Controll.getAxisRight(id).x != 0),
            ("Fire1Valid", Controll.getFire1Down),
            ("Fire2Valid", Controll.getFire2Down),
            ("Fire3Valid", Controll.getFire3Down),
            ("DefendValid", Controll.getDefendDown),
            ("RushValid", Controll.getRushDown),
            ("TargetLockValid", Controll.getTargetLockDown),
        };
        // Each switch is a static field on Controll: setting it false must silence that input for
        // both players. It is set back to true so later checks and tests see normal input.
        foreach (var check in checks)
        {
            var field = typeof(Controll).GetField(check.field);
            Assert.True(check.input(1) && check.input(2));
            field.SetValue(null, false);
            Assert.False(check.input(1) || check.input(2));
            field.SetValue(null, true);
        }
        // Fire2 and Fire3 are axes: release is only the first frame below 0.3 after a held one
        Step("Fire21 Fire31");
        Assert.Equal((false, false), (Controll.getFire2Up(1), Controll.getFire3Up(1)));
        Step("");
        Assert.Equal((true, true), (Controll.getFire2Up(1), Controll.getFire3Up(1)));
        Step("");
        Assert.Equal((false, false), (Controll.getFire2Up(1), Controll.getFire3Up(1)));
    }

    static float Area(Vector2 p, Vector2 q, Vector2 r)
    {
        // Half the absolute Vector2Ex.Cross of the three points is taken as the triangle's area,
        // which the arrow check relies on.
        return MathF.Abs(Vector2Ex.Cross(p, q, r)) / 2;
    }

    [Fact]
    public void TriangulatorClipsEarsWithAndWithoutFlip()
    {
        Vector2[] square = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        // The unflipped square is split into the triangles (3, 2, 1) and (1, 0, 3).
        Assert.Equal(new[] { 3, 2, 1, 1, 0, 3 }, new Triangulator(square).Triangulate());
        // Flipping reverses the points, so (0, 1), the last input point, comes first, and the
        // triangles are indexed into that reversed array.
        var flipped = new Triangulator(square, true);
        Assert.Equal(new Vector2(0, 1), flipped.Points[0]);
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, flipped.Triangulate());

        // A 2 by 2 square with a notch down to (1, 1) in its top edge: five corners give three
        // triangles, which is nine indices. Their areas must add up to 4 minus the notch of 1,
        // that is 3.
        Vector2[] arrow = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(1, 1), new Vector2(0, 2) };
        int[] t = new Triangulator(arrow).Triangulate();
        Assert.Equal(9, t.Length);
        float area = 0;
        for (int i = 0; i < t.Length; i += 3)
        {
            area += Area(arrow[t[i]], arrow[t[i + 1]], arrow[t[i + 2]]);
        }
        Assert.Equal(3, area, 4);
    }

    [Fact]
    public void VersionTextFollowsRevision()
    {
        // Revision 0 leaves the text at 0.9.0 and the number at 9000; revision 3 appends r3 and
        // makes the label Version=9003.
        Assert.Equal(("0.9.0", 9000), (VersionInfo.StaticToString(), VersionInfo.FullNumber));
        VersionInfo.Revision = 3;
        Assert.Equal(("0.9.0r3", "Version=9003"), (VersionInfo.StaticToString(), VersionInfo.FullLabel));
        // Revision is static, so it is set back to 0 for the tests that follow.
        VersionInfo.Revision = 0;
    }
}
