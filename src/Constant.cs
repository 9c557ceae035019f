/*
 * Holds game-wide constants plus two static fields shared across scenes. The rate-us flag is
 * stored as 1 or 0 and saved at once, while the sound flag is only read here.
 */
using UnityEngine;

// Store id, level time limits in seconds, mission objectives; rate-us and sound kept in PlayerPrefs.
public static class Constant
{
    /// <summary>
    /// Static fields keep their values across scene loads. NumOfComanion starts at 0.
    /// </summary>
    public static int NumOfComanion;
    public static bool Isnext;

    public const string Package_Name = "com.examplestudio.armyshooter";

    /// <summary>
    /// Ten limits, one per level, for levels 1 to 10; level n gets 110 + 10n seconds, so level 3
    /// gets 140.
    /// </summary>
    public const int timeLevel1 = 120, timeLevel2 = 130, timeLevel3 = 140, timeLevel4 = 150, timeLevel5 = 160,
        timeLevel6 = 170, timeLevel7 = 180, timeLevel8 = 190, timeLevel9 = 200, timeLevel10 = 210;

    public const string PickObjective1 = "Bring the wounded soldier to the base.";
    public const string PickObjective2 = "Rescue the pilot at the crash site.";
    public const string PickObjective3 = "Take the scout from the checkpoint to the camp.";
    public const string PickObjective4 = "Bring the medic to the field hospital.";
    public const string PickObjective5 = "Carry the officer to the command post.";
    public const string PickObjective6 = "Rescue the hostage from the village.";
    public const string PickObjective7 = "Take the radio operator to the tower.";
    public const string PickObjective8 = "Get the engineer across the bridge.";
    public const string PickObjective9 = "Bring the sniper down to the safe house.";
    public const string PickObjective10 = "Bring the captured soldier back to base.";
    public const string PickObjective11 = "Rescue the commander and reach the helipad.";
    public const string PickObjective12 = "Bring the last survivor through enemy lines.";

    public static bool GetRateUsStatus()
    {
        // An unset key reads as 0, so the status starts false.
        return PlayerPrefs.GetInt("RateUsStatus") == 1;
    }

    public static void SetRateUsStatus(bool status)
    {
        PlayerPrefs.SetInt("RateUsStatus", status ? 1 : 0);
        // Save writes the flag immediately instead of waiting for a later save.
        PlayerPrefs.Save();
    }

    // True when sound is off: SoundManager.StopSound and StartSound write "SoundStatus".
    public static bool GetSoundStatus()
    {
        // Any stored value other than 1, including a missing key, counts as sound on.
        return PlayerPrefs.GetInt("SoundStatus") == 1;
    }
}
