using UnityEngine;

namespace AmplifyImpostors
{
	public static class Vector2Ex
	{
		/// <summary>
		/// (b - a) x (c - a) 的 z 分量
		/// </summary>
		public static float Cross( Vector2 a, Vector2 b, Vector2 c )
		{
			return ( ( b.x - a.x ) * ( c.y - a.y ) ) - ( ( b.y - a.y ) * ( c.x - a.x ) );
		}
	}
}
