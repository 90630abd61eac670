/*
 * Loads the small standalone scenes (Look, Demo, Rts, MiniMap, Inventory, Tween) and drives them
 * with touch, mouse, axis and message commands. It checks the camera rigs, the RTS follow target,
 * the minimap markers, the equipment slots and a tween sequence. Each test reads transforms or
 * components right after short waits, so the asserted angles and positions rest on each scene's
 * fixed start values.
 */
using UnityEngine;
using Xunit;

public class StandaloneTests : SceneTest
{
    [Fact]
    public void J34_Touch_drags_turn_the_rigs_and_the_mouse_look_clamps_pitch_at_60()
    {
        Load("Look");
        Transform rig = Obj("LookRig").transform;
        // The rig turns only after the pointer-down message; three touch moves 100 px apart must
        // yaw it past 5 degrees.
        Do("send LookRig On_ImagePointerDown");
        Do("touch began 1000 500");
        for (int x = 1100; x <= 1300; x += 100) Do($"touch moved {x} 500");
        Assert.True(rig.localEulerAngles.y > 5);
        // After Weapon_Wield, the player's yaw equals the rig's when rounded to whole degrees, and
        // the aim UI shows.
        Do("send LookRig Weapon_Wield");
        Do("wait 0.2");
        Assert.Equal(rig.localEulerAngles.y, Obj("Player").transform.localEulerAngles.y, 0);
        Assert.True(Shown("PG_Aim"));

        Transform turret = Obj("Turret").transform;
        Do("touch began 500 500");
        Do("touch moved 700 500");
        Do("touch moved 900 500");
        Do("wait 0.5");
        Assert.NotEqual(Quaternion.identity, turret.localRotation);

        // A Mouse Y of 10 pushes the pitch past its limit, so the camera stops at 300, which is
        // -60 in Unity's 0 to 360 Euler range.
        Do("axis \"Mouse X\" 1");
        Do("axis \"Mouse Y\" 10");
        Do("wait 0.2");
        Assert.Equal(300f, Obj("Main Camera").transform.localEulerAngles.x, 1);
        Assert.True(Obj("Main Camera").transform.localEulerAngles.y > 0);
    }

    [Fact]
    public void J35_Demo_buttons_set_the_main_cameras_pitch()
    {
        Load("Demo");
        Do("click Btn45");
        Assert.Equal(45f, Obj("Main Camera").transform.localEulerAngles.x, 2);
        Do("click Btn90");
        Assert.Equal(90f, Obj("Main Camera").transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void J36_A_click_on_a_tagged_object_makes_it_the_target_and_another_clears_it()
    {
        Load("Rts");
        var cam = Get<RTS_Cam.RTS_Camera>("Main Camera");
        // A click on the tagged object makes it the follow target, and within 0.1 s the camera is
        // at x -3. A click at (10, 10) keeps the target, while the click at (1708, 353) clears it.
        Do("mouse 679 727");
        Assert.Equal("Target", cam.targetFollow.name);
        Do("wait 0.1");
        Assert.Equal(-3f, Obj("Main Camera").transform.position.x, 2);
        Do("mouse 10 10");
        Assert.Equal("Target", cam.targetFollow.name);
        Do("mouse 1708 353");
        Assert.Null(cam.targetFollow);
    }

    [Fact]
    public void J37_The_patrol_officers_marker_sits_in_the_map_radius_and_the_arrow_turns_with_the_player()
    {
        Load("MiniMap");
        Do("wait 0.1");
        Assert.Equal("Marker", Get<UnityEngine.UI.Image>("Markers/PatrolOfficerIcon").sprite.name);
        // The officer's marker starts 60 up in the map and the arrow at 330 on z. After the player
        // moves to (5, 0, 10), the marker sits at (-5, 10, 0).
        Assert.Equal(new Vector3(0, 60, 0), Obj("PatrolOfficerIcon").transform.localPosition);
        Assert.Equal(330f, Obj("Arrow").transform.eulerAngles.z, 1);
        Do("move Player 5 0 10");
        Do("wait 0.1");
        Assert.Equal(new Vector3(-5, 10, 0), Obj("PatrolOfficerIcon").transform.localPosition);
    }

    [Fact]
    public void J38_Equipment_is_equipped_by_id_at_random_and_swapped_by_its_slot()
    {
        Load("Inventory");
        Do("wait 0.1");
        var equipment = Get<InvEquipment>("Character");
        Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
        Assert.Equal("Boots", equipment.GetItem(InvBaseItem.Slot.Boots).baseItem.name);
        // Equipping is handled by InvEquipment; the character carries no EquipItems component.
        Assert.Null(Get<EquipItems>("Character"));
        Assert.EndsWith("Sword", Get<UnityEngine.UI.Text>("WeaponSlot/Label").text);
        Do("send WeaponSlot OnClick");
        Do("wait 0.1");
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Equal("", Get<UnityEngine.UI.Text>("WeaponSlot/Label").text);
        Do("send ShieldSlot OnClick");
        Do("wait 0.1");
        Assert.Equal("", Get<UnityEngine.UI.Text>("ShieldSlot/Label").text);
        Do("send WeaponSlot OnClick");
        Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
        // Random equipping can pick other items, so up to 20 clicks are tried until the shield
        // slot fills.
        for (int i = 0; i < 20 && equipment.GetItem(InvBaseItem.Slot.Shield) == null; i++) Do("send RandomItem OnClick");
        Assert.Equal("Shield", equipment.GetItem(InvBaseItem.Slot.Shield).baseItem.name);
    }

    [Fact]
    public void J39_The_tween_test_turns_then_moves_Sphere1_forever()
    {
        Load("Tween");
        Do("wait 1");
        // After one second Sphere1 has turned to 270 on z, and after another it has reached (2, 0,
        // 7). Half a second later its z is below 7 again, showing that the sequence keeps running.
        Assert.Equal(270f, Obj("Sphere1").transform.eulerAngles.z, 1);
        Do("wait 1");
        Assert.Equal(new Vector3(2, 0, 7), Obj("Sphere1").transform.position);
        Do("wait 0.5");
        Assert.True(Obj("Sphere1").transform.position.z < 7);
    }
}
