/*
 * Picks a face material for a character model from FaceOptions by index. Battle heroes take the
 * index from their character's FaceID at Start or get a random one, while actors take it from
 * their NPC data.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaceScript : MonoBehaviour
{
    public SkinnedMeshRenderer theFace;

    public List<Material> FaceOptions = new List<Material>();

    private Character theChar;

    // Start is called before the first frame update
    void Start()
    {
        Prepare();
        if(theFace == null)
        {
            return;
        }
        if(theChar == null)
        {
            return;
        }

        SetTheFace();
    }

    private void Prepare()
    {
        // Expects a direct child named face; theChar is set only when a BattleHero with a hero is
        // attached.
        theFace = transform.Find("face").GetComponent<SkinnedMeshRenderer>();
        if(GetComponent<BattleHero>() == null)
        {
            return;
        }
        if(GetComponent<BattleHero>().Hero != null)
        {
            theChar = GetComponent<BattleHero>().Hero;
        }

        
    }

    /// <summary>
    /// Does not call Prepare, so theFace must already be set on the prefab, and FaceID must be a
    /// valid FaceOptions index. Missing NPC data leaves the face unchanged.
    /// </summary>
    public void SetActorFace()
    {
        Actor myActor = GetComponent<Actor>();
        if(myActor.npcData == null)
        {
            return;
        }
        if(myActor.npcData.CharIn == null)
        {
            return;
        }


        int setID = myActor.npcData.CharIn.FaceID;

        theFace.material = FaceOptions[setID];
    }

    public void SetTheFace()
    {
        int setID = theChar.FaceID;

        theFace.material = FaceOptions[setID];
    }

    public void RandomFace()
    {
        Prepare();
        if (theFace == null || theChar == null)
        {
            return;
        }

        int setID = Random.Range(0, FaceOptions.Count);

        // The chosen index is written to the character, so later SetTheFace calls keep the same
        // face.
        theChar.FaceID = setID;
        SetTheFace();
    }
}
