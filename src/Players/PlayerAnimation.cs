/*
 * Feeds running speed, grounded and running state into the Animator each frame and yaws the model
 * to plus or minus 90 degrees to face right or left. Run playback speed is runningSpeed over
 * runAnimationSpeed, so 6 over 2 plays at 3.
 */
using UnityEngine;

namespace Bubble.Players
{
	public class PlayerAnimation : MonoBehaviour
	{
		private Animator anim;

		public float runningSpeed { get; set; }
		public bool running { get; set; }
		public bool grounded { get; set; }
		public bool movingLeft { get; set; }
		public float runAnimationSpeed = 2;

		void Awake()
		{
			anim = GetComponentInChildren<Animator>();
		}

		void Update()
		{
			var animSpeed = running ? (runningSpeed / runAnimationSpeed) : 1;
			anim.SetFloat("RunningSpeed", animSpeed);
			anim.SetBool("Grounded", grounded);
			anim.SetBool("Running", running);

			var facing = movingLeft ? -1 : 1;
			transform.localEulerAngles = new Vector3(0, facing * 90, 0);
		}
	}
}
