/*
 * Save and load screen with five manual slots, an auto-save slot, a main view and separate save
 * and load confirmation views. Clicking a UISaveSlot calls SelectSave, which stores the chosen
 * index in selectSave (-1 for the auto-save) and enables the buttons. OpenSaveMenu or OpenLoadMenu
 * then show that save. ReWriteSlot or LoadSave pass the index to ProfileData, return to the main
 * view and refresh the slots from the profile.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIFileController : UIMapBase
{
    public UISaveSlot autoSave;
    public Color normalColor;
    public Color selectColor;
    public Color autoNormalColor;
    public Color autoSelectColor;

    public Button buttonLoad;
    public Button buttonSave;
    public UISaveSlot loadSlot;

    public UISaveSlot[] saveSlots;
    /// <summary>
    /// SelectSave and both menu openers loop over a fixed 5, so this array must hold at least five
    /// entries.
    /// </summary>
    public UISaveSlot[] slots = new UISaveSlot[5];

    public GameObject mainMenu;
    public GameObject loadMenu;
    public GameObject saveMenu;

    /// <summary>
    /// Index of the chosen save, where -1 means the auto-save; it stays 0 until a slot is clicked.
    /// </summary>
    int selectSave;

    public static UIFileController Instance;

    public override void Init()
    {
        base.Init();
        Instance = this;
        UpdateData();
    }

    /// <summary>
    /// saveItems is indexed in step with slots, so it needs at least slots.Length entries.
    /// </summary>
    void UpdateData()
    {
        SaveData saveData = ProfileData.Instance.profileData.saveData;

        autoSave.Init(saveData.autoSave);
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Init(saveData.saveItems[i]);
        }
    }

    public void SelectSave(int index)
    {
        buttonLoad.interactable = true;
        buttonSave.interactable = true;

        // Every slot is repainted, so the previous highlight is cleared without being remembered.
        autoSave.image.color = autoNormalColor;

        for (int i = 0; i < 5; i++)
        {
            if (slots[i].index == index)
            {
                slots[i].image.color = selectColor;
            }
            else
            {
                slots[i].image.color = normalColor;
            }
        }

        // The auto-save can be loaded but not overwritten, so the save button is disabled.
        if (index == -1)
        {
            autoSave.image.color = autoSelectColor;
            buttonSave.interactable = false;
        }
        selectSave = index;
        SoundController.Instance.PlayClip("Click", 1);
    }

    public void OpenMainMenu()
    {
        mainMenu.SetActive(true);
        saveMenu.SetActive(false);
        loadMenu.SetActive(false);
        SoundController.Instance.PlayClip("Click", 1);
    }

    /// <summary>
    /// Both action buttons are disabled and highlights cleared, so a fresh SelectSave is needed on
    /// return.
    /// </summary>
    public void OpenSaveMenu()
    {
        buttonLoad.interactable = false;
        buttonSave.interactable = false;
        for (int i = 0; i < 5; i++)
        {
            slots[i].image.color = normalColor;
        }

        mainMenu.SetActive(false);
        saveMenu.SetActive(true);
        loadMenu.SetActive(false);

        SaveData saveData = ProfileData.Instance.profileData.saveData;
        // Shows the save being replaced beside a new save built from the current game. SelectSave
        // disables saving for -1, so this path expects an index of 0 or more.
        saveSlots[0].Init(saveData.saveItems[selectSave]);
        saveSlots[1].Init(ProfileData.Instance.GetNewSave());

        SoundController.Instance.PlayClip("Click", 1);
    }

    public void OpenLoadMenu()
    {
        buttonLoad.interactable = false;
        buttonSave.interactable = false;

        for (int i = 0; i < 5; i++)
        {
            slots[i].image.color = normalColor;
        }

        mainMenu.SetActive(false);
        saveMenu.SetActive(false);
        loadMenu.SetActive(true);

        SaveData saveData = ProfileData.Instance.profileData.saveData;
        // -1 picks the auto-save record; any other value indexes the manual saves.
        if (selectSave > -1)
        {
            loadSlot.Init(saveData.saveItems[selectSave]);
        }
        else
        {
            loadSlot.Init(saveData.autoSave);
        }
        SoundController.Instance.PlayClip("Click", 1);
    }

    public void ReWriteSlot()
    {
        ProfileData.Instance.SaveData(selectSave);
        OpenMainMenu();
        // The slot texts are refreshed to match the data just written.
        UpdateData();
        SoundController.Instance.PlayClip("Click", 1);
    }

    public void LoadSave()
    {
        ProfileData.Instance.LoadData(selectSave);
        OpenMainMenu();
        UpdateData();
        SoundController.Instance.PlayClip("Click", 1);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();

        }
    }

    public override void Close()
    {
        // Returning to the main view first means the screen reopens there.
        OpenMainMenu();
        base.Close();
        SoundController.Instance.PlayClip("Click", 1);
    }
}
