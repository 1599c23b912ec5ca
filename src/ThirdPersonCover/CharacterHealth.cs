using UnityEngine;

namespace ThirdPersonCover
{
	/// <summary>
	/// Simple component which regenerates health over time.
	/// Receives hits from <see cref="Damagable"/> and sends an 'OnDead' message after depleting the given health,
	/// which the parent model should respond to by playing a dead animation and deactivating character control.
	/// </summary>
	public class CharacterHealth : MonoBehaviour
	{
		/// <summary>
		/// Current health of the character.
		/// </summary>
		[Range(0f, 1000f)]
		[Tooltip("Current health of the character.")]
		public float Health = 100f;

		/// <summary>
		/// Max health to regenerate to.
		/// </summary>
		[Range(0f, 1000f)]
		[Tooltip("Max health to regenerate to.")]
		public float MaxHealth = 100f;

		/// <summary>
		/// Amount of health regenerated per second.
		/// </summary>
		[Tooltip("Amount of health regenerated per second.")]
		public float Regeneration;

		/// <summary>
		/// Regenerate health, clamped to max health.
		/// </summary>
		void LateUpdate()
		{
			// apply health change and clamp in range
			Health = Mathf.Clamp(Health + Regeneration * Time.deltaTime, 0f, MaxHealth);
		}

		/// <summary>
		/// Hit method received from <see cref="Damagable"/>.
		/// Reduces health and sends a 'OnDead' message if health is depleted.
		/// </summary>
		/// <param name="hit">Hit data such as the damage amount.</param>
		public void OnHit(Hit hit)
		{
			// apply hit damage
			Health -= hit.Damage;
			
			// check for depleted health
			if (Health <= 0f)
			{
				// OnDead method should be implemented in the parent model to handle this message
				SendMessage("OnDead");
			}
		}
	}
}
