/*
 * Chooses one background skin and one laser skin in Awake and serves them through static getters.
 * Each list is searched for an entry whose name equals the matching TApi.currentSkin slot: slot 0
 * for background, slot 1 for laser. If nothing matches, a random index is used instead.
 */
using PrineRex.Api;
using PrineRex.Utils.Behaviours;
using UnityEngine;

public class ColorConfigProvider : ProtectedSingleton<ColorConfigProvider>
{
	[SerializeField]
	private ColorConfigContainer colorConfigContainer;
	private int backgroundIndex;
	private int laserIndex;

	void Awake()
	{
		ConfigureBackgroundIndex();
		ConfigureLaserIndex();
	}

	private void ConfigureBackgroundIndex()
	{
		for (int i = 0; i < colorConfigContainer.backgroundColorConfigs.Count; i++)
		{
			if (colorConfigContainer.backgroundColorConfigs[i].name == TApi.currentSkin[0])
			{
				backgroundIndex = i;
				return;
			}
		}

		// The integer Random.Range excludes its max, so 3 configs give 0, 1 or 2; an empty list
		// gives 0, and the getter then throws on the index.
		backgroundIndex = Random.Range(0, colorConfigContainer.backgroundColorConfigs.Count);
	}

	private void ConfigureLaserIndex()
	{
		for (int i = 0; i < colorConfigContainer.laserColorConfigs.Count; i++)
		{
			if (colorConfigContainer.laserColorConfigs[i].name == TApi.currentSkin[1])
			{
				laserIndex = i;
				return;
			}
		}

		laserIndex = Random.Range(0, colorConfigContainer.laserColorConfigs.Count);
	}

	/// <summary>
	/// The index is fixed once in Awake, so every call returns the same entry.
	/// </summary>
	public static BackgroundColorConfig GetBackgroundColorConfig()
	{
		return instance.colorConfigContainer.backgroundColorConfigs[instance.backgroundIndex];
	}

	public static LaserColorConfig GetLaserColorConfig()
	{
		return instance.colorConfigContainer.laserColorConfigs[instance.laserIndex];
	}
}
