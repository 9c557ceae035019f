/*
 * Drives the gameplay and menu scenes through host commands and checks the HUD, level loading,
 * versus setup, sound, triggers, path motion and menu visuals. Play stores PlayerPrefs and then
 * opens a scene through the base class, so the scene starts from those stored values. Run passes
 * commands such as press, touch, key and wait to the program. FramesUntil steps single frames to
 * count how long something takes. The helpers look objects up by name in the current scene, so
 * when two objects share a name the first match is used. Timing checks test once just before and
 * once just after each expected delay.
 */
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The gameplay scenes, their HUD, triggers, paths and the menu visuals.</summary>
public class GameplayTests : GameTest
{
    void Play(string scene, params (string key, int value)[] prefs)
    {
        // The prefs are stored before Open, so they are already in place when the scene's objects
        // start and read them.
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Open(scene);
    }

    /// <summary>
    /// Unlike On in the base class, this checks activeInHierarchy, so an object under an inactive
    /// parent counts as off.
    /// </summary>
    static bool Active(string name) => Find(name).activeInHierarchy;
    /// <summary>
    /// Unlike Find, this returns false instead of throwing when no object has the name.
    /// </summary>
    static bool Has(string name) => EngineHost.SceneObjects().Any(g => g.name == name);
    static Vector3 Pos(string name) => Find(name).transform.position;
    static float Fill(string name) => Get<Image>(name).fillAmount;
    /// <summary>
    /// Gives the signed shortest turn between two angles, in [-180, 180). From 350 to 10: (-340 +
    /// 540) % 360 - 180 = 20. From 10 to 350: (340 + 540) % 360 - 180 = -20. Adding 540 keeps the
    /// left operand of % non-negative.
    /// </summary>
    static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

    /// <summary>Runs frames until the condition holds; returns how many it took, or -1.</summary>
    static int FramesUntil(Func<bool> condition, int max)
    {
        // The frame is stepped before the first check, so counting starts at 1, and a condition
        // that already holds still costs one frame.
        for (int i = 1; i <= max; i++) { EngineHost.Step(Program.Frame); if (condition()) return i; }
        return -1;
    }

    // Gameplay HUD

    [Fact]
    public void Level_complete_grants_2000_coins_at_once_then_shows_the_dialog_and_unlocks_the_next_level()
    {
        // Level 3 is both the selected level and the highest unlocked one, and 500 coins are
        // stored beforehand.
        Play("nothing", ("Selected_level", 3), ("unlockLevel", 3), ("TotalAmount", 500));
        Run("press HUD ShowLevelCompleteDialog");
        // The reward is paid on the press itself, before the dialog's delay: 500 + 2000 = 2500, in
        // both the static field and the stored pref.
        Assert.Equal(2500, GunSelectionScript.TotalAmount);
        Assert.Equal(2500, PlayerPrefs.GetInt("TotalAmount"));
        // The dialog is expected between 1.9 and 2.1 s after the press.
        Run("wait 1.9");
        Assert.False(Active("LevelComplete"));
        Run("wait 0.2");
        Assert.True(Active("LevelComplete"));
        Assert.Contains("audio: level_success", Printed);
        // Finishing the highest unlocked level moves the unlock from 3 to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
        // No rating panel appears here, unlike the level 2 case below.
        Assert.False(Active("RateUsPanel"));
    }

