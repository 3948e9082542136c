/*
 * Toggles the Button under the same Root when a collider on the Button layer hits this object,
 * then swaps the body and glow materials to match the new state. A one-second cooldown, counted
 * down in Update, ignores repeat hits.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Interaction
{
	public class ButtonContact : MonoBehaviour
	{
		public Material onMaterial;
		public Material offMaterial;
		public Material onGlow;
		public Material offGlow;

		private Button button;
		private Renderer view;
		private Renderer glowView;
		private float coolingDown;

		private float cooldown = 1;

		private void Awake()
		{
			var root = GetComponentInParent<Root>();
			button = root.GetComponentInChildren<Button>();
			view = GetComponent<Renderer>();
			// The glow renderer must be on the first child transform.
			glowView = transform.GetChild(0).GetComponent<Renderer>();

			// Only the body material is set here; the glow material is set on the first toggle.
			view.material = button.switched ? onMaterial : offMaterial;
		}

		private void OnCollisionEnter(UnityEngine.Collision collision)
		{
			var other = collision.collider.gameObject;
			if (other.layer == Layer.Button)
			{
				Activate();
			}
		}

		private void Activate()
		{
			if (coolingDown <= 0)
			{
				button.Toggle();
				view.material = button.switched ? onMaterial : offMaterial;
				glowView.material = button.switched ? onGlow : offGlow;
				// Resetting to cooldown means Update must run for one second before the next
				// toggle is accepted.
				coolingDown = cooldown;
			}
		}

		private void Update()
		{
			if (coolingDown > 0)
			{
				coolingDown -= Time.deltaTime;
			}
		}
	}
}
