/*
 * Shows one world message. It sets the text, picks a colour and emoji style from MessageTypes by
 * message type, plays a matching sound and starts the window animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldErrorWindow : MonoBehaviour {

	public Text theText;
	public Image theEmoji;
	public Image theBG;
	public List<messageData> MessageTypes;
	SoundPlayer sPlayer;


	public void WorldMessage(string mText, MessageTypeWin mType)
	{
		// The sound player is looked up on every call, and both the sounds and the start animation
		// depend on it being present.
		sPlayer = GetComponent<SoundPlayer>();
		theText.text = mText;
		// ERROR uses style 0 and GOOD style 2. Every other type uses style 1 and plays no sound.
		int style = 1;
        switch (mType)
		{
			case MessageTypeWin.ERROR:
				if (sPlayer != null) sPlayer.aSound("info");
				style = 0;
				break;
			case MessageTypeWin.GOOD:
				if (sPlayer != null) sPlayer.aSound("info_good");
				style = 2;
				break;
		}
		// A style index beyond the list keeps the previous colours and emoji. For example, with
		// only two entries, a GOOD message (style 2) changes nothing here.
		if(style < MessageTypes.Count)
		{
			theText.color = MessageTypes[style].textColor;
			theBG.color = MessageTypes[style].bgColor;
			theEmoji.sprite = MessageTypes[style].theEmoji;
		}

		if (sPlayer !=null) GetComponent<Animator>().Play("start");
	}

}

/// <summary>
/// One message style, serializable so MessageTypes can be edited as a list in the inspector.
/// </summary>
[System.Serializable]
public class messageData
{
	public Color bgColor;
	public Color textColor;
	public Sprite theEmoji;
}
