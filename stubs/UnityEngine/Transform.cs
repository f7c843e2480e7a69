//Stand-in for the Unity engine: a transform whose children follow its position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		private const float Deg2Rad = MathF.PI / 180;

		private Vector3 m_localPosition;
		private Transform m_parent;
		private List<Transform> m_children = new List<Transform>();

		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		//Setting it, or null, keeps the world position
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 worldPos = position;
				if(m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if(m_parent != null) m_parent.m_children.Add(this);
				position = worldPos;
			}
		}

		public int childCount { get { return m_children.Count; } }

		//The z axis turned by eulerAngles (x, then y); setting it points that axis along the vector with no roll
		public Vector3 forward
		{
			get
			{
				float x = eulerAngles.x * Deg2Rad, y = eulerAngles.y * Deg2Rad;
				return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
			}
			set
			{
				if(value.magnitude == 0) return;
				float x = MathF.Atan2(-value.y, MathF.Sqrt(value.x * value.x + value.z * value.z));
				eulerAngles = new Vector3(x, MathF.Atan2(value.x, value.z), 0) / Deg2Rad;
			}
		}

		public Transform GetChild(int a_index)
		{
			return m_children[a_index];
		}

		public void Rotate(float a_x, float a_y, float a_z)
		{
			eulerAngles += new Vector3(a_x, a_y, a_z);
		}
	}
}
