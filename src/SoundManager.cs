/*
 * Plays one randomly chosen enemy-hit clip, or the game-over clip, once through its object's
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] enemyHitSounds;
    public AudioClip gameOverSound;

    void RandEnemyHitSound()
    {
        audio.PlayOneShot(enemyHitSounds[Random.Range(0, enemyHitSounds.Length)]);
    }

    void gameoversound()
    {
        audio.PlayOneShot(gameOverSound);
    }
}
