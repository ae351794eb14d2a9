/*
 * Builds each scene the way the editor would have wired it, then feeds it time and mouse input.
 * Every scene loader starts with Load, which wipes Host's objects, clock, input and PlayerPrefs,
 * so only the most recently loaded scene gets frames. GameConstants is left untouched, so its
 * values carry over from one scene to the next. LoadRoute, LoadTurret, LoadBullet and LoadPolice
 * return small handle classes that hold what Program reads, and LoadTimer returns the counter
 * itself. Run, Drag and Fire advance time in steps of Frame. Aim builds on Drag, and Fire builds
 * on FireButton to turn screen layout into mouse positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine host's part: builds each scene as its scene file would, with the fields the
/// Inspector would set, and gives the input a player would.
/// </summary>
public static class Scenes {
    /// <summary>
    /// One frame is an eighth of a second, so whole seconds and half seconds are a whole number of
    /// frames.
    /// </summary>
    public const float Frame = 0.125f;

    public class Route {
        public HudCameraScript hud;
        public GameObject[] stops;
        public GameObject truck;
        public SmoothFollowCSharp follow;
        public RenderOrder order;
    }

    public class Turret {
        public TouchScriptNavy navy;
        public GameObject gameOver;
        public GameObject car;
        /// <summary>
        /// Filled in yaw order, 45, 60 and then 75 degrees, as LoadTurret adds the enemies.
        /// </summary>
        public List<GameObject> enemies = new List<GameObject>();
    }

    public class Bullet {
        public GameObject bullet;
        public GameObject enemy;
        public GameObject gunControls;
        public GameObject gameOver;
    }

    public class Police {
        public AnimationManager manager;
        public Animation police;
        public Animation thief;
    }

    // Each scene starts empty, with the saved level under both keys the scripts read.
    static void Load(int level)
    {
        // Clear also zeroes Time.time and the frame count and drops pending coroutines and
        // repeats, so nothing timed in an earlier scene fires here.
        Host.Clear();
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("level", level);
    }

    public static void Run(float seconds)
    {
        // The 0.001 margin stops an exact multiple of Frame from taking an extra frame. Other
        // lengths round up: Run(0.3f) steps t = 0, 0.125 and 0.25, so it runs three frames, 0.375
        // s.
        for (float t = 0; t < seconds - 0.001f; t += Frame)
            Host.Frame(Frame);
    }

    public static Route LoadRoute(int level)
    {
        Load(level);
        Route scene = new Route();
        scene.hud = new GameObject("Hud Camera").AddComponent<HudCameraScript>();
        // The order matters, because the check list's five fields are filled from these indices
        // below.
        scene.stops = new[] { "Starting Position", "Ending Position", "Gas Station", "Sleeping Point", "Repair Shop" }
            .Select(name => new GameObject(name)).ToArray();
        foreach (GameObject stop in scene.stops)
            stop.AddComponent<SpriteRenderer>();
        CheckListScript checkList = new GameObject("Check List").AddComponent<CheckListScript>();
        checkList.startingPosition = scene.stops[0];
        checkList.endingPosition = scene.stops[1];
        checkList.gasStation = scene.stops[2];
        checkList.sleepingPoint = scene.stops[3];
        checkList.repairShop = scene.stops[4];
        scene.truck = new GameObject("Truck");
        // No field is set to the truck, so scripts can reach it only through a lookup such as its
        // tag.
        scene.truck.tag = "Truck";
        // No target is assigned to the follow camera here.
        scene.follow = new GameObject("Follow Camera").AddComponent<SmoothFollowCSharp>();
        GameObject sprite = new GameObject("Road Sign");
        sprite.AddComponent<SpriteRenderer>();
        // The SpriteRenderer is the road sign's only Renderer, and Program reads its sortingOrder
        // after the route's frames.
        scene.order = sprite.AddComponent<RenderOrder>();
        scene.order.order = 3;
        return scene;
    }

    public static TimeCounter LoadTimer(int level)
    {
        Load(level);
        GameObject hud = new GameObject("Time");
        TimeCounter counter = hud.AddComponent<TimeCounter>();
        // The Text sits on the same object as the counter, and its text starts at 0:00.
        counter.timeText = hud.AddComponent<Text>();
        counter.timeText.text = "0:00";
        return counter;
    }

    public static Turret LoadTurret(int level)
    {
        Load(level);
        Turret scene = new Turret();
        GameObject eye = new GameObject("Main Camera");
        eye.tag = "MainCamera";
        // TouchScriptNavy is added to this same object below, so navy.transform is this camera's
        // transform. Aim turns that transform, which starts at the origin with yaw 0.
        Camera camera = eye.AddComponent<Camera>();
        GameObject heli = new GameObject("Heli");
        heli.AddComponent<AudioSource>();
        GameObject flash = new GameObject("Muzzle Flash");
        flash.AddComponent<AudioSource>().clip = new AudioClip { name = "gunshot" };
        GameObject gunfront = new GameObject("Gun Front");
        // Added disabled so the barrel stays still until something enables it. Program reports its
        // enabled flag and its roll.
        gunfront.AddComponent<GunRotate>().enabled = false;
        scene.gameOver = new GameObject("Game Over");
        // Starts inactive, and Program reports when it becomes active.
        scene.gameOver.SetActive(false);

        scene.navy = eye.AddComponent<TouchScriptNavy>();
        scene.navy.camera = camera;
        scene.navy.heli = heli;
        scene.navy.gunfront = gunfront;
        scene.navy.Weapon = new GameObject("Weapon");
        scene.navy.MuzzleFlash = flash.AddComponent<ParticleSystem>();
        scene.navy.gameOver = scene.gameOver;
        scene.navy.blast = new AudioClip { name = "blast" };
        scene.navy.machineGun = new AudioClip { name = "machine gun" };
        scene.navy.crosshair = new Texture2D(64, 64) { name = "crosshair" };
        scene.navy.fireButton = new Texture2D(128, 128) { name = "fire button" };
        scene.navy.zoomButton = new Texture2D(96, 96) { name = "zoom button" };

        // The level's enemies, then a car, 20 m out within the right-hand gun's reach.
        int enemies = level == 4 || level == 9 ? 2 : level == 12 ? 3 : 1;
        // Levels 4 and 9 get two enemies, level 12 gets three and every other level gets one. The
        // enemies stand at yaw 45, 60 and 75.
        for (int i = 0; i < enemies; i++)
            scene.enemies.Add(Target("Enemy", 45 + 15 * i));
        scene.car = Target("Car", 95);
        // Flame, Arrow and shotgunCartridge become children of the car so FindChild can reach
        // them. Flame starts inactive.
        foreach (string part in new[] { "Flame", "Arrow", "shotgunCartridge" })
            new GameObject(part).transform.SetParent(scene.car.transform);
        scene.car.transform.FindChild("Flame").gameObject.SetActive(false);
        // The slot counts the enemies plus the car, so level 1 gets basis[0] = 2.
        GameConstants.basis[level - 1] = enemies + 1;
        return scene;
    }

    static GameObject Target(string tag, float yaw)
    {
        GameObject target = new GameObject(tag + " " + yaw);
        target.tag = tag;
        // With the stub's rotation this gives (20 sin yaw, 0, 20 cos yaw). Yaw 95 puts the car
        // near (19.92, 0, -1.74), at ground height like the camera.
        target.transform.position = Quaternion.Euler(0, yaw, 0) * Vector3.forward * 20;
        target.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        return target;
    }

    // Drags from the middle of the screen by dx, dy pixels, holds still a frame, lets go.
    public static void Drag(float dx, float dy)
    {
        Input.mousePosition = new Vector3(400, 500, 0);
        Input.mouseHeld = true;
        // This frame is the press: mouseHeld is true and was false at the end of the previous
        // frame, so GetMouseButtonDown is true only here.
        Host.Frame(Frame);
        Input.mousePosition = new Vector3(400 + dx, 500 + dy, 0);
        Host.Frame(Frame);
        // A second frame at the end point with no movement, before the release.
        Host.Frame(Frame);
        Input.mouseHeld = false;
        Host.Frame(Frame);
    }

    // Turns the gun onto target at 7 px a degree (the scene's field of view is above 30): the
    // angles are read off a LookAt, undone before the drag.
    public static void Aim(Turret scene, GameObject target)
    {
        Transform gun = scene.navy.transform;
        Vector3 now = gun.eulerAngles;
        gun.LookAt(target.transform.position);
        Vector3 wanted = gun.eulerAngles;
        gun.eulerAngles = now;
        // Example from yaw 0 onto the car at yaw 95, both at ground height: dx = 95 × 7 = 665 px
        // and dy = 0. The yaw difference is used as it is, not taken the short way round 360.
        // Pitch grows downwards, so aiming higher gives a positive dy, which is an upward drag.
        Drag((wanted.y - now.y) * 7, (Pitch(now) - Pitch(wanted)) * 7);
    }

    static float Pitch(Vector3 angles)
    {
        // Maps a reading of 0 to 360 onto -180 to 180, so 350 becomes -10.
        return angles.x > 180 ? angles.x - 360 : angles.x;
    }

    // The middle of the fire button in screen pixels, laid out by the same Utils scaling as the script's.
    public static Vector2 FireButton(TouchScriptNavy navy)
    {
        // Worked at 1920 × 1080 with the 128-pixel button: x = 1920 − 316 + 103.78 = 1707.78, and
        // y = 1080 − 291.94 + 103.78 = 891.84 counted from the top.
        float x = Screen.width - Utils.getX(navy.fireButton.width + 30) + Utils.getY(navy.fireButton.width - 5) / 2;
        float y = Screen.height - Utils.getY(navy.fireButton.height + 45) + Utils.getY(navy.fireButton.height - 5) / 2;
        // GUI rows count down from the top and mouse rows count up from the bottom, so y is
        // flipped: 1080 − 891.84 = 188.16.
        return new Vector2(x, Screen.height - y);
    }

    public static void Fire(TouchScriptNavy navy)
    {
        Vector2 button = FireButton(navy);
        Input.mousePosition = new Vector3(button.x, button.y, 0);
        // The button is held for one frame and released on the next, with the mouse kept on the
        // button, which makes one click.
        Input.mouseHeld = true;
        Host.Frame(Frame);
        Input.mouseHeld = false;
        Host.Frame(Frame);
    }

    public static Bullet LoadBullet(int level)
    {
        Load(level);
        Bullet scene = new Bullet();
        scene.enemy = new GameObject("Enemy");
        // Half a metre from the bullet, which stays at the origin because nothing in this class
        // moves it.
        scene.enemy.transform.position = new Vector3(0.5f, 0, 0);
        scene.enemy.AddComponent<BoxCollider>();
        scene.enemy.AddComponent<Animation>();
        scene.gunControls = new GameObject("Gun Controls");
        scene.gameOver = new GameObject("Game Over");
        scene.gameOver.SetActive(false);
        scene.bullet = new GameObject("Bullet");
        scene.bullet.AddComponent<BoxCollider>();
        BulletScript script = scene.bullet.AddComponent<BulletScript>();
        script.gunControls = scene.gunControls;
        script.gameOver = scene.gameOver;
        return scene;
    }

    public static Police LoadPolice(int level)
    {
        Load(level);
        Police scene = new Police();
        // Every field the manager reads is set here. The police and thief Animation components are
        // kept so Program can read what each one plays.
        scene.manager = new GameObject("Animation Manager").AddComponent<AnimationManager>();
        scene.manager.policeMan = new GameObject("Police");
        scene.police = scene.manager.policeMan.AddComponent<Animation>();
        scene.manager.policeAnimationComponent = scene.police;
        scene.manager.walkAnimation = new AnimationClip { name = "walk" };
        scene.manager.runAnimation = new AnimationClip { name = "run" };
        scene.manager.fireAnimation = new AnimationClip { name = "fire" };
        scene.manager.audioSource = scene.manager.gameObject.AddComponent<AudioSource>();
        // The manager's own AudioSource. Program reads the last clip name it recorded.
        scene.manager.audioSource.clip = new AudioClip { name = "hands up" };
        scene.manager.theif = new GameObject("Thief");
        scene.thief = scene.manager.theif.AddComponent<Animation>();
        scene.thief.clip = new AnimationClip { name = "surrender" };
        return scene;
    }
}
