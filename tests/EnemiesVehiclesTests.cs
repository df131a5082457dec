using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemiesVehiclesTests : Scene
{
    const int PlayerLayer = 11;

    static GameObject Obj(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go;
    }

    /// <summary>The player as levels place him: PlayerControl, a health bar, his stats, a body on the player layer.</summary>
    static PlayerControl Player(Vector3 position)
    {
        var player = Make<PlayerControl>("Player");
        player.transform.position = position;
        player.gameObject.tag = "Player";
        player.gameObject.layer = PlayerLayer;
        player.gameObject.AddComponent<CapsuleCollider>().center = Vector3.up;
        player.gameObject.AddComponent<CharacterStats>();
        player.gameObject.AddComponent<PlayerHealth>().HealthBar = Make<Image>("HealthBar");
        player.GetComponent<PlayerHealth>().HealthBar.fillAmount = 1;
        return player;
    }

    [Fact]
    public void MountedGunLevelSwapsItsObjectsAndFarObjectsAreSwitchedOff()
    {
        Player(Vector3.zero);
        var hud = Obj("PlayerHud", Vector3.zero);
        var gunHud = Obj("GunHud", Vector3.zero);
        gunHud.AddComponent<CanvasGroup>().alpha = 0;
        gunHud.SetActive(false);
        var gun = Make<TurretDemo.TurretTester>("MountedGun");
        gun.enabled = false;
        var swap = Make<DeactiveObjWhenMountedMachineGun>();
        swap.DeactiveObjs = new[] { hud, null };
        swap.ActiveObjs = new[] { gunHud, gun.gameObject };

        var props = Make<DeativateObjWhichIsNotCloserToPlayer>("Props");
        var near = Obj("Near", new Vector3(0, 0, 30), props.transform);
        var far = Obj("Far", new Vector3(0, 0, 90), props.transform);
        Engine.Frames(2);

        Assert.False(hud.activeSelf);
        Assert.True(gunHud.activeSelf);
        Assert.Equal(1, gunHud.GetComponent<CanvasGroup>().alpha);
        Assert.True(gun.enabled);
        Assert.True(near.activeSelf);
        Assert.False(far.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WingLiftsItsMovingBody()
    {
        var plane = Make<Rigidbody>("Plane");
        plane.velocity = new Vector3(0, 0, 20);
        Make<Wing>("Wing", Obj("Fuselage", Vector3.zero, plane.transform).transform).liftCoefficient = 0.01f;
        Engine.Frames(10);
        Assert.True(plane.velocity.y > 0.5f, "lift " + plane.velocity.y);
    }

    [Fact]
    public void TyreModelTurnsWithItsWheel()
    {
        var wheel = Obj("Wheel", Vector3.zero);
        var model = Make<TyreRotation1>("TyreModel");
        model.Tyre = wheel;
        Engine.Frames(1);
        wheel.transform.rotation = Quaternion.Euler(40, 0, 0);
        Engine.Frames(1);
        Assert.True(Quaternion.Angle(wheel.transform.rotation, model.transform.rotation) < 0.01f);
    }

    [Fact]
    public void BoundaryWarningShowsWhenThePlayerDrivesIntoTheEdgeAndHidesAfterASecondAndAHalf()
    {
        var warning = Make<Text>("Warning");
        warning.gameObject.SetActive(false);
        var edge = Make<BoxCollider>("Edge");
        edge.gameObject.tag = "BoundaryCollider";
        edge.isTrigger = true;
        edge.transform.position = new Vector3(0, 0, 3);
        var player = Make<BoundaryCollider>("PlayerTank");
        player.gameObject.tag = "Player";
        player.textObj = warning;
        player.gameObject.AddComponent<BoxCollider>();
        player.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Engine.Seconds(0.3f);
        Assert.True(warning.gameObject.activeSelf);
        Engine.Seconds(1.6f);
        Assert.False(warning.gameObject.activeSelf);
    }

    [Fact]
    public void BulletCasingHidesItselfAfterItsTimeAndReturnsToTheOrigin()
    {
        var casing = Make<BulletCasing_Destroyer>("Casing");
        casing.shellSounds = new AudioClip[0];
        casing.transform.position = new Vector3(4, 1, 2);
        Engine.Seconds(1.1f);
        Assert.True(casing.gameObject.activeSelf);
        Engine.Seconds(0.2f);
        Assert.False(casing.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, casing.transform.position);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BuildingsShowOnlyWhileTheCameraSeesThemAndBackLightsTakeTheirColour()
    {
        var cam = Make<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        var lod = Make<EnableAndDisableModelsAccordingToTheCameraVisibility>("BuildingLod");
        lod.transform.position = new Vector3(0, 0, 20);
        lod.gameObject.AddComponent<MeshRenderer>();
        lod.Building = Make<MeshRenderer>("Building").gameObject;
        var soldierModel = Make<EnableOrDisableWhenSeenByCamera>("SoldierModel");
        soldierModel.transform.position = new Vector3(0, 0, 10);
        soldierModel.gameObject.AddComponent<MeshRenderer>();
        var red = Make<ChangingMeshBackLight_Color>("RedLight");
        red.gameObject.AddComponent<MeshRenderer>();
        red.Red = true;
        var yellow = Make<ChangingMeshBackLight_Color>("YellowLight");
        yellow.gameObject.AddComponent<MeshRenderer>();
        yellow.Yellow = true;
        Engine.Frames(2);

        Assert.True(lod.Building.GetComponent<MeshRenderer>().enabled);
        Assert.True(soldierModel.Visible);
        Assert.Equal(Color.red, red.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Color.yellow, yellow.GetComponent<MeshRenderer>().material.color);

        cam.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Frames(2);
        Assert.False(lod.Building.GetComponent<MeshRenderer>().enabled);
        Assert.False(soldierModel.Visible);
        Assert.Empty(Engine.Exceptions);
    }
}
