/*
 * Wobbles local x and y scale out of phase at animSpeed cycles per second. Boing adds 3 to that
 * frequency, decaying at boingDecay per second, so with defaults it fades in 0.06 seconds.
 */
using UnityEngine;

namespace Bubble.Players
{
	public class BubbleAnimation : MonoBehaviour
	{
		public Vector2 animMagnitude;
		public float animSpeed = 0.5f;

		public float boing;
		public float boingDecay = 50;

		float time;

		public void Boing()
		{
			boing = 3;
		}

		void Update()
		{
			if (boing > 0)
			{
				boing = Mathf.Max(boing - Time.deltaTime * boingDecay, 0);
			}

			time += Time.deltaTime;
			var theta = Mathf.PI * 2 * time * (animSpeed + boing);
			var widthWobble = Mathf.Sin(theta) * animMagnitude.x;
			var heightWobble = Mathf.Cos(theta + 0.5f) * animMagnitude.y;
			transform.localScale = new Vector3(1 + widthWobble, 1 + heightWobble, 1);
		}
	}
}
