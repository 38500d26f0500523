/*
 * Opens and closes the main menu, keeping the static MenuIsActive and
 * RinTownBase.GuiSelectionAvailabe opposite to each other. Opening also loads the crew through
 * RinTeamManager, and closing refreshes the grind icon. Sub-panels in allPanels are exclusive:
 * ShowPanel closes all of them and destroys the character info pane before it activates one panel
 * by index. A random hint from Hints is shown on start and on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG;

public class UltimateMenuController : MonoBehaviour {

    public GameObject CrewMenu;
	public GameObject Setup;
	public Animator ToggleButton;
    /// <summary>
    /// Assigned in Start, so this stays null until the menu object has started.
    /// </summary>
    public static UltimateMenuController Instance;
	public static bool MenuIsActive;
    public List<GameObject> allPanels = new List<GameObject>();
	
    public void ClosePanels()
    {
        foreach(GameObject panes in allPanels)
        {
            panes.gameObject.SetActive(false);
        }
		if (CharSingleInfo.Instance != null)
		{
			Destroy(CharSingleInfo.Instance.gameObject);
		}
    }

	public Text HintBorder;
	int currentHint;
	public List<string> Hints = new List<string>();
	
	void Start () {
	Instance = this;
	anim = GetComponent<Animator>();
	RandomHint();
	}
	
	Animator anim;
	
	public GameMode returnTo;
	
	public void ForceRandomHint()
	{
		anim.Play ("Loop");
		RandomHint();
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1. Hints
	/// must hold at least one entry.
	/// </summary>
	public void RandomHint()
	{
		int rNum = UnityEngine.Random.Range (0, Hints.Count);
		HintBorder.text = Hints[rNum];
	}
	/// <summary>
	/// The menu's own active state decides the direction, because showing activates this object and
	/// hiding deactivates it.
	/// </summary>
	public void ToggleUltimateMenu ()
	{

		if (gameObject.activeSelf) {
			ShowUltimateMenu (false);
		}
		else
			ShowUltimateMenu (true);


    }
	
	public void ShowUltimateMenu (bool toShow)
	{
		ToggleButton.SetBool("isOpened", toShow);

		if(toShow){
			MenuIsActive = true;

			RinTownBase.GuiSelectionAvailabe = false;
			gameObject.SetActive (true);
			RunCrew ();
		} else {
			MenuIsActive = false;
			KOI.Instance.gZone.GrindIconUpdate();

			RinTownBase.GuiSelectionAvailabe = true;
			gameObject.SetActive (false);
		};
    }

	public void CloseThisInstantly()
	{
		ShowUltimateMenu (false);
	}

    public void ShowPanel(int PanelNumber)
    {
        ClosePanels();

        allPanels[PanelNumber].SetActive(true);
    }

    public void RunCrew()
    {
        RinTeamManager.Instance.LoadMe();
    }
}
