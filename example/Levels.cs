using UnityEngine;
using UnityEngine.SceneManagement;

using Bubble.Effects;
using Bubble.Fans;
using Bubble.Interaction;
using Bubble.Nesting;
using Bubble.Players;
using Bubble.Players.Test;
using Bubble.Shapeshifting;
using Bubble.Shapeshifting.Test;

namespace Bubble.Example
{
	/// <summary>
	/// Builds each level in code as its scene and prefabs would. Templates kept under the inactive
	/// Prefabs object stand in for prefab assets; missing art is a blank Material on a Renderer.
	/// </summary>
	public static class Levels
	{
		/// <summary>
		/// Set by Build; State reads them, so Build must run first. Index 0 is the first player and
		/// index 1 the second, which is the order tests use.
		/// </summary>
		public static GameObject[] players;
		public static Fan fan;
		public static Doorway doorway;

		/// <summary>
		/// The builder of both levels; only level 0 holds the Director, which survives the load.
		/// </summary>
		public static void Build()
		{
			var level = SceneManager.GetActiveScene().buildIndex;
			// Templates go under this inactive object so they never take part in play themselves;
			// CompositePrefab clones them.
			var prefabs = Make("Prefabs", null, 0, 0).transform;
			prefabs.gameObject.SetActive(false);

			// On later levels the Director built here in level 0 is still present, so building it
			// again would give two.
			if (level == 0)
			{
				var director = Make("Director", null, 0, 0);
				director.AddComponent<Director>();
				director.AddComponent<Persist>();
				Make("LevelEndSound", director.transform, 0, 0).AddComponent<AudioSource>();
				Make("Text", director.transform, 0, 0).AddComponent<TextMesh>();
			}
			var shapeshifter = Make("Shapeshifter", null, 0, 0);
			shapeshifter.AddComponent<ShapeshiftController>();
			shapeshifter.AddComponent<ShapeshiftTest>();
			shapeshifter.AddComponent<DisableOnLevelEnd>();
			// y 9 is halfway up the 18-high walls, which stand from y 0 to 18.
			var camera = Make("Camera", null, 0, 9);
			camera.AddComponent<Camera>();
			camera.AddComponent<RenderToGlobalTexture>();
			Make("LevelBounds", null, 0, 0).AddComponent<LevelBoundsGizmo>();

			// The floor spans x -16 to 16 with its top at y 0, meeting the walls' inner faces.
			Box("Floor", null, 0, -0.5f, 32, 1);
			Box("LeftWall", null, -16.5f, 9, 1, 18);
			Box("RightWall", null, 16.5f, 9, 1, 18);

			// The second player starts at fanX, right above the fan.
			var fanX = level == 0 ? -8 : 0;
			var fanRoot = Make("Fan", null, fanX, 0);
			fanRoot.AddComponent<Root>();
			fanRoot.AddComponent<AudioSource>();
			fan = fanRoot.AddComponent<Fan>();
			fan.height = 6;
			Make("Wind", fanRoot.transform, 0, 0).AddComponent<ParticleSystem>();
			Make("Propellor", fanRoot.transform, 0, 0).AddComponent<PropellorSpin>();

			// Next to the left wall, whose inner face is at x -16; the contact box spans x -16 to
			// -15 and y 0 to 2.
			var button = Make("Button", null, -15.5f, 0);
			button.AddComponent<Root>();
			button.AddComponent<Button>().switchable = fan;
			var contact = Box("Contact", button.transform, 0, 1, 1, 2);
			contact.AddComponent<Renderer>();
			var buttonContact = contact.AddComponent<ButtonContact>();
			buttonContact.onMaterial = new Material { name = "On" };
			buttonContact.offMaterial = new Material { name = "Off" };
			buttonContact.onGlow = new Material { name = "OnGlow" };
			buttonContact.offGlow = new Material { name = "OffGlow" };
			Make("Glow", contact.transform, 0, 0).AddComponent<Renderer>();

			// A 4 by 4 trigger spanning x 4 to 8 and y 0 to 4.
			var door = Box("Doorway", null, 6, 2, 4, 4);
			door.GetComponent<BoxCollider>().isTrigger = true;
			door.AddComponent<Root>();
			door.AddComponent<AudioSource>();
			doorway = door.AddComponent<Doorway>();
			door.AddComponent<VictoryChecker>();
			foreach (var identity in new[] { PlayerIdentity.FirstPlayer, PlayerIdentity.SecondPlayer })
			{
				// Named from the enum, as FirstPlayerKeyhole and SecondPlayerKeyhole; tests find
				// them by these names.
				var keyhole = Make(identity + "Keyhole", door.transform, 0, 2.5f);
				keyhole.AddComponent<Renderer>();
				keyhole.AddComponent<KeyholeView>().playerIdentity = identity;
			}

			// A trigger spanning x 11 to 13, with its top at y 0.5.
			var pad = Box("BouncyPad", null, 12, 0.25f, 2, 0.5f);
			pad.GetComponent<BoxCollider>().isTrigger = true;
			pad.AddComponent<Bouncy>();

			// Rests on the floor at x 14 to 15. Its layer is in the ground sensor's mask, so the
			// sensor counts it as ground.
			var block = Box("PushBlock", null, 14.5f, 0.5f, 1, 1, Layers.NonBouncy);
			block.AddComponent<Rigidbody>().drag = 2;
			block.AddComponent<AudioSource>();
			block.AddComponent<PushBlockAudio>();

			players = new[]
			{
				BuildPlayer(PlayerIdentity.FirstPlayer, -12, 0.5f, prefabs),
				BuildPlayer(PlayerIdentity.SecondPlayer, fanX, 0.5f, prefabs),
			};
		}

