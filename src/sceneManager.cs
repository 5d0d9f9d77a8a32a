/*
 * Keeps one music player alive across scene loads and plays the songs in turn while the static
 * soundState flag is on.
 */
using UnityEngine;

public class sceneManager : MonoBehaviour {

	public AudioClip[] songs;
	
	public static bool soundState = true;
	
	public static int currentSong;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(audio.isPlaying)
		{
			// When soundState is turned off elsewhere, the playing clip stops here and 0 is saved.
			if(!soundState)
			{
				audio.Stop();
				PlayerPrefs.SetInt("SoundState",0);
				soundState = false;
			}
		}else
		{
			if(soundState)
			{
				PlayerPrefs.SetInt("SoundState",1);
				// Each time playback ends, the index moves on and wraps. With 3 songs it goes 1,
				// 2, 0, and so on; the first clip played is index 1 because currentSong starts at
				// 0.
				currentSong++;
				if(currentSong >= songs.Length)
				{
					currentSong = 0;
				}
				audio.clip = songs[currentSong];
				audio.volume = 0.75f;
				audio.Play();
				soundState = true;
			}
		}
	}
	
	public static int liveCount = 0;
	public static string nameScene;
	private static sceneManager current;
	
	void Awake()
	{
		// The first instance is kept with DontDestroyOnLoad, and later copies destroy themselves.
		if (current != null && current != this)
        {
            Destroy(this.gameObject);
            return;

        }else
		{
			DontDestroyOnLoad(this.gameObject);
			current = this;
			
			if(!PlayerPrefs.HasKey("SoundState"))
			{
				PlayerPrefs.SetInt("SoundState", 1);
			}
			
			soundState = (PlayerPrefs.GetInt("SoundState") == 1);
		}
	}
}
