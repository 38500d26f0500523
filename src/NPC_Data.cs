using UnityEngine;

/// <summary>
/// The talking side of a crew member: which character it is, where its dialogue stands (flowchart
/// and block) and its relation to the player. Every player slot has one (Character.npc, paired by
/// index in GD_MECHANIZM.ClearData); savedCharacter stores the same fields.
/// </summary>
public class NPC_Data : ScriptableObject
{
    public Character CharIn;
    public int NPC_state;
    public string FlowchartName;
    public string blockName;
    public int Relation;
    public RelationStates relationState;
    public bool link2Char;

    /// <summary>
    /// Binds this data to a crew member and starts its talk afresh. flowName names its dialogue
    /// flowchart; callers pass the catalogue tag (char_ref). Loading a save overwrites the fields
    /// afterwards with the saved ones.
    /// </summary>
    public void InstalNPC(Character character, string flowName)
    {
        CharIn = character;
        NPC_state = 0;
        FlowchartName = flowName;
        blockName = string.Empty;
        Relation = 0;
        relationState = RelationStates.NEUTRAL;
        link2Char = true;
    }

    /// <summary>
    /// Unbinds the data: no character, no dialogue position, neutral relation.
    /// </summary>
    public void NullNPC()
    {
        CharIn = null;
        NPC_state = 0;
        FlowchartName = string.Empty;
        blockName = string.Empty;
        Relation = 0;
        relationState = RelationStates.NEUTRAL;
        link2Char = false;
    }

    /// <summary>
    /// Puts this crew member on the ship deck at zone: a copy of its character's actor prefab,
    /// clickable as crew (talk asks for confirmation first), speaking from the prefab's
    /// crewFlowchart at blockName ("Start" when empty). npc_name is the catalogue tag, which
    /// WorldManager.CrewNpcData entries match on.
    /// </summary>
    public void CreateCrewMemberFromNPC(ActorZone zone)
    {
        WorldManager wm = WorldManager.Instance;
        Actor crew = wm.currentScene.CreateActorAtZone(CharIn.actor, zone);
        crew.npcData = this;
        crew.npc_name = CharIn.char_ref;
        crew.npc_text_name = CharIn.name;
        crew.icon = CharIn.icon;
        // CreateActorAtZone set the face before npcData was known.
        if (crew.GetComponent<FaceScript>() != null)
        {
            crew.GetComponent<FaceScript>().SetActorFace();
        }
        if (crew.crewFlowchart != null)
        {
            crew.currentFlowchart = Instantiate(crew.crewFlowchart, crew.transform);
        }
        crew.currentBlockName = string.IsNullOrEmpty(blockName) ? "Start" : blockName;
        crew.GetComponent<ClickableObject>().objT = clickableType.Crew;
        wm.CreatedActors.Add(crew);
    }
}