    [Fact]
    public void Mission_mode_shows_the_level_objective_with_time_slowed_until_it_is_closed()
    {
        Play("nothing", ("ModeSelection", 2), ("Selected_level", 3));
        Assert.True(Active("ObjectiveDialog"));
        Assert.Equal(Constant.PickObjective3, Get<Text>("ObjectiveText").text);
        // Time is slowed almost to a halt rather than set to zero; the pause test pins the exact
        // value at 0.001.
        Assert.True(Time.timeScale < 0.001f);
        Run("press HUD CloseObjectiveDialog");
        Assert.False(Active("ObjectiveDialog"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("audio: button_click", Printed);
    }

    [Fact]
    public void Pause_slows_time_under_the_pause_dialog_and_resume_restores_it()
    {
        Play("nothing", ("ModeSelection", 1));
        Assert.False(Active("ObjectiveDialog"));
        Run("press HUD OnPausePressed");
        Assert.True(Active("PauseDialog"));
        Assert.Equal(0.001f, Time.timeScale);
        Run("press HUD OnResumePressed");
        Assert.False(Active("PauseDialog"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Restart_replays_the_level_next_plays_the_following_one_and_home_opens_the_menu()
    {
        Play("nothing", ("ModeSelection", 2), ("Selected_level", 3));
        var hud = Find("HUD");
        Run("press HUD CloseObjectiveDialog", "press HUD OnPausePressed", "press HUD OnRestartPressed");
        // A different HUD object shows that the scene was reloaded rather than reset in place, and
        // the mission objective comes back with it.
        Assert.NotSame(hud, Find("HUD"));
        Assert.False(Active("PauseDialog"));
        Assert.Equal(Constant.PickObjective3, Get<Text>("ObjectiveText").text);

        // Next moves the selected level from 3 to 4 and sets Constant.Isnext, and the reloaded
        // scene shows level 4's objective.
        Run("press HUD OnNextPressed");
        Assert.Equal(4, PlayerPrefs.GetInt("Selected_level"));
        Assert.True(Constant.Isnext);
        Assert.Equal(Constant.PickObjective4, Get<Text>("ObjectiveText").text);

        Run("press HUD OnHomePressed");
        Assert.Equal("MainMenu_Jordan", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("RateUs", true)]
    [InlineData("RateUsLater", false)]
    public void Level_2_below_the_highest_unlocks_nothing_and_asks_for_a_rating_until_answered(string answer, bool opensStore)
    {
        // Level 2 is finished while level 5 is unlocked, so the unlock stays at 5 and the rating
        // panel shows after the delay.
        Play("nothing", ("Selected_level", 2), ("unlockLevel", 5));
        Run("press HUD ShowLevelCompleteDialog", "wait 2.1");
        Assert.True(Active("RateUsPanel"));
        Assert.Equal(5, PlayerPrefs.GetInt("unlockLevel"));
        Run("press HUD " + answer);
        Assert.False(Active("RateUsPanel"));
        // Either answer stores RateUsStatus 1, which keeps the panel hidden on the replay below;
        // only RateUs opens the store page.
        Assert.Equal(1, PlayerPrefs.GetInt("RateUsStatus"));
        Assert.Equal(opensStore, Printed.Contains("OpenURL: market://details?id=" + Constant.Package_Name));

        // The replay checks that the stored answer holds: the completion dialog appears and the
        // rating panel stays hidden.
        Run("press HUD OnRestartPressed", "press HUD ShowLevelCompleteDialog", "wait 2.1");
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("RateUsPanel"));
    }

    [Fact]
    public void Level_fail_shows_the_fail_dialog_and_sound_after_2_s()
    {
        Play("nothing");
        // Failure uses the same 2 s delay as completion, checked at 1.9 and 2.1 s.
        Run("press HUD ShowFailedDialog", "wait 1.9");
        Assert.False(Active("LevelFail"));
        Run("wait 0.2");
        Assert.True(Active("LevelFail"));
        Assert.Contains("audio: level_fail", Printed);
    }

    [Fact]
    public void Versus_completion_unlocks_no_level_and_versus_restart_reloads_the_versus_scene()
    {
        // Versus mode starts with three enemies, and level 1 is both selected and highest
        // unlocked, so a mission completion would have unlocked level 2.
        Play("VsModeScene", ("enemiesSpawn", 3), ("Selected_level", 1), ("unlockLevel", 1));
        Run("press HUD ShowLevelCompleteDialog", "wait 2.1");
        Assert.True(Active("LevelComplete"));
        // The default of 1 also covers the case where the key was never written.
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel", 1));
        // Restarting from the pause dialog reloads the versus scene at full speed, and the stored
        // enemy count brings VsEnemy3 back.
        Run("press HUD OnPausePressed", "press HUD OnReStartVsMode");
        Assert.Equal("VsModeScene", SceneManager.GetActiveScene().name);
        Assert.False(Active("LevelComplete"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("VsEnemy3"));
    }

    // Level loading

    [Theory]
    [InlineData(2, "LevelMission5(Clone)", 5, 5)]
    [InlineData(0, "TrainingAssets(Clone)", 13, 13)]
    [InlineData(1, "Soldiers(Clone)", 1, 11)]
    public void Level_loader_builds_the_mode_and_puts_the_player_at_its_spawn_point(int mode, string built, int first, int last)
    {
        // Mode 2 builds mission 5, mode 0 builds the training assets and mode 1 builds the
        // soldiers. Every mode gets the environment, and all modes except training get the
        // pickups.
        Play("nothing", ("ModeSelection", mode), ("Selected_level", 5));
        Assert.True(Has("Environment(Clone)"));
        Assert.True(Has(built));
        // Exactly one LevelMission object exists in mission mode and none in the other modes.
        Assert.Equal(mode == 2 ? 1 : 0, EngineHost.SceneObjects().Count(g => g.name.StartsWith("LevelMission")));
        Assert.Equal(mode != 0, Has("PickUps(Clone)"));
        var player = Find("Player").transform;
        // The player must stand on a spawn point: z = 5 and x a multiple of 10 between first*10
        // and last*10, so 10 to 110 for mode 1, which can pick among several points. When only one
        // point is possible, its yaw must be first*10 degrees, for example 50 for mission 5.
        Assert.Equal(5f, player.position.z, 3);
        Assert.InRange(player.position.x, first * 10 - 0.01f, last * 10 + 0.01f);
        Assert.Equal(0f, player.position.x % 10, 3);
        if (first == last) Assert.Equal(first * 10f, player.eulerAngles.y, 1);
    }

    // Versus mode

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 1)]
    [InlineData(8, 2)]
    [InlineData(12, 3)]
    public void Versus_mode_brings_in_the_chosen_enemies_places_the_player_and_adds_companions(int enemies, int companions)
    {
        // From the data rows: 2 enemies give no companions, 3 give one, 8 give two and 12 give
        // three.
        Play("VsModeScene", ("enemiesSpawn", enemies));
        // Exactly the first n of the twelve versus enemies are active.
        for (int i = 1; i <= 12; i++) Assert.Equal(i <= enemies, Active("VsEnemy" + i));
        // The player is placed on the spawn point whose number equals the enemy count, for example
        // VsSpawn8 for eight enemies.
        Assert.Equal(Pos("VsSpawn" + enemies), Pos("VsPlayer"));
        for (int i = 1; i <= 3; i++) Assert.Equal(i <= companions, Active("Companion" + i));
        // The companion count is also kept in Constant.NumOfComanion.
        Assert.Equal(companions, Constant.NumOfComanion);
    }

    // Sound

    [Fact]
    public void Sounds_play_by_id_stop_and_stay_silent_while_sound_is_off()
    {
        StartGame();
        // The source is read once; later checks use its pitch and playing state.
        var source = Get<SoundManager>("SoundManager").SoundAudioSource;
        Run("press SoundManager PlaySound 4");
        Assert.Contains("audio: robot_convert", Printed);
        // Sound id 4 plays at half pitch.
        Assert.Equal(0.5f, source.pitch);
        Run("press SoundManager PlaySound 3");
        // Id 3 leaves the shared source not playing.
        Assert.False(source.isPlaying);

        Run("press SoundManager StopSound", "press SoundManager StopMusic", "press SoundManager PlaySound 7", "wait 0.1");
        // Stopping sound and music stores 1 under both status keys, and while sound is off, id 7
        // prints nothing even after a short wait.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStatus"));
        Assert.DoesNotContain("audio: excellent", Printed);
        // StartSound turns sound back on, so the same id now plays.
        Run("press SoundManager StartSound", "press SoundManager PlaySound 7");
        Assert.Contains("audio: excellent", Printed);
    }

    [Fact]
    public void Praise_sounds_play_after_1_s_and_never_when_their_object_is_disabled_during_the_wait()
    {
        Play("nothing");
        // The praise sound is delayed about 1 s: silent at 0.9 s and heard by 1.1 s.
        Run("press PraiseSounds GreatSound", "wait 0.9");
        Assert.DoesNotContain("audio: great", Printed);
        Run("wait 0.2");
        Assert.Contains("audio: great", Printed);

        Run("press PraiseSounds goodJobSound");
        // Disabling the object during the wait cancels the pending sound, so nothing plays even
        // 1.5 s later.
        Find("PraiseSounds").SetActive(false);
        Run("wait 1.5");
        Assert.DoesNotContain("audio: good_job", Printed);
    }

    // Passenger pickup

    [Fact]
    public void Staying_in_the_pick_point_fills_the_bar_then_picks_the_passenger_and_leaving_empties_it()
    {
        Play("nothing");
        Assert.False(Active("DropPoint"));
        // Entering with PlayerBike shows the bar at zero. The later stay with Player adds nothing,
        // because only PlayerBike fills the bar.
        Run("touch PickPoint PlayerBike enter");
        Assert.True(Active("ParkingFiller"));
        Assert.Equal(0f, Fill("ParkingFiller"));
        Run("touch PickPoint Player stay");
        Assert.Equal(0f, Fill("ParkingFiller"), 3);
        Run("touch PickPoint PlayerBike stay");
        // Each PlayerBike stay adds 0.004 to the bar, and an exit drops it back to 0.
        Assert.Equal(0.004f, Fill("ParkingFiller"), 4);
        Run("touch PickPoint PlayerBike exit");
        Assert.Equal(0f, Fill("ParkingFiller"));

        // One stay is sent per frame until the pick point turns itself off. At 0.004 per stay, the
        // bar needs 1 / 0.004 = 250 stays, and the range allows for float rounding.
        int stays = FramesUntil(() => { Run("touch PickPoint PlayerBike stay"); return !Active("PickPoint"); }, 300);
        Assert.InRange(stays, 249, 252);
        // A full bar switches to the drop point, shows the passenger and resets the bar.
        Assert.True(Active("DropPoint"));
        Assert.True(Active("Passenger"));
        Assert.Equal(0f, Fill("ParkingFiller"));
    }

    // Triggers and checkpoints

    [Fact]
    public void A_checkpoint_hands_over_to_the_next_only_when_the_player_enters()
    {
        Play("nothing");
        Assert.False(Active("Checkpoint2"));
        // PlayerBike entering does nothing; only Player entering hands over to Checkpoint2 and
        // hides Checkpoint1.
        Run("touch Checkpoint1 PlayerBike enter");
        Assert.False(Active("Checkpoint2"));
        Run("touch Checkpoint1 Player enter");
        Assert.True(Active("Checkpoint2"));
        Assert.False(Active("Checkpoint1"));
    }

    [Fact]
    public void Showcube_shows_its_cube()
    {
        Play("nothing");
        // Pressing sShowcube activates the object named Cube.
        Run("press CubeSwitch sShowcube");
        Assert.True(Active("Cube"));
    }

    [Fact]
    public void Disabling_the_guard_turns_its_soldiers_on()
    {
        Play("nothing");
        Assert.False(Active("Soldier1"));
        // The soldiers react to the guard's own deactivation, with no command sent.
        Find("Guard").SetActive(false);
        Assert.True(Active("Soldier1"));
        Assert.True(Active("Soldier2"));
    }

    [Theory]
    [InlineData("enter")]
    [InlineData("collide")]
    public void A_mine_hit_pushes_the_bodies_within_5_units_away_and_stops_the_enemy(string how)
    {
        Play("nothing");
        // A trigger entry and a collision are expected to have the same effect.
        Run("touch Mine PlayerBike " + how);
        // MineEnemy is pushed up and along +x, and Crate along +z. FarCrate, beyond 5 units, keeps
        // zero velocity.
        Assert.True(Get<Rigidbody>("MineEnemy").velocity.y > 0);
        Assert.True(Get<Rigidbody>("MineEnemy").velocity.x > 0);
        Assert.True(Get<Rigidbody>("Crate").velocity.z > 0);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("FarCrate").velocity);
        // The hit enemy is stopped, its NavMeshAgent is disabled and its collider stops being a
        // trigger.
        Assert.True(Get<navMove>("MineEnemy").stopped);
        Assert.False(Get<NavMeshAgent>("MineEnemy").enabled);
        Assert.False(Get<Collider>("MineEnemy").isTrigger);
    }

    [Fact]
    public void A_mine_with_triggers_off_ignores_a_trigger_but_not_a_collision()
    {
        Play("nothing");
        // With onTrigger off, a trigger entry is ignored entirely, but a collision still sets off
        // the blast.
        Get<EventCollisionTrigger>("Mine").onTrigger = false;
        Run("touch Mine PlayerBike enter");
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Crate").velocity);
        Assert.False(Get<navMove>("MineEnemy").stopped);
        Run("touch Mine PlayerBike collide");
        Assert.True(Get<Rigidbody>("Crate").velocity.z > 0);
    }

    // Path movement and input

    [Fact]
    public void The_path_camera_waits_at_the_first_waypoint_until_Up_arrow()
    {
        Play("nothing");
        Run("wait 1");
        // A full second passes with the camera still at the origin.
        Assert.Equal(Vector3.zero, Pos("PathCamera"));
        Run("key down UpArrow", "key up UpArrow", "wait 1");
        // After Up arrow, one second of travel puts the camera about 5 units along x.
        Assert.InRange(Pos("PathCamera").x, 4.9f, 5.3f);
    }

    [Fact]
    public void Arrow_keys_walk_the_path_with_the_walk_speed_and_stop_at_either_end()
    {
        Play("nothing");
        var animator = Get<Animator>("Walker");
        // Holding RightArrow for 0.5 s at walk speed 5 moves about 2.5 units along x, with z held
        // at 20 and the animator's Speed set to 5.
        Run("key down RightArrow", "wait 0.5");
        Assert.InRange(Pos("Walker").x, 2.5f, 2.7f);
        Assert.Equal(20f, Pos("Walker").z, 3);
        Assert.Equal(5f, animator.GetFloat("Speed"));
        // Two more seconds would carry the walker past the end, so it stops at x = 10 with Speed
        // back to 0.
        Run("wait 2");
        Assert.Equal(10f, Pos("Walker").x, 3);
        Assert.Equal(0f, animator.GetFloat("Speed"));
        // Walking back for 3 s returns it to x = 0, the other end, where it also stops.
        Run("key up RightArrow", "key down LeftArrow", "wait 3");
        Assert.Equal(0f, Pos("Walker").x, 3);
        Assert.Equal(0f, animator.GetFloat("Speed"));
    }

    [Fact]
    public void The_propeller_turns_180_degrees_a_second()
    {
        Play("nothing");
        Run("wait 0.1");
        var q0 = Find("Propeller").transform.rotation;
        Run("wait 0.2");
        var q1 = Find("Propeller").transform.rotation;
        // The angle between two rotations is 2·acos(|dot|) of the quaternions. The absolute value
        // treats q and -q as the same rotation, and Min keeps acos from getting a value above 1
        // through rounding. At 180°/s, 0.2 s gives 36°.
        float dot = Math.Abs(q0.x * q1.x + q0.y * q1.y + q0.z * q1.z + q0.w * q1.w);
        Assert.InRange(2 * Math.Acos(Math.Min(1, dot)) * 180 / Math.PI, 35.5, 36.5);
    }

    [Fact]
    public void The_path_indicator_emits_a_particle_every_0_2_s()
    {
        Play("nothing");
        Run("wait 0.1");
        // Some particles must already have been emitted in the first 0.1 s.
        int before = Get<ParticleSystem>("PathParticles").particleCount;
        Assert.True(before > 0);
        Run("wait 1");
        // One second at one particle per 0.2 s adds exactly 5.
        Assert.Equal(before + 5, Get<ParticleSystem>("PathParticles").particleCount);
    }

    // Menu camera, animation and loading visuals

    [Fact]
    public void The_menu_camera_follows_each_target_for_5_s_in_turn_and_switchTarget_replaces_the_first()
    {
        StartGame();
        Func<float> x = () => Pos("MenuCamera").x;
        // The camera starts at x 0, z -20.
        Assert.Equal(0f, x(), 2);
        Assert.Equal(-20f, Pos("MenuCamera").z, 2);
        // Waits up to 260 frames for the move to the first target at x 10.
        Assert.True(FramesUntil(() => x() > 1, 260) > 0);
        Assert.Equal(10f, x(), 2);
        // Each target is held for 5 s: the camera is still at 10 after 4.9 s and at 20 by 5.1 s.
        Run("wait 4.9");
        Assert.Equal(10f, x(), 2);
        Run("wait 0.2");
        Assert.Equal(20f, x(), 2);
        // After switchTarget the next stop is x 30, and the one after that is back at 10.
        Run("press MenuCamera switchTarget", "wait 5");
        Assert.Equal(30f, x(), 2);
        Run("wait 5");
        Assert.Equal(10f, x(), 2);
    }

    [Fact]
    public void The_menu_robot_plays_into_the_car_forward_for_3_s_then_backward_for_3_s()
    {
        StartGame();
        var anim = Get<Animation>("Robot");
        var state = anim["RobotIntocar"];
        Assert.Equal("RobotIntocar", anim.playing);
        Assert.Equal(1f, state.speed);
        // Forward play reaches the end, where time equals length, and reverses to speed -1 within
        // 155 frames.
        Assert.True(FramesUntil(() => state.speed == -1, 155) > 0);
        Assert.Equal(state.length, state.time);
        // Backward play lasts 3 s before forward play resumes.
        Run("wait 2.9");
        Assert.Equal(-1f, state.speed);
        Run("wait 0.2");
        Assert.Equal(1f, state.speed);
    }

    [Fact]
    public void Loading_fills_rise_at_their_speed_to_full_then_start_again()
    {
        StartGame();
        foreach (var (name, frames) in new[] { ("LoadingBar", 100), ("LoadingColorful", 200) })
        {
            // LoadingBar fills in 100 frames and LoadingColorful in 200, that is 0.01 and 0.005
            // per frame, with 5 frames of slack on the first fill.
            Assert.True(FramesUntil(() => Fill(name) == 1, frames + 5) > 0, name);
            // One frame after reaching 1, the fill wraps to 0, and a full refill then takes frames
            // or frames + 1.
            EngineHost.Step(Program.Frame);
            Assert.Equal(0f, Fill(name));
            Assert.InRange(FramesUntil(() => Fill(name) == 1, frames + 5), frames, frames + 1);
        }
    }

    [Fact]
    public void Loading_spinners_turn_opposite_ways_the_prop_turns_and_the_steps_snap_by_72_degrees()
    {
        StartGame();
        Func<string, Vector3> angles = n => Find(n).transform.eulerAngles;
        // The starting angles are kept so that the turns below can be measured with Turn across
        // the 0/360 wrap.
        var (spin, rotate, prop) = (angles("Spinner").z, angles("LoadingRotate").z, angles("Prop").y);
        Run("wait 0.5");
        // In 0.5 s, Spinner turns -100° and LoadingRotate +100°, so they spin opposite ways at
        // 200°/s; Prop turns +10° about y.
        Assert.InRange(Turn(spin, angles("Spinner").z), -101f, -99f);
        Assert.InRange(Turn(rotate, angles("LoadingRotate").z), 99f, 101f);
        Assert.InRange(Turn(prop, angles("Prop").y), 9.9f, 10.1f);

        for (int i = 0; i < 3; i++)
        {
            float before = angles("LoadingSteps").z;
            Run("wait 0.02");
            // The step angle, reduced into [0, 72), must lie within 0.05° of a multiple of 72, and
            // it must have moved during those 0.02 s.
            float after = angles("LoadingSteps").z, rest = ((after % 72) + 72) % 72;
            Assert.True(rest < 0.05f || rest > 71.95f, "angle " + after);
            Assert.NotEqual(0f, Turn(before, after), 1);
        }
    }
}
