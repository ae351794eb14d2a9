/*
 * Builds five scenes in turn at the chosen level, steps their frames through Host and prints the
 * state the scripts leave behind. Each Load call empties the previous scene, so each block reads
 * only the handles that its own Load returned. The route scene moves the truck by hand and the
 * timer scene just lets time pass. The turret scene is driven by simulated clicks, the bullet
 * scene runs on its own, and the police scene is driven by direct method calls. A level outside 1
 * to the length of GameConstants.basis exits with code 1 before any scene is built.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs each scene on the engine stand-in and prints what the scripts did. The one argument is the
/// saved level (default 1).
/// </summary>
public static class Program {
    public static int Main(string[] args)
    {
        // An argument that is not a number makes int.Parse throw before the range check is
        // reached.
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        if (level < 1 || level > GameConstants.basis.Length)
        {
            Console.Error.WriteLine("The level runs from 1 to " + GameConstants.basis.Length + ".");
            return 1;
        }
        Console.WriteLine("Level " + level);

        Console.WriteLine("\n== Route");
        Scenes.Route route = Scenes.LoadRoute(level);
        // Marks the start and the gas station as reached before any frame runs, and leaves the
        // other three flags false.
        route.hud.startPosition = true;
        route.hud.gasStation = true;
        // Thirty frames of 0.125 s. The truck ends at (15, 0, 30) with yaw 87, and each step is
        // set before its frame so the scripts see it.
        for (int i = 0; i < 30; i++)
        {
            route.truck.transform.position += new Vector3(0.5f, 0, 1);
            route.truck.transform.eulerAngles = new Vector3(0, 3 * i, 0);
            Host.Frame(Scenes.Frame);
        }
        foreach (GameObject stop in route.stops)
        {
            SpriteRenderer sprite = stop.GetComponent<SpriteRenderer>();
            Console.WriteLine($"{stop.name}: active {stop.activeSelf}, colour {sprite.material.color}, sprite {sprite.sprite?.name ?? "-"}");
        }
        // This is the distance on the ground only, because the height difference is left out of
        // the square root.
        Vector3 gap = route.follow.transform.position - route.truck.transform.position;
        Console.WriteLine($"Truck at {route.truck.transform.position}, camera at {route.follow.transform.position}, {Math.Sqrt(gap.x * gap.x + gap.z * gap.z):0.##} m behind on the ground");
        route.follow.height = 12;
        route.follow.Reset();
        // Prints the height after Reset() so it can be compared with the 12 set just before.
        Console.WriteLine($"Camera height 12, after Reset() {route.follow.height}");
        Console.WriteLine($"Road sign sortingOrder {route.order.renderer.sortingOrder}");

        Console.WriteLine("\n== Timer");
        TimeCounter timer = Scenes.LoadTimer(level);
        // Runs one frame first, so Start methods have run before the text is read.
        Host.Frame(Scenes.Frame);
        Console.WriteLine("start: " + timer.timeText.text);
        for (int second = 1; second <= 3; second++)
        {
            // Run(1) is eight frames of 0.125 s.
            Scenes.Run(1);
            Console.WriteLine($"after {second} s: {timer.timeText.text}");
        }

        Console.WriteLine("\n== Turret");
        Scenes.Turret turret = Scenes.LoadTurret(level);
        Host.Frame(Scenes.Frame);
        Console.WriteLine($"HUD draws: {string.Join(", ", GUI.drawn.Select(d => d.Item2.name + " at " + d.Item1))}");
        GunRotate spin = turret.navy.gunfront.GetComponent<GunRotate>();
        // Aims at the car first, then at the enemies in order of yaw.
        foreach (GameObject target in new[] { turret.car }.Concat(turret.enemies))
        {
            Scenes.Aim(turret, target);
            Console.WriteLine($"Gun turned to {turret.navy.transform.eulerAngles} onto {target.name}");
            // The car takes three shots and each enemy takes one.
            for (int shot = 0; shot < (target == turret.car ? 3 : 1); shot++)
            {
                Scenes.Fire(turret.navy);
                // target converts to false once its Destroy has taken effect at the end of a
                // frame, which prints "destroyed". The tag is read only while the target is alive.
                Console.WriteLine($"  fired: {(target ? target.tag : "destroyed")}, basis {GameConstants.basis[level - 1]}, gun spinning {spin.enabled} at roll {spin.transform.eulerAngles.z:0}");
            }
            if (target == turret.car)
                Console.WriteLine($"  Flame {target.transform.FindChild("Flame").gameObject.activeSelf}, Arrow {target.transform.FindChild("Arrow").gameObject.activeSelf}, collider {target.GetComponent<BoxCollider>().enabled}");
        }
        // Two half-second waits of four frames each show what changes after the last shot.
        Scenes.Run(0.5f);
        Console.WriteLine($"0.5 s later: gun spinning {spin.enabled}, script enabled {turret.navy.enabled}, game over {turret.gameOver.activeSelf}");
        Scenes.Run(0.5f);
        Console.WriteLine($"a second later: script enabled {turret.navy.enabled}, game over {turret.gameOver.activeSelf}");

        Console.WriteLine("\n== Bullet");
        Scenes.Bullet bullet = Scenes.LoadBullet(level);
        Scenes.Run(2.5f);
        // Run(2.5f) is 20 frames, and !bullet.bullet is true once the bullet object has been
        // destroyed.
        Console.WriteLine($"Enemy plays {bullet.enemy.animation.playing}, gun controls {bullet.gunControls.activeSelf}, game over {bullet.gameOver.activeSelf}, bullet gone {!bullet.bullet}");

        Console.WriteLine("\n== Police");
        Scenes.Police police = Scenes.LoadPolice(level);
        // The event is static, so the handler is attached through the type rather than through
        // this manager.
        AnimationManager.PoliceAnimationFinished += () => Console.WriteLine("PoliceAnimationFinished raised");
        police.manager.WalkAnimation();
        Console.WriteLine("Police plays " + police.police.playing);
        police.manager.RunANimation();
        Console.WriteLine("Police plays " + police.police.playing);
        police.manager.FireAnimation();
        Console.WriteLine("Police plays " + police.police.playing);
        police.manager.HandsUpAnimation();
        // Last() throws if no sound has been played by this point.
        Console.WriteLine($"Sound {police.manager.audioSource.played.Last()}, thief plays {police.thief.playing}");
        police.manager.EndANimationFinished();
        return 0;
    }
}
