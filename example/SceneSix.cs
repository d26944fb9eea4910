// "Scene 6", level 15: the ship fires balls at the panda's boat; a spinning panda aims and fires
// reflect balls back at the ship and its torch ships.
using UnityEngine;
using static Make;

public static class SceneSix {
	/// <summary>
	/// Builds the scene top-down, creating and wiring every object. Back-references such as ship to
	/// game and ship to level complete are filled in only once their targets exist.
	/// </summary>
	public static void Build () {
		GameObject cam = Obj ("Main Camera", null, 0, 0, -10);
		AudioSource music = GameScene.Camera (cam);
		GameObject explosion = Particle ("Explosion", 0.5f);

		GameObject pandaObject = Obj ("Panda", null, 0, -3);
		pandaObject.Box (1, 1, true);
		Panda6 panda = pandaObject.Add<Panda6> ();
		panda.anim = pandaObject.Add<Animator> ();
		panda.boat = Obj ("Boat", pandaObject, 0, -0.5f).Add<Animator> ();
		// The panda and the ship share whatever Animator the camera object already carries;
		// GetComponent gives null if none was added before this point.
		panda.cam = cam.GetComponent<Animator> ();
		panda.audioExplosion = Sound ("Explosion Sound", pandaObject);
		panda.audioSpin = Sound ("Spin Sound", pandaObject);
		panda.audioRelease = Sound ("Release Sound", pandaObject);

		GameObject navigatorObject = Obj ("Navigator", pandaObject);
		Navigator navigator = navigatorObject.Add<Navigator> ();
		GameObject dot = Obj ("Dot");
		dot.Sprite (0.1f, 0.1f);
		navigator.dot = Prefab (dot);
		navigator.length = 10;
		navigator.duration = 0.3f;
		// The game reads this same transform, so the point the navigator aims from is the point
		// reflect balls are fired from.
		navigator.fireDirection = Obj ("Fire Direction", navigatorObject, 0, 0.6f).transform;

		GameObject shipObject = Obj ("Ship", null, 0, 3.5f);
		shipObject.Sprite (4, 1);
		shipObject.Box (4, 1, true);
		shipObject.Add<Animator> ();
		Ship ship = shipObject.Add<Ship> ();
		ship.ball = Ball ("Ball", "ball");
		ship.rate = new Vector2 (0.5f, 2);
		ship.duration = 30;
		ship.damageTaken = new Vector2 (10, 30);
		ship.explosion = explosion;
		GameObject damage = Obj ("Damage Text");
		damage.Add<TextMesh> ();
		damage.Add<AutoDestroy> ().timer = 1;
		ship.damageText = Prefab (damage);
		ship.ballTransform = Obj ("Ball Spawn", shipObject, 0, -0.6f).transform;
		// Turned 180 degrees so Flight sends the ball down toward the panda: a is π, giving the
		// direction (-sin π, cos π) = (0, -1).
		ship.ballTransform.eulerAngles = new Vector3 (0, 0, 180);
		ship.cam = panda.cam;
		ship.audioFire = Sound ("Fire Sound", shipObject);
		// A child of the camera, 4.5 above its centre and 9 in front of it, so it moves with the
		// view.
		GameObject bar = Obj ("Health Bar", cam, 0, 4.5f, 9);
		ship.healthBar = bar.Add<HealthBar> ();
		ship.healthBar.bar = Obj ("Bar", bar).Sprite (3, 0.2f);
		ship.healthBar.minColor = Rgb (1, 0, 0);
		ship.healthBar.maxColor = Rgb (0, 1, 0);
		ship.healthBar.maxHp = 100;

		GameObject containerObject = Obj ("Ship Container", null, 0, -4.5f);
		containerObject.Box (6, 0.5f, true);
		ShipContainer container = containerObject.Add<ShipContainer> ();
		GameObject torch = Obj ("Torch Ship").Tag ("torch ship");
		torch.Body (0);
		torch.Box (0.6f, 0.6f, true);
		torch.Add<TorchShip> ().velocity = 1.5f;
		container.torchShip = Prefab (torch);
		container.panda = pandaObject.transform;
		container.explosion = explosion;
		container.rate = new Vector2 (0.2f, 0.5f);
		container.duration = 30;
		ship.container = container;

		// The 6 by 10 trigger box matches the view of an orthographic size 5 camera on a 3:5
		// screen.
		GameObject gameObject = Obj ("Game", cam, 0, 0, 8);
		gameObject.Box (6, 10, true);
		Scene6GameController game = gameObject.Add<Scene6GameController> ();
		game.panda = panda;
		game.navigator = navigator;
		game.ball = Ball ("Reflect Ball", "reflect ball");
		game.fireDirection = navigator.fireDirection;
		game.ship = ship;
		game.shipContainer = container;
		game.audioBackground = music;
		ship.game = game;
		// GameScene needs the game controller, so it is built after it; its complete and
		// completedText exist only from here, which is why they are assigned last.
		GameScene common = new GameScene (cam, game, music, "Scene 6");
		ship.levelComplete = common.complete;
		common.completedText.text = "Level 6-1 completed!";
	}

	/// <summary>
	/// A ball whose child collider carries the tag the scripts look for.
	/// </summary>
	static GameObject Ball (string name, string tag) {
		// The tag is set only on the trigger child collider, not on the root that carries the
		// sprite and Flight.
		GameObject g = Obj (name);
		g.Sprite (0.4f, 0.4f);
		GameObject c = Obj (name + " Collider", g).Tag (tag);
		c.Add<CircleCollider2D> ().isTrigger = true;
		g.Add<Flight> ();
		return Prefab (g);
	}
}

/// <summary>
/// Carries a fired ball the way it is turned at a steady speed, as its flight clip would.
/// </summary>
public class Flight : MonoBehaviour {
	void FixedUpdate () {
		// Degrees to radians. At z = 90, a is π/2 and each step is (-1, 0) * 5 * fixedDeltaTime,
		// so the ball moves left, along its local up, at 5 units a second.
		float a = transform.eulerAngles.z / Mathf.Rad2Deg;
		transform.position += new Vector3 (-Mathf.Sin (a), Mathf.Cos (a), 0) * 5 * Time.fixedDeltaTime;
	}
}
