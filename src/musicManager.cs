/*
 * Plays random songs from a list while following followObj's position, and switches to and from a
 * looping boss track with fades. Start records the starting volume as origVolume, waits
 * startDelay, then picks a song; Update picks another once the song plus songDelay has elapsed.
 * startBossSong and stopBossSong only set flags. When the fade-out reaches zero, Update starts
 * setBossSong or backToNormal, which swap the clip after half a second and fade back up to
 * origVolume.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class musicManager : MonoBehaviour {
	
	public AudioClip[] songs;
	public float startDelay = 8.0f;
	public float songDelay = 8.0f;
	public AudioClip bossSong;
	
	public GameObject followObj;
	
	private float counter;
	private float songLength;
	private bool canPlay;
	private AudioClip currentSong;
	
	private bool fadeOut;
	private bool fadeIn;
	
	private float origVolume;
	
	private bool usingBossMusic;
	
	public IEnumerator Start () {
		
		origVolume = GetComponent<AudioSource>().volume;
		yield return new WaitForSeconds(startDelay);
		playNewSong();
		
	}
	
	public void Update () {
		
		transform.position = followObj.transform.position;
		
		// The counter uses unscaled time, so changes to the time scale do not affect the song
		// timer. canPlay ensures each song triggers only one new pick.
		counter+=Time.unscaledDeltaTime;
		if(counter > songLength && canPlay) {
			canPlay = false;
			if(!usingBossMusic) {
				playNewSong();	
			}
		}
		
		
		if(fadeOut) {
			GetComponent<AudioSource>().volume -= (Time.deltaTime / 2) * origVolume;
			if(GetComponent<AudioSource>().volume <= 0) {
				fadeOut = false;
				if(usingBossMusic) {
					StartCoroutine(setBossSong());
				}
				
				if(!usingBossMusic) {
					StartCoroutine(backToNormal());
				}
				
			}
		}
		
		if(fadeIn) {
			GetComponent<AudioSource>().volume += (Time.deltaTime / 2) * origVolume;
			if(GetComponent<AudioSource>().volume >= origVolume) {
				fadeIn = false;
				GetComponent<AudioSource>().volume = origVolume;
			}
		}
	}
	
	public void playNewSong() {
		
		int randomSong = Random.Range(0, songs.Length);
		// Picks again until the choice differs from the current song; with a single song the check
		// passes, so it may repeat.
		if(songs[randomSong] != currentSong || songs.Length < 2) {
			print("Song Chosen: " + songs[randomSong].name);
			counter = 0;
			currentSong = songs[randomSong];
			// Adds songDelay as a gap between songs, so a 120 s clip with songDelay 8 triggers the
			// next pick after 128 s.
			songLength = currentSong.length + songDelay;
			canPlay = true;
			GetComponent<AudioSource>().clip = currentSong;
			GetComponent<AudioSource>().Play();
		} else {
			print("Same song repeated, trying again.");
			playNewSong();
		}
		
	}
	
	[RPC]
	public void startBossSong() {
		
		fadeOut = true;
		usingBossMusic = true;
		
	}
	
	[RPC]
	public IEnumerator setBossSong() {
		
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().clip = bossSong;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		fadeIn = true;
		
	}
	
	[RPC]
	public void stopBossSong() {
		// Acts only while the boss clip is loaded, so calls made before the boss song starts do
		// nothing.
		if(GetComponent<AudioSource>().clip == bossSong) {
			
			fadeOut = true;
			usingBossMusic = false;
		
		
		}
	}
	
	public IEnumerator backToNormal() {
		
		yield return new WaitForSeconds(0.5f);
		GetComponent<AudioSource>().loop = false;
		playNewSong();
		fadeIn = true;
		
	}
	
}
