// Stand-in for Unity's Transform: the hierarchy (parent, children), local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue = Vector3.zero;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localEulerValue = Vector3.zero;
		Vector3 localScaleValue = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set
			{
				localRotationValue = value;
				localEulerValue = value.eulerAngles;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Quaternion.Wrap(localEulerValue.x), Quaternion.Wrap(localEulerValue.y), Quaternion.Wrap(localEulerValue.z)); }
			set
			{
				localEulerValue = value;
				localRotationValue = Quaternion.Euler(value);
			}
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
			return parentValue == null ? p : parentValue.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
			return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Quaternion q = localRotationValue * Quaternion.Euler(xAngle, yAngle, zAngle);
			if (localEulerValue.x == 0f && localEulerValue.y == 0f && xAngle == 0f && yAngle == 0f)
			{
				localEulerValue = new Vector3(0f, 0f, Quaternion.Wrap(localEulerValue.z + zAngle));
				localRotationValue = q;
			}
			else
			{
				localRotation = q;
			}
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentValue)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.parentValue)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make " + name + " a child of its own child " + parent.name);
					return;
				}
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			AttachTo(parent);
			if (worldPositionStays)
			{
				position = worldPosition;
				if (worldRotation != rotation)
				{
					rotation = worldRotation;
				}
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			bool isActive = gameObject.activeInHierarchy;
			if (!wasActive && isActive)
			{
				gameObject.RunActivation();
			}
			else if (wasActive && !isActive)
			{
				gameObject.RunDeactivation();
			}
		}

		// hierarchy change alone, local values kept, no lifecycle calls
		internal void AttachTo(Transform parent)
		{
			if (parentValue != null)
			{
				parentValue.children.Remove(this);
			}
			parentValue = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		internal void CopyLocalFrom(Transform other)
		{
			localPositionValue = other.localPositionValue;
			localRotationValue = other.localRotationValue;
			localEulerValue = other.localEulerValue;
			localScaleValue = other.localScaleValue;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentValue != null)
				{
					t = t.parentValue;
				}
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		// "a/b/c" path of child names, inactive children included
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part && !child.gameObject.destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
