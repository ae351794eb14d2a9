using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as the example does and runs it on the engine stand-in.
public class JobTests
{
    /// <summary>
    /// Half-transparent black, the colour the route test expects on the stops that are dimmed.
    /// </summary>
    static readonly Color Dim = new Color(0f, 0f, 0f, 0.5f);

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and puts the shared
    /// static flags back to a known start: no car hits, leftcamera cleared, and paused, which the
    /// HUD test needs in order to see the fire button drawn.
    /// </summary>
    public JobTests()
    {
        GameConstants.carhits = 0;
        GameConstants.leftcamera = false;
        GameConstants.ispuased = true;
    }

    [Fact]
    public void RouteChecklistActivatesTheLevelsStopsDimsTheRestAndChecksReportedOnes()
    {
        Scenes.Route route = Scenes.LoadRoute(3);
        Host.Frame(Scenes.Frame);
        // The first and last of level 3's five stops stay white and the three between are dimmed,
        // yet every stop stays active.
        Color[] colours = Array.ConvertAll(route.stops, s => s.renderer.material.color);
        Assert.Equal(new[] { Color.white, Dim, Dim, Dim, Color.white }, colours);
        Assert.All(route.stops, s => Assert.True(s.activeSelf));
        Assert.Null(route.stops[0].GetComponent<SpriteRenderer>().sprite);

        // Setting startPosition on the HUD and running one more frame puts the check sprite on the
        // first stop only; the second stop keeps no sprite.
        route.hud.startPosition = true;
        Host.Frame(Scenes.Frame);
        Assert.Equal("StartPositionCheck", route.stops[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(route.stops[1].GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TimerCountsDownEachSecondBorrowsTheMinuteAndStopsAtZero()
    {
        // Level 1 starts at 3:30 and each Run adds whole seconds: 1 gives 3:29, 29 more give 3:00,
        // 1 more borrows a minute to reach 2:59, then 179 (2 × 60 + 59) reach 0:00, and 5 beyond
        // that leave it at 0:00 rather than going below.
        TimeCounter timer = Scenes.LoadTimer(1);
        Host.Frame(Scenes.Frame);
        Assert.Equal("3:30", timer.timeText.text);
        Scenes.Run(1);
        Assert.Equal("3:29", timer.timeText.text);
        Scenes.Run(29);
        Assert.Equal("3:00", timer.timeText.text);
        Scenes.Run(1);
        Assert.Equal("2:59", timer.timeText.text);
        Scenes.Run(179);
        Assert.Equal("0:00", timer.timeText.text);
        Scenes.Run(5);
        Assert.Equal("0:00", timer.timeText.text);
    }

    [Fact]
    public void FollowCameraKeepsItsDistanceBehindTheTruckLooksAtItAndResets()
    {
        Scenes.Route route = Scenes.LoadRoute(1);
        // Truck at (3,0,4), turned 90° about y; three seconds of following let the damped camera
        // settle, so the checks below can use tolerances of 3 and 0 decimal places.
        route.truck.transform.position = new Vector3(3, 0, 4);
        route.truck.transform.eulerAngles = new Vector3(0, 90, 0);
        Scenes.Run(3);
        Assert.Same(route.truck.transform, route.follow.target);
        Vector3 gap = route.truck.transform.position - route.follow.transform.position;
        Assert.Equal(10, Math.Sqrt(gap.x * gap.x + gap.z * gap.z), 3);
        Assert.Equal(90, route.follow.transform.eulerAngles.y, 0);
        // A yaw equal to atan2 of the horizontal gap means the camera faces the truck; with that
        // yaw also at 90, the camera sits behind the truck along its heading.
        Assert.Equal(Math.Atan2(gap.x, gap.z) * 180 / Math.PI, route.follow.transform.eulerAngles.y, 3);

        // Reset throws away the changed values and brings back the defaults, height 5 and distance
        // 10.
        route.follow.height = 12;
        route.follow.distance = 3;
        route.follow.Reset();
        Assert.Equal(5, route.follow.height);
        Assert.Equal(10, route.follow.distance);

        // The editor sends Reset to a component just added, before Start.
        SmoothFollowCSharp added = new GameObject("Camera").AddComponent<SmoothFollowCSharp>();
        added.Reset();
        Assert.Equal(new[] { 10f, 5f, 2f, 3f }, new[] { added.distance, added.height, added.heightDamping, added.rotationDamping });
    }

    [Fact]
    public void RenderOrderSetsTheSortingOrder()
    {
        Scenes.Route route = Scenes.LoadRoute(1);
        Host.Frame(Scenes.Frame);
        // Level 1's render order sets sortingOrder 3 on its renderer by the first frame.
        Assert.Equal(3, route.order.renderer.sortingOrder);
    }

    [Fact]
    public void BulletLaysTheEnemyDownEndsTheGameAndIsGoneAfterTwoSeconds()
    {
        Scenes.Bullet scene = Scenes.LoadBullet(1);
        Host.Frame(Scenes.Frame);
        // The enemy starts its lay-down clip on the first frame, while the gun controls stay up
        // until a second has run.
        Assert.Equal("From_standing_to_layDown", scene.enemy.animation.playing);
        Assert.True(scene.gunControls.activeSelf);
        Scenes.Run(1);
        Assert.False(scene.gunControls.activeSelf);
        Assert.True(scene.gameOver.activeSelf);
        // Assert.True on a Unity object uses its bool conversion, which turns false once the
        // object is destroyed; the bullet still exists after one second and is gone after two.
        Assert.True(scene.bullet);
        Scenes.Run(1);
        Assert.False(scene.bullet);
    }

    [Fact]
    public void DragTurnsTheGunBySevenOrTenPixelsADegreeWithinItsLimits()
    {
        Scenes.Turret turret = Scenes.LoadTurret(1);
        Host.Frame(Scenes.Frame);
        Transform gun = turret.navy.transform;
        // From zero angles, a 350-pixel horizontal drag gives yaw 50 and a 70-pixel vertical drag
        // gives pitch 350 (−10), that is 7 pixels a degree at field of view 60.
        Scenes.Drag(350, 70);
        Assert.Equal(new Vector3(350, 50, 0), gun.eulerAngles);
        // At field of view 20 a 100-pixel drag moves yaw by 10, from 50 to 60 (10 pixels a
        // degree); at 30 the same drag leaves yaw at 60.
        turret.navy.camera.fieldOfView = 20;
        Scenes.Drag(100, 0);
        Assert.Equal(60, gun.eulerAngles.y, 3);
        turret.navy.camera.fieldOfView = 30;
        Scenes.Drag(100, 0);
        Assert.Equal(60, gun.eulerAngles.y, 3);

        turret.navy.camera.fieldOfView = 60;
        // Huge drags show the clamps: pitch stops at 320 (−40) and yaw at 110.
        Scenes.Drag(2000, 2000);
        Assert.Equal(new Vector3(320, 110, 0), gun.eulerAngles);
        // With leftcamera set, a purely vertical drag still moves yaw to 330, so the yaw limits
        // depend on that flag; a −2000 drag pins pitch at 40, the opposite end from 320.
        GameConstants.leftcamera = true;
        Scenes.Drag(0, -2000);
        Assert.Equal(new Vector3(40, 330, 0), gun.eulerAngles);
    }

    [Fact]
    public void FireDestroysTheEnemyBurnsTheCarOnTheThirdHitAndSpinsTheGunBriefly()
    {
        Scenes.Turret turret = Scenes.LoadTurret(1);
        Host.Frame(Scenes.Frame);
        GunRotate spin = turret.navy.gunfront.GetComponent<GunRotate>();
        // Aim points the turret at the car, and each Fire is one shot. A shot turns on the gun's
        // GunRotate, and it is off again after half a second.
        Scenes.Aim(turret, turret.car);
        Scenes.Fire(turret.navy);
        Assert.True(spin.enabled);
        Scenes.Run(0.5f);
        Assert.False(spin.enabled);
        // After the second hit the car is not yet burning and basis[0] reads 2. The third hit
        // lights Flame, hides Arrow and shotgunCartridge, retags the car "x", disables its
        // collider and drops basis[0] to 1.
        Scenes.Fire(turret.navy);
        Assert.False(turret.car.transform.FindChild("Flame").gameObject.activeSelf);
        Assert.Equal(2, GameConstants.basis[0]);
        Scenes.Fire(turret.navy);
        Assert.True(turret.car.transform.FindChild("Flame").gameObject.activeSelf);
        Assert.False(turret.car.transform.FindChild("Arrow").gameObject.activeSelf);
        Assert.False(turret.car.transform.FindChild("shotgunCartridge").gameObject.activeSelf);
        Assert.Equal("x", turret.car.tag);
        Assert.False(turret.car.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, GameConstants.basis[0]);

        // A shot at the enemy destroys it at once and takes basis[0] to 0.
        Scenes.Aim(turret, turret.enemies[0]);
        Scenes.Fire(turret.navy);
        Assert.False(turret.enemies[0]);
        Assert.Equal(0, GameConstants.basis[0]);
    }

    [Fact]
    public void PuttingOutTheLevelsEnemiesEndsTheLevelASecondLater()
    {
        // Level 4 has two enemies. After the first falls and 1.5 s pass, the level is still
        // running; the second starts a one-second delay, after which navy is disabled and the
        // game-over object is shown.
        Scenes.Turret turret = Scenes.LoadTurret(4);
        Host.Frame(Scenes.Frame);
        Scenes.Aim(turret, turret.enemies[0]);
        Scenes.Fire(turret.navy);
        Scenes.Run(1.5f);
        Assert.True(turret.navy.enabled);
        Assert.False(turret.gameOver.activeSelf);

        Scenes.Aim(turret, turret.enemies[1]);
        Scenes.Fire(turret.navy);
        Assert.True(turret.navy.enabled);
        Scenes.Run(1);
        Assert.False(turret.navy.enabled);
        Assert.True(turret.gameOver.activeSelf);
    }

    [Fact]
    public void HudDrawsFireButtonAndCrosshairOnlyWhilePaused()
    {
        Scenes.Turret turret = Scenes.LoadTurret(1);
        Host.Frame(Scenes.Frame);
        // GUI.drawn holds what the frame drew, the fire button first and then the crosshair; once
        // ispuased is cleared, the next frame draws nothing.
        Assert.Equal(new Texture[] { turret.navy.fireButton, turret.navy.crosshair }, GUI.drawn.ConvertAll(d => d.Item2));
        GameConstants.ispuased = false;
        Host.Frame(Scenes.Frame);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void TouchesAimTheGunAndATouchOnTheFireButtonFiresWithTheMachineGunSound()
    {
        Scenes.Turret turret = Scenes.LoadTurret(1);
        Host.Frame(Scenes.Frame);
        // Each touch is added for one frame and then cleared, so the script sees the finger begin
        // at x 400, move to 715 and end. That 315-pixel drag turns yaw to 45, that is 7 pixels a
        // degree at the default field of view of 60.
        foreach ((float x, TouchPhase phase) in new[] { (400f, TouchPhase.Began), (715f, TouchPhase.Moved), (715f, TouchPhase.Moved), (715f, TouchPhase.Ended) })
        {
            Input.touches.Add(new Touch { fingerId = 2, position = new Vector2(x, 500), phase = phase });
            Host.Frame(Scenes.Frame);
            Input.touches.Clear();
        }
        Assert.Equal(45, turret.navy.transform.eulerAngles.y, 3);

        // A touch that begins on the fire button fires once, plays the machine-gun clip on the
        // heli's audio and destroys enemies[0] with no Aim call beforehand.
        Input.touches.Add(new Touch { fingerId = 2, position = Scenes.FireButton(turret.navy), phase = TouchPhase.Began });
        Host.Frame(Scenes.Frame);
        Assert.Equal(new[] { "machine gun" }, turret.navy.heli.audio.played);
        Assert.False(turret.enemies[0]);
    }

    [Fact]
    public void PoliceAnimationsPlayTheirClipsAndTheFinishedEventReachesOnlySubscribers()
    {
        Scenes.Police police = Scenes.LoadPolice(1);
        // Each call starts its clip on the police animation; HandsUpAnimation also plays a sound
        // on the manager and makes the thief surrender.
        police.manager.WalkAnimation();
        Assert.Equal("walk", police.police.playing);
        police.manager.RunANimation();
        Assert.Equal("run", police.police.playing);
        police.manager.FireAnimation();
        Assert.Equal("fire", police.police.playing);
        police.manager.HandsUpAnimation();
        Assert.Equal(new[] { "hands up" }, police.manager.audioSource.played);
        Assert.Equal("surrender", police.thief.playing);

        int raised = 0;
        Action count = () => raised++;
        // PoliceAnimationFinished is static, so the handler is removed before the test ends; the
        // call made after removal must not reach it, which leaves raised at 1.
        AnimationManager.PoliceAnimationFinished += count;
        police.manager.EndANimationFinished();
        AnimationManager.PoliceAnimationFinished -= count;
        police.manager.EndANimationFinished();
        Assert.Equal(1, raised);
    }
}
