using UnityEngine;

/// <summary>
/// The camera that shows the world; its view is the world's bounds.
/// </summary>
public class WorldCamera : MonoBehaviour
{
	#region Getter and Setters

	public static WorldCamera Instance { get; private set; }

	#endregion

	#region Start Up

	private void Awake()
	{
		Instance = this;
	}

	#endregion

	#region Functions

	/// <summary>
	/// True inside the camera's view in world units, widened by a_margin on each side.
	/// </summary>
	public bool IsWithinWorldBounds(Vector3 a_pos, Vector2 a_margin)
	{
		Camera cam = GetComponent<Camera>();
		Vector3 min = cam.ScreenToWorldPoint(Vector3.zero);
		Vector3 max = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

		return a_pos.x > min.x - a_margin.x && a_pos.x < max.x + a_margin.x && a_pos.y > min.y - a_margin.y && a_pos.y < max.y + a_margin.y;
	}

	#endregion
}