		/// <summary>
		/// One player, built by CompositePrefab from its templates: the root with the body, the
		/// logic with the forms under it, the ground sensor and the view.
		/// </summary>
		public static GameObject BuildPlayer(PlayerIdentity identity, float x, float y, Transform prefabs)
		{
			var second = identity == PlayerIdentity.SecondPlayer;
			// The template names carry over to the clones, such as "Logic(Clone)", which tests
			// look up.
			var root = Make("PlayerRoot", prefabs, 0, 0);
			root.AddComponent<Root>();
			root.AddComponent<Rigidbody>();

			var logic = Make("Logic", prefabs, 0, 0);
			logic.AddComponent<Logic>();
			logic.AddComponent<AudioSource>();
			var player = logic.AddComponent<Player>();
			player.playerIdentity = identity;
			player.firstPlayerMaterial = new Material { name = "FirstPlayer" };
			player.secondPlayerMaterial = new Material { name = "SecondPlayer" };
			// The second player reads its own axis and button, so both players can be driven at
			// once.
			logic.AddComponent<PlayerMovementControl>().inputAxis = second ? "Horizontal2" : "Horizontal";
			logic.AddComponent<PlayerJumpControl>().jumpButton = second ? "Jump2" : "Jump";

			var forms = Make("Forms", logic.transform, 0, 0);
			forms.AddComponent<FormToggle>();
			forms.AddComponent<Nesting.Collision>();
			// Creature must stay child 0 of Forms: State reads that child's activeSelf as the
			// creature form.
			Box("Creature", forms.transform, 0, 0, 1, 1, Layers.Creature);
			var bubble = Make("Bubble", forms.transform, 0, 0, Layers.Bubble);
			bubble.AddComponent<SphereCollider>();
			bubble.AddComponent<KinematicBubble>();
			bubble.AddComponent<BubbleAnimation>().animMagnitude = new Vector2(0.05f, 0.05f);
			bubble.AddComponent<BubbleBoing>();
			bubble.AddComponent<AudioSource>();

			var sensor = Make("GroundSensor", prefabs, 0, 0);
			var sphere = sensor.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			// A centre at -0.5 is the bottom of the 1-unit creature box; the sphere reaches 0.2
			// below it.
			sphere.center = new Vector3(0, -0.5f, 0);
			sphere.radius = 0.2f;
			// Default holds the floor and walls; NonBouncy holds the push block.
			sensor.AddComponent<ContactSensor>().mask = Masks.Default | Masks.NonBouncy;
			sensor.AddComponent<ContactSensorGizmos>();

			var view = Make("View", prefabs, 0, 0);
			view.AddComponent<View>();
			view.AddComponent<Animator>();
			view.AddComponent<Renderer>();
			view.AddComponent<PlayerAnimation>();
			view.AddComponent<PlayerColor>();

			var composite = Make(identity.ToString(), null, x, y).AddComponent<CompositePrefab>();
			composite.rootPrefab = root;
			// Cloned under the root in this order, so logic, sensor and view become its children
			// 0, 1 and 2.
			composite.childPrefabs = new[] { logic, sensor, view };
			return composite.gameObject;
		}

		/// <summary>
		/// Frame, scene, each player's form, position, velocity and ground contact, the fan and the doorway.
		/// </summary>
		public static string State()
		{
			var state = "frame " + Time.frameCount + " scene " + SceneManager.GetActiveScene().buildIndex;
			foreach (var player in players)
			{
				var form = player.transform.GetComponentInChildren<FormToggle>().transform.GetChild(0).gameObject.activeSelf;
				var body = player.transform.GetComponentInChildren<Rigidbody>();
				state += " | " + player.name + (form ? " creature" : " bubble") + " at " + body.transform.position
					+ " moving " + body.velocity + (player.transform.GetComponentInChildren<ContactSensor>().hasContact ? " grounded" : " airborne");
			}
			return state + " | fan " + (fan.on ? "on" : "off") + " | doorway first " + doorway.firstPlayerIn
				+ " second " + doorway.secondPlayerIn + " both " + doorway.bothPlayersIn;
		}

		private static GameObject Make(string name, Transform parent, float x, float y, int layer = Layers.Default)
		{
			var made = new GameObject(name) { layer = layer };
			// With a null parent the local position is the world position.
			made.transform.SetParent(parent);
			made.transform.localPosition = new Vector3(x, y, 0);
			return made;
		}

		/// <summary>
		/// An object with a solid box collider of that size.
		/// </summary>
		private static GameObject Box(string name, Transform parent, float x, float y, float width, float height, int layer = Layers.Default)
		{
			var box = Make(name, parent, x, y, layer);
			box.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
			return box;
		}
	}
}
