/*
 * Resets the player's game to its starting state and holds helpers that mass-produce copies of
 * template assets. ClearData reads the player slots on eMachine.Instance and wipes each character,
 * weapon, device and magic slot, overwriting the equipment from the null_* templates. It then
 * writes starting values into SaveLoad's static fields and calls SaveLoad.Instance.HardReset.
 * aNewLife deletes the stored save first and then runs ClearData. Instance is assigned in Start,
 * so it stays null until this component's Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GD_MECHANIZM : MonoBehaviour {

	public PersonalData newData;

	public Character nullChar;

	public NPC_Data nullNPC;

	public Weapon null_weapon;

	public Device null_device;

	public Magic null_magic;

	public static GD_MECHANIZM Instance;

	public GameObject showDebug;

	public List<Character> mChar = new List<Character>();

	void Start(){
		
		Instance = this;
	}

	public void ClearData(){
		
		eMachine ecm = eMachine.Instance;

		// Character state, personal data, the reference string and the down flag are all reset
		// before the NPC links are rebuilt below.
		foreach(Character p in ecm.charSlots_Player){
			p.ClearCharacter();
			p.pData.Clear();
			p.char_ref = string.Empty;
			p.isDown = false;
		}

		// Pairs each player slot with the NPC data at the same index, so charNPC_Player must be at
		// least as long as charSlots_Player or the index throws.
		for(int i = 0; i < ecm.charSlots_Player.Length; i++){
			Character chr = (Character)ecm.charSlots_Player[i];
			chr.npc = (NPC_Data)ecm.charNPC_Player[i];
		}


			// Runs after the pairing loop so that NullNPC acts on the newly assigned NPC data.
			foreach(Character p in ecm.charSlots_Player){
				p.npc.NullNPC();
			}

		// Each slot is overwritten from the template via eClone, and then its action list is
		// emptied.
		foreach(Weapon wp in ecm.weaponSlots_Player){
			wp.eClone(null_weapon);
			wp.actions.Clear();
		}
		
		foreach(Weapon wp in ecm.standartWaeponSlots_Player){
			wp.eClone(null_weapon);
			wp.actions.Clear();
		}
		
		foreach(Device dv in ecm.standartDeviceSlots_Player){
			dv.eClone(null_device);
			dv.actions.Clear();
		}
		
		foreach(Magic mg in ecm.standartMagicSlots_Player){
			mg.eClone(null_magic);
			mg.actions.Clear();
		}
		
		// Starting values for a fresh game: mission stage 1, 50 tokens, 5000 coins, 10 energy and
		// empty team slots.
		SaveLoad.mission1Stage		= 1;
		
		SaveLoad.Pop				= 0;
		SaveLoad.Tokens				= 50;
		SaveLoad.Coins				= 5000;
		SaveLoad.Energy				= 10;
		
		SaveLoad.inTeam1			= string.Empty;
		SaveLoad.inTeam2			= string.Empty;
		SaveLoad.inTeam3			= string.Empty;
		
		
		// Called last, after every static field above already holds its starting value.
		SaveLoad.Instance.HardReset();
		

	}

	public void aNewLife(){
		// The stored save is deleted before ClearData resets the in-memory state.
		KOI.Instance.eSaveLoad.DeleteSaveData();
		ClearData();
		Debug.Log("Everything starts with a begining.");
	}

	void CustomWeaponCrator(){
		// Tags are padded to two digits: i = 7 gives "crafted_weapon07" and i = 12 gives
		// "crafted_weapon12".
		for(int i = 1; i <= 30; i++){
			string val0 = "crafted_weapon";
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = val0 + val1;

			Weapon clone		= Instantiate(null_weapon);
			clone.tag		= val2;
		}
	}


	void Unused(){

		for(int i = 1; i <= 60; i++){
			string val0 = "inv_weapon";
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = val0 + val1;
			
			Weapon clone		= Instantiate(null_weapon);
			clone.tag		= val2;
		}
	}


	void SlotsAllCrator(){
		for(int i = 1; i <= 60; i++){
			string val0 = "inv_device";
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = val0 + val1;
			
			Device clone		= Instantiate(null_device);
			clone.tag		= val2;
		}
		
		for(int i = 1; i <= 60; i++){
			string val0 = "inv_magic";
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = val0 + val1;
			
			Magic clone		= Instantiate(null_magic);
			clone.tag		= val2;
		}
	}

	void TagSetter(){
		string pchr = "p_char";
		
		for(int i = 1; i <= 30; i++){
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = pchr + val1;
			
			// Each Character clone gets its own PersonalData clone and a charTag from "p_char01"
			// to "p_char30".
			PersonalData cpd		= Instantiate(newData);
			Character chcl			= Instantiate(nullChar);
			chcl.pData				= cpd;
			chcl.charTag			= val2;
		}
	}

	void AddNewNpcData(){
		string pchr = "npc_data_";
		
		for(int i = 1; i <= 30; i++){
			string val1 = i.ToString();
			if(i < 10){
				val1 = "0" + i.ToString();
			}
			string val2 = pchr + val1;
			
			NPC_Data cpn			= Instantiate(nullNPC);
			
		}
	}

	void NullCharacter(Character mChar){

		// The parameter hides the mChar list field, so this renames only the passed character's
		// object to its charTag.
		mChar.name = mChar.charTag;
	}



}
