/*
 * Exposes the most recently awakened instance and its click clip through a static field.
 */
using UnityEngine;

public class SoundBase : MonoBehaviour
{
    public static SoundBase Instance;
    public AudioClip click;

    void Awake()
    {
        Instance = this;
    }
}
