/*
 * Reads per-player input from the Unity Input Manager by appending the player ID to each axis or
 * button name; player 2's move axis, for example, is "Horizontal2", so every name must exist for
 * each ID in use. Each static Valid flag disables one input for every player at once: axes then
 * return Vector2.zero and buttons return false. Fire1, Defend, Rush and TargetLock use button
 * queries in held, pressed-this-frame and released-this-frame forms. Fire2 and Fire3 are read as
 * axes that count as pressed above 0.3; their release queries compare with the previous call, so
 * they must be polled once a frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对接ControlButton.cs，用于控制输入
/// </summary>


/// <summary>
/// 摇杆的按键操作，建议右侧面向单箭头，一个摇杆一个侧面，面向确定
/// 左侧左侧双箭头，左摇杆的方向和面向同时用右侧摇杆确定然后左侧摇杆松手，两个摇杆的两个方向确定
/// 若移动方向和宇宙方向不一致则后续技能的释放面向宇宙方向
/// 例如A东B北，且B按下时A发射子弹，则子弹发射方向为北，若A为单箭头摇杆，则两者重合
/// </summary>

//新版左右摇杆控制机制

public static class Controll
{

    /// <summary>
    /// Global switches shared by both players; setting one to false blocks that input until it is
    /// set true again.
    /// </summary>
    public static bool LeftAxisValid = true;
    public static bool RightAxisValid = true;
    public static bool Fire1Valid = true;
    public static bool Fire2Valid = true;
    public static bool Fire3Valid = true;
    public static bool DefendValid = true;
    public static bool RushValid = true;
    public static bool TargetLockValid = true;

    // 扳机是轴，没有 GetButtonUp：记下上一次查询时是否按下
    private static readonly Dictionary<string, bool> triggerHeld = new Dictionary<string, bool>();

    public static Vector2 getAxisLeft(int PlayerID)
    {
        if (LeftAxisValid)
        {
            // GetAxis returns a value in [-1, 1] for each component, so a diagonal vector can be
            // longer than 1.
            return new Vector2(Input.GetAxis("Horizontal" + PlayerID), Input.GetAxis("Vertical" + PlayerID));
        }
        return Vector2.zero;
    }

    public static Vector2 getAxisRight(int PlayerID)
    {
        if (RightAxisValid)
        {
            return new Vector2(Input.GetAxis("MouseX" + PlayerID), Input.GetAxis("MouseY" + PlayerID));
        }
        return Vector2.zero;
    }

    public static bool getFire1Down(int PlayerID)
    {
        // GetButtonDown is true only in the frame the button goes down, so it must be polled every
        // frame to catch the press.
        return (Input.GetButtonDown("Fire1" + PlayerID) && Fire1Valid);
    }

    public static bool getFire2Down(int PlayerID)
    {
        // The axis is compared on every call, so this stays true on every frame the trigger is
        // held past 0.3: a value of 0.5 returns true and 0.2 returns false.
        return Input.GetAxis("Fire2" + PlayerID) > 0.3f && Fire2Valid;
    }

    public static bool getFire3Down(int PlayerID)
    {
        return Input.GetAxis("Fire3" + PlayerID) > 0.3f && Fire3Valid;
    }

    public static bool getFire1(int PlayerID)
    {
        return (Input.GetButton("Fire1" + PlayerID) && Fire1Valid);
    }

    public static bool getFire2(int PlayerID)
    {
        return Input.GetAxis("Fire2" + PlayerID) > 0.3f && Fire2Valid;
    }

    public static bool getFire3(int PlayerID)
    {
        return Input.GetAxis("Fire3" + PlayerID) > 0.3f && Fire3Valid;
    }

    public static bool getFire1Up(int PlayerID)
    {
        return (Input.GetButtonUp("Fire1" + PlayerID) && Fire1Valid);
    }

    public static bool getFire2Up(int PlayerID)
    {
        return getTriggerUp("Fire2" + PlayerID) && Fire2Valid;
    }

    public static bool getFire3Up(int PlayerID)
    {
        return getTriggerUp("Fire3" + PlayerID) && Fire3Valid;
    }

    private static bool getTriggerUp(string axisName)
    {
        bool wasHeld = triggerHeld.TryGetValue(axisName, out bool held) && held;
        triggerHeld[axisName] = Input.GetAxis(axisName) > 0.3f;
        return wasHeld && !triggerHeld[axisName];
    }

    public static bool getDefend(int PlayerID)
    {
        return (Input.GetButton("Defend" + PlayerID) && DefendValid);
    }

    public static bool getDefendDown(int PlayerID)
    {
        return (Input.GetButtonDown("Defend" + PlayerID) && DefendValid);
    }

    public static bool getDefendUp(int PlayerID)
    {
        return (Input.GetButtonUp("Defend" + PlayerID) && DefendValid);
    }

    public static bool getRush(int PlayerID)
    {
        return (Input.GetButton("Rush" + PlayerID) && RushValid);
    }

    public static bool getRushDown(int PlayerID)
    {
        return (Input.GetButtonDown("Rush" + PlayerID) && RushValid);
    }
    public static bool getRushUp(int PlayerID)
    {
        return (Input.GetButtonUp("Rush" + PlayerID) && RushValid);
    }

    public static bool getTargetLock(int PlayerID)
    {
        return (Input.GetButton("TargetLock" + PlayerID) && TargetLockValid);
    }

    public static bool getTargetLockDown(int PlayerID)
    {
        return (Input.GetButtonDown("TargetLock" + PlayerID) && TargetLockValid);
    }

    public static bool getTargetLockUp(int PlayerID)
    {
        return (Input.GetButtonUp("TargetLock" + PlayerID) && TargetLockValid);
    }
}
