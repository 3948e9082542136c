/*
 * Quits the application when Cancel is released, and on a LevelEndMessage plays a sound, waits two
 * seconds, loads the next scene, then fades the child TextMesh from transparent to black over
 * three seconds. The fade only keeps running after LoadScene while this object is not destroyed by
 * the load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using Bubble.Messaging;
using Bubble.Interaction;

namespace Bubble
{
	public class Director : MonoBehaviour
	{
		private AudioSource sound;
		private TextMesh text;

		private void Awake()
		{
			sound = GetComponentInChildren<AudioSource>();
			text = GetComponentInChildren<TextMesh>();
		}

		private void Update()
		{
			if (Input.GetButtonUp("Cancel"))
			{
				Application.Quit();
			}
		}

		private void OnEnable()
		{
			MessageBus.Subscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnDisable()
		{
			MessageBus.Unsubscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnLevelEnd(LevelEndMessage message)
		{
			var scene = SceneManager.GetActiveScene();
			// The next scene is the following build index, so from index 2 it loads 3.
			var nextScene = scene.buildIndex + 1;
			sound.Play();
			StartCoroutine(LoadNextLevel(nextScene));
		}

		private IEnumerator LoadNextLevel(int nextScene)
		{
			yield return new WaitForSeconds(2);
			SceneManager.LoadScene(nextScene);

			var elapsed = 0f;
			while (elapsed < 3)
			{
				elapsed += Time.deltaTime;
				// Alpha rises linearly with elapsed time; at 1.5 seconds it is 0.5.
				var alpha = elapsed / 3;
				text.color = new Color(0, 0, 0, alpha);
				yield return null;
			}
		}
	}
}
