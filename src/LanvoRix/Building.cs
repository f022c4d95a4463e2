using System;
using UnityEngine;

namespace LanvoRix
{
	/// <summary>
	/// A building on the island: it is constructed and demolished over a time, and Update finishes either
	/// when its time is up.
	/// </summary>
	public class Building : MonoBehaviour
	{
		public BuildingState state = BuildingState.Normal;
		/// <summary>
		/// Seconds; prefab values.
		/// </summary>
		public float constructionDuration = 30f;
		public float demolishDuration = 10f;

		protected float constructionEnd;
		protected float demolishEnd;

		public double ConstructionTimeLeft
		{
			get { return state == BuildingState.Constructing ? Math.Max(0.0, constructionEnd - Time.time) : 0.0; }
		}

		public double DemolishTimeLeft
		{
			get { return state == BuildingState.Demolishing ? Math.Max(0.0, demolishEnd - Time.time) : 0.0; }
		}

		public virtual void StartConstruction()
		{
			state = BuildingState.Constructing;
			constructionEnd = Time.time + constructionDuration;
		}

		public virtual void FinishConstruction()
		{
			state = BuildingState.Normal;
		}

		public virtual void StartDemolishing()
		{
			state = BuildingState.Demolishing;
			demolishEnd = Time.time + demolishDuration;
		}

		public virtual void FinishDemolishing()
		{
			Destroy(gameObject);
		}

		protected virtual void Update()
		{
			if (state == BuildingState.Constructing && Time.time >= constructionEnd) {
				FinishConstruction();
			} else if (state == BuildingState.Demolishing && Time.time >= demolishEnd) {
				FinishDemolishing();
			}
		}
	}
}
