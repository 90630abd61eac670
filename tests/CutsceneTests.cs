/*
 * Plays the Gameplay scene's cutscene chains by hand. PlayerPrefs set before Load pick which
 * level's shots appear. Each step then sends a named message to a shot object, waits simulated
 * seconds or clicks a button. The asserts check active objects, animator triggers, positions,
 * played clips and Time.timeScale. Later checks depend on the order of the sends.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : SceneTest
{
    [Fact]
    public void J33_The_third_levels_shots_play_through_the_cover_tutorial_to_gameplay()
    {
        // FirstAnim skips the first-run intro; without it the FirstAnim object shows first, as
        // GameplayTests J32 checks.
        PlayerPrefs.SetInt("FirstAnim", 1);
        PlayerPrefs.SetInt("Level", 3);
        Load("Gameplay");
        Do("wait 0.1");
        Transform prisoner = Obj("Level3_Prisoner").transform;
        // All four Shot1Cam messages go out before the one-second wait, so the prisoner, the gate
        // and the fader are checked together.
        Do("send Shot1Cam P_Run");
        Do("send Shot1Cam OpenGate");
        Do("send Shot1Cam CallAlarm");
        Do("send Shot1Cam FadeIn");
        Do("wait 1");
        Assert.True(prisoner.position.z > 3);
        Assert.True(Get<Animator>("JailGate").enabled);
        Assert.Contains("FadeIn", Get<Animator>("Level3_Fader").triggers);
        Do("send Shot1Cam Next_Anim");
        Assert.True(Shown("Shot2"));
        Assert.False(Shown("Shot1"));
        // Shots 2 to 5 each get Next_Anim in turn; only the arrival at Shot6 is checked.
        foreach (string shot in new[] { "Shot2Cam", "Shot3Cam", "Shot4Cam", "Shot5Cam" }) Do("send " + shot + " Next_Anim");
        Assert.True(Shown("Shot6"));
        Do("send Shot6Cam Fade 1");
        Do("send Shot6Cam Open_Tip");
        Assert.False(Shown("Third_Lvl_StartAnim"));
        Assert.True(Shown("Level3_Tutorial"));
        // The tutorial runs at 0.75 speed until Call_Gameplay restores 1.
        Assert.Equal(0.75f, Time.timeScale);
        Do("send Level3_Tutorial_Shot stopWalk_Idle");
        Do("click L3_TakeCover");
        Assert.True(Shown("L3_Call"));
        Do("click L3_Call");
        Do("send Level3_Tutorial_Shot Enemy_Stop");
        Do("click L3_Grab");
        Do("send Level3_Tutorial_Shot Call_Gameplay");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Gameplay"));
        Assert.False(Shown("Level3_Tutorial"));
    }

    [Fact]
    public void J33_The_intro_and_the_first_and_second_levels_animations_hand_over_to_gameplay()
    {
        // FirstAnim is unset here, so the intro shots play before the second level's animation.
        PlayerPrefs.SetInt("Level", 2);
        Load("Gameplay");
        Do("send IntroShot1Cam StartPLayer 1");
        Do("send IntroShot1Cam Enemy_Back 1");
        Assert.True(Shown("IntroPlayer"));
        Assert.True(Get<MoveBack>("IntroEnemy").enabled);
        Do("wait 1.6");
        // The AudioSource keeps a list of the clips it played, so both their names and their order
        // are checked.
        Assert.Equal(new[] { "DontMove", "Attack_1", "attack_2", "boneBreak" }, System.Array.ConvertAll(Get<AudioSource>("IntroShot1Cam").played.ToArray(), c => c.name));
        Do("send IntroEnemy Call_GetAngryAnim");
        Do("send IntroShot1Cam Next_");
        Assert.False(Shown("IntroShot1"));
        Do("send IntroShot2Cam Next_");
        Do("click G_Btn");
        Assert.False(Shown("First_Anim"));
        Do("wait 0.1");
        Assert.True(Shown("2ndLevel_SceneA"));
        Do("send 2ndLevel_SceneACam Next_");
        Do("send Mover OpenDoor");
        Do("send Mover Move");
        Do("wait 1");
        Assert.True(Obj("Level2_Enemy").transform.position.z > 4);
        Do("send Mover StartGameplay");
        Assert.False(Shown("Second_Level_Anim"));
        Assert.False(Shown("CamCollider"));
        Assert.True(Shown("Gameplay"));

        // The same test reloads with Level 1 and drives that level's cutscene to StartGameplay.
        PlayerPrefs.SetInt("Level", 1);
        Load("Gameplay");
        Do("wait 0.1");
        Do("send Level1_Cutscene Walkin 0");
        Do("wait 1");
        Assert.True(Obj("Enemy").transform.position.z < 6);
        Do("send Level1_Cutscene StopWalk 0");
        Do("send Level1_Cutscene Kick 0");
        Assert.Contains("Kick_Hit", Get<Animator>("Captured_Player").triggers);
        Do("send Level1_Cutscene OpenDoor 0");
        Do("send Level1_Cutscene StartGameplay");
        Assert.False(Shown("Level1_Anim"));
        Assert.True(Shown("Gameplay"));
    }
}
