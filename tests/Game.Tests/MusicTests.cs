/*
 * Exercises the music scripts through a stepped clock. Each test resets the host, builds a "Music"
 * object with an AudioSource and one script, and advances time with Host.Run. It then checks the
 * source's clip, volume, loop and playing state. musicManager plays a seeded playlist and hands
 * over to a looping boss song when messaged. musicSceneFade survives a level load and then fades
 * out, while fadeInMusic, delayMusic and endMusic cover the start and end of a track. Destroyed
 * objects are checked with Unity's overloaded ==, which reports them as null.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// Music: the playlist, boss music, music carried across a load, fade-ins and delayed starts.
public class MusicTests
{
	// "Music" with an AudioSource and the given script.
	static GameObject Music(System.Type script, float volume = 1f)
	{
		GameObject music = Scene.Make("Music", typeof(AudioSource), script);
		music.GetComponent<AudioSource>().volume = volume;
		return music;
	}

	// The playlist of three ten-second songs, following the player.
	static musicManager Playlist(GameObject player)
	{
		// Seeding Unity's random generator makes the song order the same on every run, so the
		// distinct-song checks cannot pass or fail by chance.
		UnityEngine.Random.InitState(3);
		musicManager m = Music(typeof(musicManager), 0.8f).GetComponent<musicManager>();
		m.songs = new[] { Song("a"), Song("b"), Song("c") };
		m.bossSong = Song("boss");
		m.followObj = player;
		return m;
	}

	static AudioClip Song(string name) { return new AudioClip { name = name, length = 10f }; }

	static AudioSource Source(Component c) { return c.GetComponent<AudioSource>(); }

	[Fact]
	public void ThePlaylistPlaysSongsInRandomOrderWithAGap()
	{
		Host.Reset();
		GameObject player = Scene.Make("Player");
		player.transform.position = new Vector3(5f, 2f, 0f);
		musicManager m = Playlist(player);
		// The first song is expected to start between 7.9 and 8.1 seconds.
		Host.Run(7.9f);
		Assert.False(Source(m).isPlaying);
		List<string> played = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			Host.Run(0.2f);
			Assert.True(Source(m).isPlaying);
			played.Add(Source(m).clip.name);
			// Each pass takes 0.2 + 17.8 = 18 seconds, a ten-second song plus an eight-second gap,
			// so every next start falls inside the next 0.2-second window.
			Host.Run(17.8f);
			if (i > 0) Assert.NotEqual(played[i - 1], played[i]);
		}
		Assert.True(new HashSet<string>(played).Count > 1);
		// The manager is expected to sit on followObj's position.
		Assert.Equal(player.transform.position, m.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void BossMusicTakesOverAndGivesBack()
	{
		Host.Reset();
		musicManager m = Playlist(Scene.Make("Player"));
		Host.Run(9f);
		m.SendMessage("startBossSong", SendMessageOptions.DontRequireReceiver);
		Host.Run(2.1f);
		// By 2.1 seconds after startBossSong the playlist song has faded to silence.
		Assert.True(Source(m).volume <= 0f);
		Host.Run(3f);
		Assert.Equal("boss", Source(m).clip.name);
		Assert.True(Source(m).loop && Source(m).isPlaying);
		// The boss song comes back up to 0.8, the starting volume that Playlist gave the source.
		Assert.Equal(0.8f, Source(m).volume, 3);
		// A minute is six boss-song lengths; the boss clip is still current afterwards only
		// because loop is set.
		Host.Run(60f);
		Assert.Equal("boss", Source(m).clip.name);
		m.SendMessage("stopBossSong", SendMessageOptions.DontRequireReceiver);
		Host.Run(5f);
		Assert.NotEqual("boss", Source(m).clip.name);
		Assert.False(Source(m).loop);
		Assert.Equal(0.8f, Source(m).volume, 3);
		Scene.NoErrors();
	}

	[Fact]
	public void MusicCarriesAcrossALoadThenFades()
	{
		Host.Reset();
		GameObject music = Music(typeof(musicSceneFade));
		Host.Run(0.5f);
		Application.LoadLevel("mainLevel");
		Host.Run(0.5f);
		Assert.True(GameObject.Find("Music") == music);
		// The object found by name after the load is the same one, so it survived the load; it is
		// halfway through a fade from 1 to 0.
		Assert.Equal(0.5f, Source(music.transform).volume, 1);
		Host.Run(0.6f);
		Assert.True(music == null);
		Scene.NoErrors();
	}

	[Fact]
	public void ALoadAtStartupKeepsTheMusicUntilDeathFadesIt()
	{
		Host.Reset();
		GameObject music = Music(typeof(musicSceneFade));
		Host.Frame();
		Application.LoadLevel("mainLevel");
		Host.Run(2f);
		// A load within the first frame does not start the fade. Only the musicFade message does,
		// and it removes the object within 1.1 seconds.
		Assert.Equal(1f, Source(music.transform).volume);
		music.SendMessage("musicFade");
		Host.Run(1.1f);
		Assert.True(music == null);
	}

	[Fact]
	public void FadeInMusicRisesToFullAndStops()
	{
		Host.Reset();
		fadeInMusic fade = Music(typeof(fadeInMusic), 0f).GetComponent<fadeInMusic>();
		Host.Run(1f);
		// The volume rises from 0 by about 0.5 a second and reaches 1 near two seconds, after
		// which the script turns itself off.
		Assert.Equal(0.5f, Source(fade).volume, 1);
		Host.Run(1.1f);
		Assert.Equal(1f, Source(fade).volume);
		Assert.False(fade.enabled);
	}

	[Fact]
	public void DelayedMusicStartsAfterItsDelay()
	{
		Host.Reset();
		GameObject music = Music(typeof(delayMusic));
		music.GetComponent<delayMusic>().delay = 3f;
		Host.Run(2.9f);
		Assert.False(Source(music.transform).isPlaying);
		Host.Run(0.2f);
		Assert.True(Source(music.transform).isPlaying);
	}

	[Fact]
	public void AMessageTriggerEndsTheMusicWithAFourSecondFade()
	{
		Host.Reset();
		GameObject music = Music(typeof(endMusic));
		messageTrigger trigger = Scene.Make("endTrigger", typeof(Collider), typeof(messageTrigger)).GetComponent<messageTrigger>();
		trigger.GetComponent<Collider>().isTrigger = true;
		trigger.message = "stopMusic";
		trigger.targetObject = music;
		GameObject player = Scene.Player(Vector3.zero, typeof(Collider));
		Host.Run(2f);
		// The player's collider in the trigger sends "stopMusic" to the music. The volume falls
		// from 1 to 0.5 in 2 seconds, and the object is gone by 4.1, which makes a four-second
		// fade.
		Assert.Equal(0.5f, Source(music.transform).volume, 1);
		Host.Run(2.1f);
		Assert.True(music == null);
		Scene.NoErrors();
	}
}
