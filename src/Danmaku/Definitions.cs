/*
 * Shared enums and handler delegates for the danmaku game: behavior-tree execution modes and
 * results, buff kinds, character movement states, damage and heal sources, and skill phases.
 */
namespace Danmaku
{
    public enum ActionListExecuteMode
    {
        loop = 0,
        line = 1,
        consume = 2,
    }

    public enum BehaviorExecuteState
    {
        finishied = 0,
        executing = 1,
        failed = 2,
        Ready = 3,
    }

    public delegate void BehaviorTreeEventHandler<T>(BehaviorTree<T> sender);

    public enum BuffType
    {
        buff = 0,
        debuff = 1,
    }

    /// <summary>
    /// YoumuCharacter.MoveFrame picks its speed from this value, and SkillTVBeam picks its beam
    /// pattern from it.
    /// </summary>
    public enum CharacterState
    {
        Stand = 0,
        Rush = 1,
        Defend = 2,
        Move = 3,
    }

    public delegate void DamageBuffEventHandler(object sender, DamageBuffEventArgs e);

    public delegate void DamageEventHandler<T>(object sender, DamageEventArgs<T> e);

    public enum DamageMode
    {
        Bullet = 0,
    }

    public delegate void HealEventHandler(object sender, HealEventArgs e);

    public enum HealMode
    {
        EnergyBag = 0,
    }

    public enum ParallelNodeFinishMode
    {
        AllClear = 0,
        oneFinish = 1,
    }

    /// <summary>
    /// Each phase has a matching override on Skill subclasses: InActive, Casting and AfterComplete.
    /// </summary>
    public enum SkillActionPhase
    {
        InActive = 0,
        Casting = 1,
        AfterComplete = 2,
    }
}
