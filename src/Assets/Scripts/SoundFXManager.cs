/*
 * Plays a sound effect by cloning the serialized AudioSource at the given position. The clone's
 * volume is set to volume times master times effects volume, or zero when muted, and the clone is
 * destroyed after the clip's length.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour
{
    public static SoundFXManager Instance;

    [SerializeField]
    private AudioSource soundFXObject;

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySound(AudioClip audioClip, Transform spawnTransform, float volume)
    {
        AudioSource audioSource = Instantiate(soundFXObject, spawnTransform.position, Quaternion.identity);

        audioSource.clip = audioClip;
        audioSource.volume = staticData.settingsMute ? 0f : volume * staticData.settingsMasterVol * staticData.settingsSoundEffectsVol;
        audioSource.Play();

        float clipLength = audioSource.clip.length;
        Destroy(audioSource.gameObject, clipLength);
    }
}
