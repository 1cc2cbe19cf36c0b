using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>
	/// Constraint that can be used to drive the position and/or rotation of a Transform.
	/// </summary>
	[Serializable]
	public abstract class Constraint
	{
		/// <summary>
		/// If null, this Constraint is considered invalid and will not be used.
		/// </summary>
		public Transform transform;
		/// <summary>
		/// Weight of the Constraint.
		/// </summary>
		public float weight;
		
		/// <summary>
		/// Check if the constraint is valid (if transform is not null).
		/// </summary>
		public bool isValid
		{
			get
			{
				// Unity's overloaded null check also treats a destroyed Transform as null.
				return transform != null;
			}
		}

		/// <summary>
		/// Drive the position and/or rotation of a Transform.
		/// </summary>
		public abstract void UpdateConstraint();
	}

	[Serializable]
	/// <summary>
	/// Constraint that can be used to drive the position of a Transform.
	/// </summary>
	public class ConstraintPosition: Constraint
	{
		public Vector3 position;
		
		/// <summary>
		/// Leaves transform null and weight 0, so the constraint does nothing until both are set.
		/// </summary>
		public ConstraintPosition() {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="transform">Transform to drive.</param>
		public ConstraintPosition(Transform transform)
		{
			this.transform = transform;
		}

		/// <summary>
		/// Drive the position of the Transform.
		/// </summary>
		public override void UpdateConstraint()
		{
			// Lerp clamps weight to 0..1, so any weight of 1 or more snaps fully. A weight of 0.25
			// moves a quarter of the remaining distance per call.
			if (weight <= 0f) return;
			if (!isValid) return;
			
			transform.position = Vector3.Lerp(transform.position, position, weight);
		}
	}

	[Serializable]
	/// <summary>
	/// Constraint that can be used to drive the rotation of a Transform.
	/// </summary>
	public class ConstraintRotation: Constraint
	{
		public Quaternion rotation;

		public ConstraintRotation() {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="transform">Transform to drive.</param>
		public ConstraintRotation(Transform transform)
		{
			this.transform = transform;
		}

		/// <summary>
		/// Drive the rotation of the Transform.
		/// </summary>
		public override void UpdateConstraint()
		{
			if (weight <= 0f) return;
			if (!isValid) return;
			
			// Slerp clamps weight the same way as the position constraint.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, weight);
		}
	}
}
