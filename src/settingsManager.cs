/*
 * Applies stored player preferences to the image effect components, the shadow distance and the
 * global audio volume. Start looks up each effect component on this same GameObject once, then
 * applies the stored volume and calls updateEffects. updateEffects rereads every preference key on
 * each call, so rerunning it picks up changed values. Effect flags use 0 for on, and PlayerPrefs
 * returns 0 for a missing key, so every effect that is found starts enabled until its key holds
 * some other value.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class settingsManager : UnityEngine.MonoBehaviour
{
	private DepthOfFieldScatter dofEffect;

	private FastBloom bloomEffect;

	private SunShafts shaftEffect;

	private ContrastStretchEffect contrastEffect;

	private ScreenOverlay vignetteEffect;

	private NoiseAndGrain grainEffect;

	private float volumeSet;

	public virtual void Start()
	{
		// GetComponent returns null when the component is absent, which is why updateEffects
		// checks each field before touching it.
		dofEffect = (DepthOfFieldScatter)(object)((UnityEngine.Component)this).GetComponent(typeof(DepthOfFieldScatter));
		bloomEffect = (FastBloom)(object)((UnityEngine.Component)this).GetComponent(typeof(FastBloom));
		shaftEffect = (SunShafts)(object)((UnityEngine.Component)this).GetComponent(typeof(SunShafts));
		contrastEffect = (ContrastStretchEffect)(object)((UnityEngine.Component)this).GetComponent(typeof(ContrastStretchEffect));
		vignetteEffect = (ScreenOverlay)(object)((UnityEngine.Component)this).GetComponent(typeof(ScreenOverlay));
		grainEffect = (NoiseAndGrain)(object)((UnityEngine.Component)this).GetComponent(typeof(NoiseAndGrain));
		// A missing key reads as 0, which updateVolume turns into a listener volume of 0.5.
		volumeSet = UnityEngine.PlayerPrefs.GetFloat("volumeSet");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(typeof(UnityEngine.AudioListener), (object)null))
		{
			updateVolume(volumeSet);
		}
		updateEffects();
	}

	public virtual void Update()
	{
	}

	public virtual void updateEffects()
	{
		if (UnityEngine.PlayerPrefs.GetInt("shadowSet") == 0)
		{
			// Shadow distance follows the current quality level: levels 0 and 1 get none, and
			// levels past 5 fall to the default of 120, so a level 6 gets a shorter distance than
			// level 5.
			switch (UnityEngine.QualitySettings.GetQualityLevel())
			{
				case 0:
					UnityEngine.QualitySettings.shadowDistance = 0;
					break;
				case 1:
					UnityEngine.QualitySettings.shadowDistance = 0;
					break;
				case 2:
					UnityEngine.QualitySettings.shadowDistance = 30;
					break;
				case 3:
					UnityEngine.QualitySettings.shadowDistance = 40;
					break;
				case 4:
					UnityEngine.QualitySettings.shadowDistance = 70;
					break;
				case 5:
					UnityEngine.QualitySettings.shadowDistance = 200;
					break;
				default:
					UnityEngine.QualitySettings.shadowDistance = 120;
					break;
			}
		}
		else
		{
			// Any nonzero shadowSet turns shadows off by setting the distance to zero, whatever
			// the quality level.
			UnityEngine.QualitySettings.shadowDistance = 0;
		}
		if (dofEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("dofSet") == 0)
			{
				((UnityEngine.Behaviour)dofEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)dofEffect).enabled = false;
			}
		}
		if (bloomEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("bloomSet") == 0)
			{
				((UnityEngine.Behaviour)bloomEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)bloomEffect).enabled = false;
			}
		}
		if (shaftEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("sunshaftSet") == 0)
			{
				((UnityEngine.Behaviour)shaftEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)shaftEffect).enabled = false;
			}
		}
		if (contrastEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("contrastSet") == 0)
			{
				((UnityEngine.Behaviour)contrastEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)contrastEffect).enabled = false;
			}
		}
		if (vignetteEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("vignetteSet") == 0)
			{
				((UnityEngine.Behaviour)vignetteEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)vignetteEffect).enabled = false;
			}
		}
		if (grainEffect != null)
		{
			if (UnityEngine.PlayerPrefs.GetInt("grainSet") == 0)
			{
				((UnityEngine.Behaviour)grainEffect).enabled = true;
			}
			else
			{
				((UnityEngine.Behaviour)grainEffect).enabled = false;
			}
		}
	}

	public virtual void updateVolume(float volumePos)
	{
		// Linear map where -0.225 gives 0, 0 gives 0.5 and 0.225 gives 1 ((0.225 + 0.225) *
		// 2.2222223 ≈ 1); inputs outside that span give results below 0 or above 1.
		UnityEngine.AudioListener.volume = (volumePos + 0.225f) * 2.2222223f;
	}

	public virtual void Main()
	{
	}
}
