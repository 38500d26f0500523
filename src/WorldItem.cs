/*
 * Lets the player import a set character into a free roster slot through a store purchase check.
 * ImportTheChar needs the roster to have a free slot. PayManager then checks the item's store
 * value and how often keycode has been used, and the purchase is recorded. Only after that does
 * eGenerator copy ImportChar into the free slot with the configured Stars, Stat and Elem.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldItem : MonoBehaviour {

	public bool BuyOnce = true;
	public string keycode;
	public Text PriceText;
	public Button BuyButton;
	public Color NormalC;
	public Color BoughtC;
	public Image BackroundImage;
	public GameObject BlockPurchase;
	public Character ImportChar;
	public int Stars;
	public theElement Elem;
	public theStat Stat;

	public void ImportTheChar() {
	if (ImportChar == null) {WorldManager.Instance.WorldMessageAny("Error: Character not found!.. Please contact developers.",MessageTypeWin.ERROR); return;}
		if (eMachine.Instance.FindFreeCharacter () == null) {WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmRosterIsFull,MessageTypeWin.ERROR); return;}
		Character newChar = eMachine.Instance.FindFreeCharacter();
		int iPrice = PayManager.Instance.GetPurchaseDataFromStore (keycode);
		int usedCount = PayManager.Instance.CheckAmountUsed (keycode);
		// The import runs only while the used count for keycode is below the value
		// GetPurchaseDataFromStore returns. For example, a value of 1 allows one import, and after
		// that nothing happens and no message is shown.
		if (usedCount < iPrice) {
			// The character is created only when AddPurchaseData succeeds. When it fails, the
			// player is told the character was already imported.
			if (PayManager.Instance.AddPurchaseData (keycode)) {
				eGenerator.Instance.ImportCharacter (newChar, ImportChar,Stars,Stat,Elem);
				WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmImportOk,MessageTypeWin.GOOD);
			} else {WorldManager.Instance.WorldMessageAny(LocModule.Lm.db.wmAlreadyImported,MessageTypeWin.NEUTRAL);}
		}
	}
}
