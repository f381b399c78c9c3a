/*
 * Plays four UI sound effects, each taken by index from the GameObject's AudioSources in Start, so
 * the object needs at least four, in the order click, play, delete, warning.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour
{
    AudioSource AS_Click, AS_Play, AS_Delete, AS_Warning;
    
	// Use this for initialization
	void Start ()
    {
        AS_Click = GetComponents<AudioSource>()[0];
        AS_Play = GetComponents<AudioSource>()[1];
        AS_Delete = GetComponents<AudioSource>()[2];
        AS_Warning = GetComponents<AudioSource>()[3];
	}

    public void PlayClick()
    {
        AS_Click.Play();
    }

    public void PlayGame()
    {
        AS_Play.Play();
    }

    public void PlayDelete()
    {
        AS_Delete.Play();
    }

    public void PlayWarning()
    {
        AS_Warning.Play();
    }
}
