/*
 * Runs the weapon-crafting screen through a static Instance set in Awake. CreateWPrefabs collects
 * shop weapons whose prefab carries a CraftInfo. NextPrevWeapon steps through them, spawns the
 * chosen one on thePlatform as currentPref, rolls a name and resets stars, slots and costs. Needs
 * are summed into AllResCount by CraftInfo.CountResInfo plus each skill slot's cost, then drawn as
 * CraftResourse rows. checkCanCraft enables DoCraft only when the blueprints and every resource
 * are covered. GenerateTheWeapon spends them, builds the weapon through eGenerator and saves. Most
 * methods read currentPref, so a weapon must be picked before they are called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftWeapons : MonoBehaviour
{
    public static CraftWeapons Instance;

    [Header("[NAME]")]
    public Text wName;
    public Button DoCraft;

    [Header("[PREFABS]")]
    public GameObject craftResPrefab;
    public Transform resP;
    public Weapon rawWeaponSource;

    /// <summary>
    /// These lists hold the name parts that MakeRandomName combines.
    /// </summary>
    public List<string> ListName = new List<string>();
    public List<string> ListName2 = new List<string>();
    public List<string> ListName3 = new List<string>();

    public List<CraftInfo> wPrefabs = new List<CraftInfo>();

    public Transform thePlatform;
    /// <summary>
    /// -1 means no weapon has been picked yet. The first NextPrevWeapon(true) moves it to index 0.
    /// </summary>
    public int cureentID = -1;

    public int coin_cost;
    public int sp_cost;
    public Text showMoney;
    public Text showSP;

    [Header("[LISTS]")]
    public List<CraftResourse> resList = new List<CraftResourse>();
    public List<CraftSkillSlot> skillList = new List<CraftSkillSlot>();
    public List<CraftEffSlot> effSlots = new List<CraftEffSlot>();

    [Header("[DAMAGE]")]   
    public Text dmgKoeffText;
    public int dmgLV;

    public Animator dmgAnim;

    [Header("[RESOURCES]")]
    public List<int> AllResCount = new List<int>();

    [Header("[STARS]")]
    public List<Button> starButtons;
    public Color starOn;
    public Color starOff;
    /// <summary>
    /// The star count scales the blueprint need, the slot costs, the damage and the number of open
    /// slots.
    /// </summary>
    public int starsRate = 1;

    [Header("[OTHER]")]
    public GameObject currentPref;
    public CraftAddNewSkill addSkillWin;
    public Color colorEnabled;
    public Color colorDisabled;
    public GameObject showHighlighter;

    [Header("[LOCK SCREEN]")]
    public GameObject lockerObj;
    public GameObject lockerResObj;
    public Image lockerIcon;
    public Image blueprintRequireIcon;
    public Text blueprintRequireText;

    public Text DoneWeaponName;

    public void CreateWPrefabs()
    {
        // The list is rebuilt from scratch. Each prefab's CraftInfo stores its Weapon, and
        // GenerateTheWeapon later reads weaponSource from the spawned currentPref.
        wPrefabs.Clear();
        
        foreach (Weapon w in NewItemManager.Instance.ShopWeaponData)
        {
            if (w.prefab != null && w.prefab.GetComponent<CraftInfo>() != null)
            {
                CraftInfo nCF = w.prefab.GetComponent<CraftInfo>();
                nCF.weaponSource = w;
                wPrefabs.Add(nCF);
            }
        }
    }

    /// <summary>
    /// Hides the whole screen; entering again shows it with the recipe last picked.
    /// </summary>
    public void ExitCraftMode()
    {
        this.gameObject.SetActive(false);
        NewPrivateRoom.EnterTheRoom();
        MusicController.Instance.PlayTown();
    }

    public void LoadMe()
    {
        EnterCraftMode();
    }

    public void EnterCraftMode()
    {
        this.gameObject.SetActive(true);
        MusicController.Instance.PlayCraft();

        if(cureentID == -1)
        {
            NextPrevWeapon(true);
        }
    }

    private void LockThisWeapon(CraftInfo thisWeapon)
    {
        lockerObj.SetActive(true);
        lockerResObj.SetActive(true);
        lockerIcon.sprite = thisWeapon.icon;
    }

    private void UnlockThisWeapon(CraftInfo thisWeapon, int hasAmount)
    {       
        lockerObj.SetActive(false);
        lockerResObj.SetActive(false);

        blueprintRequireIcon.sprite = thisWeapon.icon;
        // Shows owned against needed, where needed is the blueprint amount times the stars. For
        // example, 2 owned with an amount of 1 at 3 stars shows "2/3".
        blueprintRequireText.text = hasAmount + "/" + thisWeapon.blueprint.sNumAmount * starsRate;
    }

    public bool CheckBlueprintToCreate(sNum inputData)
    {
        foreach (sNum useable in SaveLoad.Instance.Blueprints)
        {
            // Returns true at the first entry with this ID that holds at least starsRate copies.
            if (useable.sNumID == inputData.sNumID && useable.sNumAmount >= starsRate)
            {
                return true;
            }
        }
        return false;
    }

    public void TakeBlueprints(sNum inputData)
    {
        foreach (sNum useable in SaveLoad.Instance.Blueprints)
        {
            if (useable.sNumID == inputData.sNumID)
            {
                // Every saved entry with this ID loses starsRate copies.
                useable.sNumAmount -= starsRate;
            }
        }
    }

    public bool CheckUnlock(CraftInfo thisWeapon)
    {
        foreach (sNum useable in SaveLoad.Instance.Blueprints)
        {
            // Any saved entry with this ID unlocks the weapon, whatever its amount. CheckUnlock
            // also switches the lock screen as a side effect.
            if (useable.sNumID == thisWeapon.blueprint.sNumID)
            {
                UnlockThisWeapon(thisWeapon, useable.sNumAmount);
                return true;
            }
        }

        LockThisWeapon(thisWeapon);
        return false;
    }

    public void CountAllRes()
    {
        currentPref.GetComponent<CraftInfo>().CountResInfo(starsRate);
    }

    public void TakeRequiredResources()
    {
        for (int indx = 0; indx < AllResCount.Count; indx++)
        {
            // Each saved resource count goes down by its need at the same index.
            SaveLoad.Instance.allResourcesSaved[indx] -= AllResCount[indx];
        }

        TakeBlueprints(wPrefabs[cureentID].blueprint);

        checkCanCraft();
    }

    public void checkCanCraft()
    {
        // A missing unlock or too few blueprints disables crafting before any resources are
        // checked.
        if (!CheckUnlock(wPrefabs[cureentID]) || !CheckBlueprintToCreate(wPrefabs[cureentID].blueprint))
        {
            DoCraft.interactable = false;
            return;
        }

        for (int indx = 0; indx < AllResCount.Count; indx++)
        {
            if (SaveLoad.Instance.allResourcesSaved[indx] < AllResCount[indx])
            {
                DoCraft.interactable = false;
                return;
            }
        }
        DoCraft.interactable = true;
    }

    public void SetDamage(int value)
    {
        dmgLV = value;
        // Only the stored value changes here. The label text is written by UpdateDmgText.
        dmgAnim.Play("Increase");
    }
    public void UpdateDmgText()
    {
        this.dmgKoeffText.text = "DMG: " + dmgLV + "%";
    }

    public void SetStars(int starN)
    {
        starsRate = starN;

        for (int i = 0; i < starButtons.Count; i++)
        {
            // Buttons below index starsRate are lit. For example, starsRate 3 lights indexes 0, 1
            // and 2.
            if (i <= starsRate - 1)
            {
                starButtons[i].image.color = starOn;
            }
            else
            {
                starButtons[i].image.color = starOff;
            }
        }
      
        UpdateSlotPerStars();
        RefreshResData();
        // Damage is 100% at one star and rises by 25 per extra star, so 5 stars gives 200.
        SetDamage(100 + 25 * (starsRate - 1));
    }

    public void UpdateSlotPerStars()
    {
        // Slot 2 opens at 2 stars, slot 3 at 3 and slot 4 at 4, while slots 0 and 1 are always on.
        // skillList needs at least five entries.
        if (starsRate < 4)
            skillList[4].ClearAndDisable();
        else
            skillList[4].TurnOn();

        if (starsRate < 3)
            skillList[3].ClearAndDisable();
        else
            skillList[3].TurnOn();

        if (starsRate < 2)
            skillList[2].ClearAndDisable();
        else
            skillList[2].TurnOn();

        skillList[1].TurnOn();
        skillList[0].TurnOn();
    }

    public void NextPrevWeapon(bool isNext)
    {
        if (isNext)
        {
            // The index wraps at both ends of wPrefabs.
            cureentID += 1;

            if (cureentID >= wPrefabs.Count)
            {
                cureentID = 0;
            }
        }
        else
        {
            cureentID -= 1;

            if (cureentID < 0)
            {
                cureentID = wPrefabs.Count - 1;
            }
        }

        // The lock screen is updated before the new prefab is spawned.
        CheckUnlock(wPrefabs[cureentID]);

        MakeRandomName();

        // Only one spawned weapon stays on the platform.
        if (currentPref != null)
            Destroy(currentPref);

        currentPref = Instantiate(wPrefabs[cureentID].gameObject, thePlatform);
        currentPref.transform.localPosition = new Vector3(0, 0, 0);
        currentPref.transform.localRotation = Quaternion.identity;
        // SetStars counts the costs of currentPref, so it follows Instantiate too.
        SetStars(1);
        ResetItems();

        if(currentPref.GetComponent<CraftInfo>() != null)
        {
            currentPref.GetComponent<CraftInfo>().ReadInfoToCraft(starsRate);
        }
        else
        {
            Debug.LogError("No CraftInfo component on the object!");
        }

        // ResetItems emptied the slots after SetStars, so slots and costs are recounted here for
        // the new weapon.
        UpdateSlotPerStars();
        RefreshResData();
    }

    public void ResetItems()
    {
        foreach (CraftSkillSlot cSk in skillList)
        {
            // Only the actions are cleared. Labels and costs change later, when UpdateSlotPerStars
            // calls TurnOn or Clear.
            cSk.innerAction = null;
        }

        if(currentPref.GetComponent<CraftInfo>().baseAction != null)
        {
            // Slot 0 receives the prefab's built-in base action.
            skillList[0].innerAction = currentPref.GetComponent<CraftInfo>().baseAction;
        }
    }

    public void ClearResData()
    {
        for (int x = 0; x < AllResCount.Count; x++)
        {
            AllResCount[x] = 0;
        }
    }

    public void RefreshResData()
    {      
        currentPref.GetComponent<CraftInfo>().CountResInfo(starsRate);

        foreach (CraftSkillSlot cSk in skillList)
        {
            // Slot costs are added to AllResCount after CountResInfo runs. A slot costing 10 at 3
            // stars adds 30 at its ID, and an empty slot adds 0.
            this.AddRes(cSk.primeResourceID, cSk.primeResourceCost * starsRate);
        }
       
        foreach (CraftResourse destr in resList)
        {
            // Rows are rebuilt on every refresh, with one row for each resource whose need is
            // above zero.
            Destroy(destr.gameObject);
        }

        resList.Clear();

        for (int indx = 0; indx < AllResCount.Count; indx++)
        {
            if (AllResCount[indx] > 0)
            {
                GameObject newRes = Instantiate(craftResPrefab, resP);
                CraftResourse nRs = newRes.GetComponent<CraftResourse>();
                nRs.UpdateSlot(indx);
                resList.Add(nRs);
            }
        }

        showMoney.text = coin_cost.ToString();

        checkCanCraft();
    }

    public void AddRes(int resID, int value)
    {
        // resID must be a valid index into AllResCount. Skill slot IDs can be as high as 17.
        AllResCount[resID] = AllResCount[resID] + value;
    }

    void Awake()
    {
        Instance = this;
    }

    public void MakeRandomName()
    {
        string newName = string.Empty;

        // The integer Random.Range excludes its upper bound, so this is 0 to 2. A 2 gives
        // "ListName ListName2", and a 0 or 1 gives ListName2 and ListName3 joined with no space.
        int randomOption = Random.Range(0, 3);

        if (randomOption > 1)
        {
            newName = ListName[Random.Range(0, ListName.Count)] + " ";
        }

        newName += ListName2[Random.Range(0, ListName2.Count)];

        if (randomOption <= 1)
        {
            newName += ListName3[Random.Range(0, ListName3.Count)];
        }

        wName.text = newName;
    }

    bool CheckActions()
    {
        bool theResult = false;

        foreach (CraftSkillSlot cSk in skillList)
        {
            // Any filled slot is enough, and a built-in base action counts.
            if (cSk.innerAction != null)
                return true;
        }
        return theResult;
    }

    public void GenerateTheWeapon()
    {       
        // The checks come before TakeRequiredResources, so a failed check spends nothing.
        if (!CheckActions())
        {
            WorldManager.Instance.WorldErrorMessage("You need to set at least one action to the weapon!");
            return;
        }

        if (eMachine.Instance.FindFreeWeapon() == null)
        {
            WorldManager.Instance.WorldErrorMessage("No free slot for a crafted weapon!");
            return;
        }

        TakeRequiredResources();

        Weapon crafted = eGenerator.Instance.MakeNewWeapon(this.currentPref.GetComponent<CraftInfo>().weaponSource);
        eGenerator.Instance.MakeWeaponReal(crafted);
        DoneWeaponName.text = "And... done! You have crafted a [" + crafted.name + "]!";

        GetComponent<Animator>().Play("CraftDone");

        // If the new weapon used the last free slot, the craft button is hidden.
        if (eMachine.Instance.FindFreeWeapon() == null)
        {
            this.DoCraft.gameObject.SetActive(false);
        }
        
        // The refresh recomputes the needs and re-runs checkCanCraft before the spent totals are
        // saved.
        RefreshResData();
        SaveLoad.Instance.Save();
    }

    public CraftInfo FindCraftInfoByTag(string ref_tag)
    {
        Debug.Log("Looking for weapon named " + ref_tag);
        foreach(CraftInfo cr_inf in wPrefabs)
        {
            // Returns the first CraftPrefabName match, or logs an error and returns null.
            if (cr_inf.CraftPrefabName == ref_tag)
                return cr_inf;
        }
        Debug.LogError("Craft prefab not found!");
        return null;
    }
}
