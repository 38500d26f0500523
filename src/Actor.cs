/*
 * Holds an actor's scene links: NPC data, navigation agent, personal camera, marker object, and
 * the Fungus flowcharts used for crew, in-team and NPC dialogue. On start it passes the isFemale
 * flag to the Animator.
 */
using UnityEngine;
using Fungus;
using UnityEngine.AI;

public class Actor : MonoBehaviour
{
    public string         npc_name;
    public string         npc_text_name;
    public Sprite         icon;
    public NavMeshAgent   agentX;
    public Animator       anim;
    public bool           canSpeak = true;
    public NPC_Data       npcData;
    public Flowchart      crewFlowchart;
    public Flowchart      inteamFlowchart;
    public Flowchart      npcFlowchart;
    public Flowchart      currentFlowchart;
    public string         currentBlockName;
    public Camera         personalCam;
    public GameObject     npcMark;
    public bool           isFemale;
    void Start()
    {
        // This reads the Animator from the same object and replaces any reference assigned in the
        // inspector.
        anim = GetComponent<Animator>();
        anim.SetBool("isFemale", isFemale);
    }
}
