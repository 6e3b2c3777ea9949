/*
 * Plays background music that matches the current scene name, checked when the object starts and
 * again on each level load. ChooseMusic maps groups of scene names to fixed indices in the music
 * array and to one of two volume levels. It only switches and restarts the track when the chosen
 * clip differs from the one already assigned. Scenes that match no branch leave whatever is
 * playing untouched.
 */
using UnityEngine;

[System.Serializable]
public class SoundSystem : MonoBehaviour
{
    public AudioClip[] music;

    [System.NonSerialized]
    static public float LOW_VOLUME = 0.75f;
    [System.NonSerialized]
    static public float HIGH_VOLUME = 1;
    
    public virtual void Start()
    {
        ChooseMusic();
    }

    public virtual void OnLevelWasLoaded()
    {
        ChooseMusic();
    }

    /// <summary>
    /// Indices 0 through 9 are used, so music needs at least ten entries or a matching scene throws
    /// IndexOutOfRange; index 2 is shared by all four boss scenes.
    /// </summary>
    public virtual void ChooseMusic()
    {
        // Bosses
        string level = Application.loadedLevelName;
        AudioClip clip;
        if (level == "Boss_Golem" || level == "Boss_Skeleton" || level == "Boss_Eyeball" || level == "Boss_Wizard") 
        {
            clip = music[2];
            // Skipping equal clips keeps a track running across related scenes, e.g. Desert to
            // Desert_Under both pick music[0], so playback continues without restarting; the
            // volume is likewise only reset on an actual change.
            if(audio.clip != clip)
            {
                audio.volume = LOW_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
		// Opening
		else if(level == "Opening_House" || level == "Opening_Forest")
        {
            clip = music[1];
            if(audio.clip != clip)
            {
                audio.volume = LOW_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
		// Tunnel, Beach
		else if(level == "Tunnel" || level == "Beach" || level == "Beach_Under") 
		{
			clip = music[5];
			if(audio.clip != clip)
			{
                audio.volume = HIGH_VOLUME;
				audio.clip = clip;
				audio.Play();
			}
		}
		// Desert
		else if(level == "Desert" || level == "Desert_Under") 
		{
			clip = music[0];
			if(audio.clip != clip)
			{
                audio.volume = LOW_VOLUME;
				audio.clip = clip;
				audio.Play();
			}
		}
        // Sea
        else if (level == "Sea" || level == "Sea_Under")
        {
            clip = music[9];
            if (audio.clip != clip)
            {
                audio.volume = HIGH_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
        // Sea Temple
        else if (level == "Sea_Temple")
        {
            clip = music[7];
            if (audio.clip != clip)
            {
                audio.volume = HIGH_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
        // Tower
        else if(level == "Tower") 
		{
			clip = music[8];
			if(audio.clip != clip)
			{
                audio.volume = LOW_VOLUME;
				audio.clip = clip;
				audio.Play();
			}
		}
        // Inn, Shop
        else if(level == "Inn" || level == "Shop") 
        {
            clip = music[6];
            if(audio.clip != clip)
            {
                audio.volume = HIGH_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
        // Credits
        else if (level == "Credits") 
        {
            clip = music[3];
            if(audio.clip != clip)
            {
                audio.volume = HIGH_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
        // Title
        else if (level == "Title") 
        {
            clip = music[4];
            if(audio.clip != clip)
            {
                audio.volume = HIGH_VOLUME;
                audio.clip = clip;
                audio.Play();
            }
        }
    }
}
