/*
 * A character that moves on the x-z ground plane. Position maps world x and z to a Vector2, and
 * setting it puts the body at height 0. Facing comes from the model child's yaw. MoveFrame steps
 * the position each frame, at a speed chosen by the current state.
 */
using UnityEngine;
using Danmaku;

public class CharacterB : Character
{
    private bool directionLock;
    public override bool DirectionLock
    {
        get
        {
            return directionLock;
        }

        set
        {
            directionLock = value;
        }
    }

    public override Vector2 Direction
    {
        get
        {
			// Yaw 0 gives (0, 1), facing +z; yaw 90 gives (1, 0), facing +x.
			var ConvertAngle =  Mathf.Deg2Rad * model.transform.eulerAngles.y;
			return new Vector2( Mathf.Sin(ConvertAngle) , Mathf.Cos(ConvertAngle));
        }
        set
        {
            var targetRotation = Quaternion.LookRotation(new Vector3(value.x, 0.0f, value.y), Vector3.up);
        }
    }

    public override Vector2 Position
    {
        get
        {
            return new Vector2(transform.position.x, transform.position.z);
        }
        set
        {
            transform.position = new Vector3(value.x, 0, value.y);
        }
    }

    public override float AngleDiration
    {
        get
        {
			return model.transform.eulerAngles.y;
        }
        set
        {
			model.transform.eulerAngles = new Vector3 (0f, value, 0f);
        }
    }

    public Transform model;

    /// <summary>
    /// Rush moves by the raw vector per second, so its length sets the speed: (3, 4) covers 5 units
    /// a second. Move normalizes it to (0.6, 0.8) at 5 units a second and Defend at 2, and other
    /// states do not move.
    /// </summary>
    public override void MoveFrame(Vector2 Direction) {
        Vector2 directionNormalzied = Direction.normalized;
        switch (state)
        {
            case (CharacterState.Rush): {
                    this.Position = this.Position + Direction * Time.deltaTime;
                    break;
                }
            case (CharacterState.Defend):
                {
                    this.Position = this.Position + directionNormalzied * Time.deltaTime * 2;
                    break;
                }
            case (CharacterState.Move):
                {
                    this.Position = this.Position + directionNormalzied * Time.deltaTime * 5;
                    break;
                }
        }
    }

    public override void OnLifeZero()
    {
    }
}
