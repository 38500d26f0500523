/*
 * Exposes the fallback sprites for enemies, chests and hidden objects through a static instance
 * assigned in Awake.
 */
using UnityEngine;

// контейнер для стандартных значений графиги

public class DefaultData : MonoBehaviour
{
	public DefaultIcons	defaultIcons;

	public static DefaultData Instance;

	void Awake()
	{
		Instance = this;
	}

	#region defaut Icons

	[System.Serializable]
	public class DefaultIcons
	{
		public Sprite	iconEnemy;
		public Sprite	iconChest;
		public Sprite	iconHide;
	}

	#endregion
}
