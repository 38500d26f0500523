// Builds the legacy automatic battle ("play autobattle"): the BattleManager with its stage, camera and
// wasteland, the fighters from Resources/AutoBattle/Fighters, and a text line per fighter.
using UnityEngine;
using UnityEngine.UI;

public static class AutoBattleScene
{
    public static void Build()
    {
        BattleStateMachine bsm = Ui.Add<BattleStateMachine>("BattleManager", null);
        Ui.Child(bsm, "battle_stage").AddComponent<BattleStageSet>().dustEffect = Resources.Load<GameObject>("AutoBattle/Effects/Dust");
        GameObject cam = Ui.Child(bsm, "camera4u");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraDirector>().cameraPlace = Ui.Obj("CameraPlace", bsm.transform).transform;
        bsm.wasteland = Ui.Obj("wasteland", bsm.transform).transform;
        Transform hud = Ui.Add<Canvas>("Hud", null).transform;
        foreach (GameObject prefab in Resources.LoadAll<GameObject>("AutoBattle/Fighters"))
        {
            GameObject fighter = Object.Instantiate(prefab);
            fighter.name = prefab.name;
            FighterLabel label = Ui.Text(fighter.name, hud).gameObject.AddComponent<FighterLabel>();
            label.fighter = fighter.GetComponent<HeroStateMachine>();
            label.battle = bsm;
        }
    }
}

// The code has no text for this battle and nothing is drawn here: this line stands for the fighter on
// screen (its HP, turn state and the action it plays), read only.
public class FighterLabel : MonoBehaviour
{
    public HeroStateMachine fighter;
    public BattleStateMachine battle;

    void LateUpdate()
    {
        string text = "HP " + fighter.hero.curHP + "/" + fighter.hero.baseHP + " " + fighter.currentState;
        if (fighter.currentState == HeroStateMachine.TurnState.ACTION)
            text += ": " + battle.PerformList[0].choosenAttack.attackName + " on " + fighter.TargetToAttack.name;
        GetComponent<Text>().text = text;
    }
}
