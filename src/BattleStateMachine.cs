/*
 * Runs a queue of battle turns. Other code adds TurnHandler entries through CollectActions. In
 * WAIT, Update moves to TAKE_ACTION once the queue holds an entry. TAKE_ACTION then either hands
 * the first entry's target to the attacker's HeroStateMachine and switches to PERFORM_ACTION, or
 * drops the entry and returns to WAIT if attacker or target is DOWN. PERFORM_ACTION does nothing
 * here, so leaving it depends on other code setting battle_States.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleStateMachine : MonoBehaviour
{
    public string HintNow;
    public Sprite ShowIcon;
    public GameObject camera4u; //To set depth of field!
    public GameObject battle_stage;
    public GameObject stage_center;
    public GameObject lights; //Go over generated in ArenaManager
    public enum PerformAction
    {
        WAIT,
        TAKE_ACTION,
        PERFORM_ACTION
    }
    public PerformAction battle_States;
    public Transform wasteland;
    public List<TurnHandler> PerformList = new List<TurnHandler>();
    public List<GameObject> Players_InBattle = new List<GameObject>();
    public List<GameObject> Enemies_InBattle = new List<GameObject>();
    public List<GameObject> HeroesToManage = new List<GameObject>();

    public enum HeroGUI
    {
        ACTIVATE,
        WAIT,
        INPUT1,
        INPUT2,
        DONE
    }
    public HeroGUI HeroInput;
    private TurnHandler HeroChoice;
    public bool CanProgress = true;

    void Start()
    {

        battle_States = PerformAction.WAIT;

        // Both rosters are filled once, at Start, from the scene tags, so objects tagged later are
        // not picked up here.
        Enemies_InBattle.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));
        Players_InBattle.AddRange(GameObject.FindGameObjectsWithTag("Hero"));
    }

    // Update is called once per frame
    void Update()
    {
        switch (battle_States)
        {
            case (PerformAction.WAIT):
                if (PerformList.Count > 0)
                {
                    battle_States = PerformAction.TAKE_ACTION;
                }
                break;
            case (PerformAction.TAKE_ACTION):
                // Only the head of the queue is handled, so entries are served first in, first
                // out. This case expects both attacker and target to carry a HeroStateMachine.
                GameObject attacker = PerformList[0].AttackerGO;
                //Exile down enemies
                if (attacker.GetComponent<HeroStateMachine>().currentState!= HeroStateMachine.TurnState.DOWN && 
                    PerformList[0].Attack_TargetGO.GetComponent<HeroStateMachine>().currentState!= HeroStateMachine.TurnState.DOWN)
                {
                    HeroStateMachine attackerMachine = attacker.GetComponent<HeroStateMachine>();
                    attackerMachine.TargetToAttack = PerformList[0].Attack_TargetGO;
                    attackerMachine.THSM = attackerMachine.TargetToAttack.GetComponent<HeroStateMachine>();
                    attackerMachine.currentState = HeroStateMachine.TurnState.ACTION;
                    battle_States = PerformAction.PERFORM_ACTION;
                }
                else {
                    // Skipped turn: the attacker's cooldown is set one short of its maximum, e.g.
                    // max_cooldown 5 gives cur_cooldown 4.
                    attacker.GetComponent<HeroStateMachine>().cur_cooldown = attacker.GetComponent<HeroStateMachine>().max_cooldown - 1;
                    // A downed attacker keeps its DOWN state; only a live one goes back to
                    // PROCESS.
                    if (attacker.GetComponent<HeroStateMachine>().currentState != HeroStateMachine.TurnState.DOWN)
                        attacker.GetComponent<HeroStateMachine>().currentState = HeroStateMachine.TurnState.PROCESS;
                    // The entry is removed only on this path; in the other branch it stays at the
                    // head of the queue while the attack runs.
                    PerformList.RemoveAt(0);
                    battle_States = PerformAction.WAIT;
                }
                break;
            case (PerformAction.PERFORM_ACTION):
                break;
        }

    }
    public void CollectActions(TurnHandler input)
    {
        PerformList.Add(input);
    }
}
