/*
 * Holds the adventure screen's region panel and exposes it through a static instance that Init
 * sets. RegionUI.SetData writes a region's name and info into two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdventureUIManager : MonoBehaviour
{
	public RegionUI regionData;

	public static AdventureUIManager Instance;

	public void Init()
	{
		Instance = this;
	}

	#region Region

	[System.Serializable]
	public class RegionUI
	{
		public Text	textRegionName;
		public Text	textRegionInfo;

		public void SetData(string regName, string regInfo)
		{
			textRegionName.text = regName;
			textRegionInfo.text = regInfo;
		}
	}

	#endregion
}
