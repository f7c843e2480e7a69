//Stand-in for the Unity engine: the built-in components that the game's scripts use.
namespace UnityEngine
{
	//Orthographic: the screen centre is the camera's x and y, the screen height 2 * orthographicSize units
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 a_pos)
		{
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 camPos = transform.position;
			return new Vector3(camPos.x + (a_pos.x - Screen.width * 0.5f) * unitsPerPixel, camPos.y + (a_pos.y - Screen.height * 0.5f) * unitsPerPixel, camPos.z + a_pos.z);
		}
	}

	//Draws nothing: the stand-in has no renderer
	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}
}
