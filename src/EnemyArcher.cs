/*
 * Plays the skeleton-shoot sound effect whenever this enemy starts an attack.
 */
using UnityEngine;

public class EnemyArcher : GridObject
{
    public override void starting_attack()
    {
        play_sound_effect(SoundDatabase.SOUND_LABELS.SFX_SKELETONSHOOT);
    }
}
