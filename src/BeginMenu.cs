/*
 * Runs the start menu. On Start it plays menu music, loads the save and sets the welcome text, and
 * it enables Continue only for a loaded, named, non-new save. New Game either opens a confirmation
 * window, when Continue is live, or goes straight to character creation. There, a name and one of
 * four element buttons must both be set before the done button unlocks. ApplyProfile then copies
 * the choices into SaveLoad's static fields and starts the intro, while Continue leaves the menu
 * for the sleeper or the private room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BeginMenu : MonoBehaviour
{

    public Button NewGameBtn;
    public Button ContinueBtn;
    public GameObject WinNewGameOld;
    public CBT_Menu cbt_menu_launch;
    public Text welcomeMessage;
    public SaveLoad saveData;
    public theElement element;
    public bool GotElement;
    public string theName;
    public bool GotName;
    public List<Button> Elements;
    /// <summary>
    /// The button picked last; UpdateElems compares every element button against it.
    /// </summary>
    Button SelectedElement;
    public Button DoneButton;
    public Text newName;
    public GameObject CharCreation;
    public GameObject SettingsWin;
    public IntroLoader NewGameIntro;

    public void NameEntered()
    {
        // An empty field clears GotName again, so deleting the name relocks the done button.
        if (newName.text != string.Empty)
        {
            GotName = true;
        } else
        {
            GotName = false;
        }
        DoubleUpdate();
    }

    public void ElemClick(Button thisButton)
    {
        GotElement = true;
        SelectedElement = thisButton;
        UpdateElems();
        // The position in Elements decides the element: 0 fire, 1 ice, 2 electro, 3 ether. A
        // button outside the list gives -1 and matches no case, so element keeps its earlier value
        // while GotElement is still set.
        switch(Elements.IndexOf(SelectedElement))
        {
            case 0:
                element = theElement.FIRE;
                break;
            case 1:
                element = theElement.ICE;
                break;
            case 2:
                element = theElement.ELECTRO;
                break;
            case 3:
                element = theElement.ETHER;
                break;
        }
        DoubleUpdate();
    }

    public void NewGameMain()
    {
        this.gameObject.SetActive(false);
        GD_MECHANIZM.Instance.aNewLife();
        WorldManager.Instance.coreEventList[0].CreateThisEvent();
        Destroy(this.gameObject);
    }

    public void ApplyProfile()
    {
        // An empty name stops here, so nothing is written to SaveLoad and the intro is not
        // started.
        if (newName.text == string.Empty)
        {
            return;
        }
        SaveLoad.charName = newName.text;
        SaveLoad.charElement = element;
        WorldManager.Instance.CreateName();
        NewGameIntro.loaded();
        MusicController.Instance.Stop();
        CharCreation.SetActive(false);
        this.gameObject.SetActive(false);
    }

    private void DoubleUpdate()
    {
        // All three conditions must hold; any single failing one keeps the done button disabled.
        if (GotElement && GotName && newName.text != string.Empty)
        {
            DoneButton.interactable = true;
        } else
        {
            DoneButton.interactable = false;
        }
    }

    private void UpdateElems()
    {
        foreach (Button b in Elements)
        {
            // Only the picked button becomes non-interactable, so it cannot be clicked again while
            // the other three stay available.
            if (b != SelectedElement)
            {
                b.interactable = true;
            }
            else
            {
                b.interactable = false;
            }
        }
    }

    public void NewGameButton()
    {
        SettingsWin.SetActive(false);
        // A live Continue button means a usable save exists, so the overwrite warning window is
        // shown before character creation.
        if (ContinueBtn.interactable)
        {
            WinNewGameOld.SetActive(true);
        }
        else
        {
            NewGameAnyway();
        }
    }

    public void NewGameAnyway()
    {
        SettingsWin.SetActive(false);
        WinNewGameOld.SetActive(false);
        CharCreation.SetActive(true);
        CharCreation.GetComponent<Animator>().Play("Show");
    }

    public void ContinueButton()
    {
        SettingsWin.SetActive(false);
        this.gameObject.SetActive(false);
        MusicController.Instance.Stop();
        // A sleeping state shows the sleeper object; otherwise the player enters the private room.
        // The menu is destroyed in both cases.
        if (SleepingMode.isSleeping)
        {
            KOI.Instance.Sleeper.gameObject.SetActive(true);
        }
        else
        {
            NewPrivateRoom.EnterTheRoom();
        }
        Destroy(this.gameObject);
    }


    private void Start()
    {
        LoadMainMenu();
    }
	
	void LoadMainMenu ()
    {
        MusicController.Instance.PlayMeThatSong(MusicController.Instance.newGame);
        KOI.Instance.theLocChanger.ChangeAllLoc("English");
        saveData.Load();
        Debug.Log(SaveLoad.fileLoaded + ";" + SaveLoad.TestingPhase + ";" + SaveLoad.NewGame + ";" + SaveLoad.charName);
        // A failed load, an empty character name or a set NewGame flag each count as no save,
        // leaving only New Game usable.
        if (!SaveLoad.fileLoaded || SaveLoad.charName == string.Empty || SaveLoad.NewGame)
        {
            ContinueBtn.interactable = false;
			NewGameBtn.interactable = true;
			welcomeMessage.text = "No auto-save data found.";
		}
		else
        {
            ContinueBtn.interactable = true;
            NewGameBtn.interactable = true;
            welcomeMessage.text = "Welcome back, " + SaveLoad.charName;
		}
		
		
		// A stored quality outside 1 to 4 is replaced by level 2.
		if(SaveLoad.QualityX < 1 || SaveLoad.QualityX > 4)
		{
            NewSettings.Instance.SetCurrentQ(2);
		}
	}
}
