/*
 * Global match state and shared math for the danmaku code. Static fields hold scores, pause
 * timing, the battlefield radius, the two characters with their joystick names, and difficulty.
 * Bullets read Player, PlayerEnemy and BattleFieldRadius, and call the helpers to turn 2D
 * directions into angles, rotations and matrices, to measure distance to a segment for hit tests,
 * and to spread points over a sphere. Gameplay runs in 2D (x, y), and the helpers map it to
 * Unity's XZ plane.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Danmaku
{
    public class GameSystem
    {
        public static int APoint = 0;
        public static int BPoint = 0;
        //Timing
        public static float TimePaused { get; set; }
        public static float TimePausedTotal { get; set; }
        public static GameObject endcg;

        /// <summary>
        /// Bullets recycle at this radius plus their own margin of 10, 15 or 20.
        /// </summary>
        public static float BattleFieldRadius = 15f;
        //PlayerA
        private static Character player;

        /// <summary>
        /// Setting the enemy also stores the first joystick's name. With none connected, the stored
        /// name is left unchanged.
        /// </summary>
        public static Character PlayerEnemy
        {
            get { return playerEnemy; }
            set
            {
                playerEnemy = value;
                if (Input.GetJoystickNames() != null)
                {
                    if (Input.GetJoystickNames().Length > 0)
                    {
                        EnemyJoyStickName = Input.GetJoystickNames()[0];
                        Debug.Log("JoyStick Init");
                    }
                }
            }
        }
        //PlayerB
        private static Character playerEnemy;

        /// <summary>
        /// Setting the player stores the second joystick's name, but only when at least two are
        /// connected.
        /// </summary>
        public static Character Player
        {
            get { return player; }
            set
            {
                player = value; if (Input.GetJoystickNames() != null)
                {
                    if (Input.GetJoystickNames().Length > 1)
                    {
                        PlayerJoyStickName = Input.GetJoystickNames()[1];
                    }
                }
            }
        }
        public static string EnemyJoyStickName = string.Empty;
        public static string PlayerJoyStickName = string.Empty;
        public static bool ALock;

        public static bool BLock;

        public static int Difficulty = 3;

        //Pause
        public static bool paused;
        /// <summary>
        /// Must be paired with PauseClose: TimePaused holds the start time until PauseClose turns
        /// it into the pause length.
        /// </summary>
        public static void PauseOpen()
        {
            TimePaused = Time.time;
            paused = true;
        }

        /// <summary>
        /// Uses half-angle formulas for a rotation about z: for a unit (x, y) at angle θ, beta is
        /// cos(θ/2) and alpha is sin(θ/2). Example: (0, 1) gives beta = alpha ≈ 0.707 and returns
        /// 90. The vector (-1, 0) makes beta 0, which the 180° quaternion handles. A zero vector
        /// stays zero after Normalize and returns 0.
        /// </summary>
        public static float ConvertDirationTOEularAngles(Vector2 value)
        {
            value.Normalize();
            float beta = Mathf.Sqrt(2 + 2 * value.x) / 2;
            Quaternion orientation;
            if (beta == 0)
            {
                orientation = new Quaternion(0, 0, 1, 0);
            }
            else
            {
                float alpha = value.y / (2 * beta);
                orientation = new Quaternion(0, 0, alpha, beta);
            }
            return orientation.eulerAngles.z;
        }
        /// <summary>
        /// Inverse of the conversion above, in degrees: 90 gives about (0, 1).
        /// </summary>
        public static Vector2 ConvertEularAnglesToDiration(float value)
        {
            value *= Mathf.Deg2Rad;
            return new Vector2(Mathf.Cos(value), Mathf.Sin(value));
        }

        /// <summary>
        /// A 2D rotation in the upper-left block whose second column is (x, y), so it carries (0,
        /// 1) onto the normalized direction.
        /// </summary>
        public static Matrix4x4 GetMatrixOfDirection(Vector2 direction)
        {
            direction.Normalize();
            Matrix4x4 result = Matrix4x4.identity;
            result.m00 = result.m11 = direction.y;
            result.m10 = -direction.x;
            result.m01 = direction.x;
            return result;
        }
        /// <summary>
        /// The same rotation on the XZ plane: forward (0, 0, 1) maps to (x, 0, y), which matches
        /// the bullets' (x, y) to (x, 0, y) mapping.
        /// </summary>
        public static Quaternion GetRotationOfDirection(Vector2 direction)
        {
            direction.Normalize();
            Matrix4x4 temp = Matrix4x4.identity;
            temp.m00 = temp.m22 = direction.y;
            temp.m20 = -direction.x;
            temp.m02 = direction.x;
            return temp.rotation;
        }
        public static void PauseClose()
        {
            // Example: paused at 10.0 and resumed at 13.5 gives TimePaused 3.5, which is added to
            // the total.
            TimePaused = Time.time - TimePaused;
            TimePausedTotal += TimePaused;
            paused = false;
        }
        /// <summary>
        /// Returns the distance from Point to the segment between LineStart and LineEnd
        /// </summary>
        public static float DistancePointToLine(Vector2 Point, Vector2 LineStart, Vector2 LineEnd)
        {
            Vector2 PointToStart, PointToEnd;
            PointToStart = Point - LineStart;
            PointToEnd = Point - LineEnd;
            // The Vector2 values widen to z = 0, so this is the z of the cross product, twice the
            // area of the triangle point-start-end.
            float CrossMagnitude = Vector3.Cross(PointToStart, PointToEnd).magnitude;
            float DistancePointToStart = PointToStart.magnitude;
            float DistancePointToEnd = PointToEnd.magnitude;
            // In the collinear case, a dot product of 0 or less means the two vectors point
            // opposite ways, so the point lies on the segment. Otherwise the nearer end is
            // closest. A zero-length segment also lands here, so there is no division by zero
            // below.
            if (CrossMagnitude == 0)
            {
                if (Vector3.Dot(PointToStart, PointToEnd) <= 0)
                {
                    return 0;
                }
                else
                {
                    return (DistancePointToStart < DistancePointToEnd) ? DistancePointToStart : DistancePointToEnd;
                }
            }
            Vector2 LineDirection = LineEnd - LineStart;
            float Distance_StartTOEnd = LineDirection.magnitude;
            Vector2 EndToStart = -LineDirection; //Vector rotate 180
            // If the projection falls before the start or past the end, the nearest end is the
            // answer. Otherwise the distance is the doubled area divided by the base. Example:
            // point (1, 1) against (0, 0)-(2, 0) gives 2 / 2 = 1.
            if (Vector2.Dot(PointToStart, LineDirection) < 0)
            {
                return (DistancePointToStart);
            }
            else if (Vector2.Dot(PointToEnd, EndToStart) < 0)
            {
                return (DistancePointToEnd);
            }
            else
            {
                return CrossMagnitude / Distance_StartTOEnd;
            }
        }
        /// <summary>
        /// Return points postion on the sphere which take centent of Vector(1,0,0) as center,then Rotate centent
        /// by AngleDiration(XRotation:Spiral, YRotation : Pitch) to generate points,the number of points depend on PlateCount
        /// PlateCount has to divided by 4 without remainder          0 = (PlateCount % 4)         initial center = Vector(1 , 0 , 0)
        /// </summary>
        public static Vector3[] GetPointsOnSphere(Vector2 AngleDiration, int PlateCount)
        {
            LinkedList<Vector3> PointList = new LinkedList<Vector3>();
            // Any other count leaves the list empty and returns an empty array. Each call gets
            // PlateCount / 4 + 1 points per edge, so 4 gives 2.
            if (PlateCount % 4 == 0)
            {
                int eachEdgePointCount = PlateCount / 4 + 1;
                InsertPointsTri(PointList, eachEdgePointCount, new Vector3(0, 0, 1));
                InsertPointsTri(PointList, eachEdgePointCount, new Vector3(1, 0, 0));
                InsertPointsTri(PointList, eachEdgePointCount, new Vector3(0, 0, -1));
                InsertPointsTri(PointList, eachEdgePointCount, new Vector3(-1, 0, 0));
            }
            Vector3[] Result = new Vector3[PointList.Count];
            int Count = 0;
            foreach (var item in PointList)
            {
                Result[Count] = Quaternion.Euler(AngleDiration.x, AngleDiration.y, 0) * item;
                Count++;
            }
            return Result;
        }

        /// <summary>
        /// Here PlateCount is the points per edge, n. Each pass adds a ring of 3(n - 1) points: n -
        /// 1 steps of 90/(n - 1) degrees about Y, then about Z, then about X, leaving out the last
        /// step. It then moves P1 inward and shrinks n by 2. An odd n ends with one centre point.
        /// For n = 2 the inner loops run zero times and give 3 points; for n = 1 only P1 is added.
        /// </summary>
        private static void InsertPointsTri(LinkedList<Vector3> pointList, int PlateCount, Vector3 P1)
        {
            Matrix4x4 tempHorizontalM = Matrix4x4.Rotate(Quaternion.Euler(0, 90f / (PlateCount - 1), 0));
            Matrix4x4 tempVerticalM = Matrix4x4.Rotate(Quaternion.Euler(90f / (PlateCount - 1), 0, 0));
            Matrix4x4 tempUnderM = Matrix4x4.Rotate(Quaternion.Euler(0, 0, 90f / (PlateCount - 1)));
            while (PlateCount > 1)
            {
                pointList.AddLast(P1);                                   //Add A
                Vector3 tempBeforeP1 = P1;
                for (int Count = 0; Count < PlateCount - 2; Count++)        //Horizontal Rotation
                {
                    tempBeforeP1 = tempHorizontalM.MultiplyVector(tempBeforeP1);
                    pointList.AddLast(tempBeforeP1);
                    Debug.Log(tempBeforeP1);
                }
                tempBeforeP1 = tempHorizontalM.MultiplyVector(tempBeforeP1);//2nd->3rd
                pointList.AddLast(tempBeforeP1);                            //Add B
                for (int Count = 0; Count < PlateCount - 2; Count++)        //Vertical Rotation
                {
                    tempBeforeP1 = tempUnderM.MultiplyVector(tempBeforeP1);
                    pointList.AddLast(tempBeforeP1);
                    Debug.Log(tempBeforeP1);
                }
                tempBeforeP1 = tempUnderM.MultiplyVector(tempBeforeP1);     //3rd->4th
                pointList.AddLast(tempBeforeP1);                            //Add C
                for (int Count = 0; Count < PlateCount - 2; Count++)        //Back to Origin
                {
                    tempBeforeP1 = tempVerticalM.MultiplyVector(tempBeforeP1);
                    pointList.AddLast(tempBeforeP1);
                    Debug.Log(tempBeforeP1);
                }
                tempBeforeP1 = tempVerticalM.MultiplyVector(tempBeforeP1);  //4th->5th
                PlateCount -= 2;
                P1 = (tempHorizontalM * tempVerticalM.inverse).MultiplyVector(tempBeforeP1);
            }
            if (PlateCount == 1)
            {
                pointList.AddLast(P1);                                      //Add Last Point
            }
        }
    }//class
}//namespace
