using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Combat-menu category switcher; currentCategory and isOpened hold its state for the menu.
/// </summary>
public class bActionSwitcher : MonoBehaviour {

    public Animator animController;
    public rewardType currentCategory;
    public bool isOpened;
    private AbilityItem aItem;
    public CombatMenu cMenu;
	
    public void SetCategory()
    {
    }

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
