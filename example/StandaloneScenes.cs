// One small scene per group of stand-alone components: Demo, MiniMap, Rts, Tween, Inventory, Look.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class StandaloneScenes
{
    /// <summary>
    /// Tagged MainCamera, placed at the given point and pitched about x by the given degrees: Rts
    /// uses 90 at height 10, looking straight down.
    /// </summary>
    static Camera MainCamera(float x, float y, float z, float pitch)
    {
        GameObject go = Make.Go("Main Camera", tag: "MainCamera").At(x, y, z);
        go.transform.rotation = Quaternion.Euler(pitch, 0, 0);
        return go.AddComponent<Camera>();
    }

    public static void Demo()
    {
        MainCamera(0, 1, -10, 10);
        GameObject canvas = Make.Go("Canvas");
        var demo = Make.Go("DemoScene").AddComponent<DemoScene>();
        // The two buttons get no listeners here; DemoScene only receives their references.
        demo.btn45 = Make.Button("Btn45", canvas);
        demo.btn90 = Make.Button("Btn90", canvas);
    }

    public static void MiniMap()
    {
        GameObject map = Make.Go("MiniMap");
        map.AddComponent<InnerMap>();
        // A RectTransform must already be on the object once InnerMap is added; this line only
        // fetches it, and throws if it is absent.
        map.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 120);
        GameObject arrow = Make.Go("Arrow", map);
        arrow.AddComponent<RectTransform>();
        arrow.AddComponent<Image>();
        arrow.AddComponent<MapArrow>();
        Make.Go("Markers", map).AddComponent<MarkerGroup>();
        // The player stands 50 units behind the origin, turned 30 degrees about y; the officer
        // below is placed at z 20.
        Make.Go("Player").At(0, 0, -50).transform.rotation = Quaternion.Euler(0, 30, 0);
        GameplayScene.Prefabs();
        GameObject officer = Object.Instantiate(GameplayScene.enemy, new Vector3(0, 0, 20), Quaternion.identity);
        officer.name = "PatrolOfficer";
        // Only the officer clone gets a MapMarker.
        officer.AddComponent<MapMarker>();
    }

    public static void Rts()
    {
        Camera cam = MainCamera(0, 10, 0, 90);
        cam.gameObject.AddComponent<RTS_Cam.RTS_Camera>();
        // Target carries the "Target" tag given to the selector and the Crate does not, though
        // both have BoxColliders.
        cam.gameObject.AddComponent<TargetSelector>().targetsTag = "Target";
        Make.Go("Target", tag: "Target").At(-3, 0, 2).AddComponent<BoxCollider>();
        Make.Go("Crate").At(5, 0, 0).AddComponent<BoxCollider>();
    }

    public static void Tween()
    {
        // Sphere1 is an empty object made by name only.
        Make.Go("Sphere1");
        Make.Go("Tween").AddComponent<TestingRigidbodyCS>();
    }

    public static void Inventory()
    {
        var db = Make.Go("InvDatabase").AddComponent<InvDatabase>();
        // Three items with id16 0 to 2; Boots alone has the level range 5 to 20.
        db.items = new List<InvBaseItem>
        {
            new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 },
            new InvBaseItem { id16 = 1, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 10 },
            new InvBaseItem { id16 = 2, name = "Boots", slot = InvBaseItem.Slot.Boots, minItemLevel = 5, maxItemLevel = 20 },
        };
        GameObject character = Make.Go("Character");
        var equipment = character.AddComponent<InvEquipment>();
        // IDs 0 and 2 match Sword and Boots; 7 has no entry in the list above.
        character.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 7 };
        Make.Go("RandomItem").AddComponent<EquipRandomItem>().equipment = equipment;
        GameObject canvas = Make.Go("Canvas");
        // Only Weapon and Shield get UI slots, each bound to the same InvEquipment and given a
        // Label Text child.
        foreach (InvBaseItem.Slot s in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield })
        {
            var slot = Make.Go(s + "Slot", canvas).AddComponent<UIEquipmentSlot>();
            slot.equipment = equipment;
            slot.slot = s;
            slot.label = Make.Text("Label", slot.gameObject);
        }
    }

    public static void Look()
    {
        GameObject player = Make.Go("Player");
        var pb = player.AddComponent<Player_BehaviourController>();
        // The behaviour controller starts disabled, with a hidden aim point at (0, 1.5, 10) and
        // both weapon objects under the player.
        pb.enabled = false;
        pb.PG_Aim = Make.Go("PG_Aim", player, false).At(0, 1.5f, 10);
        pb.Pistol = Make.Go("Pistol", player);
        pb.Rifle = Make.Go("Rifle", player);
        GameObject rig = Make.Go("LookRig");
        var look = rig.AddComponent<MouseLooking_TC>();
        look.P_Body1 = Make.Go("Spine1", player);
        // Spine2 nests under Spine1, which sits under Player.
        look.P_Body2 = Make.Go("Spine2", look.P_Body1);
        look.AimCam = Make.Go("AimCam", rig);
        look.Crosshair = Make.Go("Crosshair", rig, false);
        look.tex = Make.Texture("Crosshair");
        var turret = Make.Go("Turret").AddComponent<MouseLookingMachineJalvabex>();
        // The turret's Rotation target is its own object.
        turret.Rotation = turret.gameObject;
        turret.tex = Make.Texture("Crosshair");
        MainCamera(0, 2, -5, 0).gameObject.AddComponent<MouseLook>();
    }
}
