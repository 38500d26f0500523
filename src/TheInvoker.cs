/*
 * Exposes public commands, taking plain arguments, that drive the current scene: actors,
 * animators, cameras, transitions, effects, UI sequences, money and global Snum/Strigger values.
 * Nearly every method goes through the WorldManager.Instance singleton. It uses currentActor for
 * the active speaker, currentScene for zones, cameras and objects, and FindStageActorByName to
 * turn names into actors. Query methods return nothing; they write their answer into the IntCheck
 * or BoolCheck variable of a Fungus Flowchart that must sit on this same GameObject. Names and
 * indices passed in are expected to exist in the current scene; only the methods that test for
 * this log or return early.
 */
using UnityEngine;
using System;
using System.Collections;
using Fungus;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TheInvoker : MonoBehaviour
{
    /// <summary>
    /// Actor chosen by the last successful SetSceneActor call; nothing else in this class writes
    /// it.
    /// </summary>
    public Actor Speaker;

    /// <summary>
    /// Clears isGesture before setting isSpeaking, the reverse of PlaySpecialAnimation, so the
    /// current actor's Animator leaves the gesture state for talking.
    /// </summary>
    public void SpeakNow()
    {
        Animator xAnim = WorldManager.Instance.currentActor.GetComponent<Animator>();
        xAnim.SetBool("isGesture", false);
        xAnim.SetBool("isSpeaking", true);
    }

    /// <summary>
    /// When the name is not on stage, logs and returns, so Speaker and the WorldManager selection
    /// keep their previous actor.
    /// </summary>
    public void SetSceneActor(string ActorName)
    {
        Actor xChar = WorldManager.Instance.FindStageActorByName(ActorName);
        if (xChar == null)
        {
            Debug.LogError("Actor not found! Skipping...");
            return;
        }

        Speaker = xChar;
        WorldManager.Instance.SelectActor(xChar);
    }

    /// <summary>
    /// The amount goes to AddCoins whatever its sign; the sign only picks the message, e.g. -5
    /// shows "Money lost: -5" as ERROR and 0 shows the neutral text.
    /// </summary>
    public void GiveMoney(int moneyCount)
    {
        SaveLoad.Instance.AddCoins(moneyCount);
        if (moneyCount > 0)
            WorldManager.Instance.WorldMessageAny("Money recieved: " + moneyCount, MessageTypeWin.GOOD);
        if (moneyCount < 0)
            WorldManager.Instance.WorldMessageAny("Money lost: " + moneyCount, MessageTypeWin.ERROR);
        if (moneyCount == 0)
            WorldManager.Instance.WorldMessageAny("You didn't get anything...", MessageTypeWin.NEUTRAL);
    }

    public void RotateToZone(string toZone, string who, float spdKoeff)
    {
        StartCoroutine(iRotateToZone(toZone, who, spdKoeff));
    }

    /// <summary>
    /// Zone and actor are looked up once, then RotateTowardsTarget runs once per frame until it
    /// reports that the rotation stopped changing.
    /// </summary>
    IEnumerator iRotateToZone(string toZone, string who, float spdKoeff)
    {
        Transform xTarget = WorldManager.Instance.currentScene.PickZoneByName(toZone).transform;
        GameObject xExecuter = WorldManager.Instance.FindStageActorByName(who).gameObject;

        while (RotateTowardsTarget(xTarget, xExecuter, spdKoeff))
        {
            yield return null;
        }
    }

    public void ChangeSpeakerStatus(string charActor, bool canSpeak)
    {
        WorldManager.Instance.FindStageActorByName(charActor).canSpeak = canSpeak;
    }

    /// <summary>
    /// Returns quietly without a SceneMoveController or a matching actor; the movement itself is
    /// handed to MoveNpcToZone along with the actor's Animator.
    /// </summary>
    public void MoveToZone(string characterName, string zone, float speed)
    {
        if (SceneMoveController.Instance == null)
            return;

        Actor xChar = WorldManager.Instance.FindStageActorByName(characterName);
        if (xChar == null)
            return;

        Animator xAnim = xChar.GetComponent<Animator>();
        Transform xZone = WorldManager.Instance.currentScene.PickZoneByName(zone).transform;

        SceneMoveController.Instance.MoveNpcToZone(xAnim, xZone, speed);
    }

    /// <summary>
    /// Stores the named Snum in the Flowchart's IntCheck variable so the Flowchart can branch on it
    /// after this call.
    /// </summary>
    public void CheckSnumAndReturnToInt(string sNumName)
    {
        int xSNum = WorldManager.Instance.GetGlobalSnum(sNumName);
        GetComponent<Fungus.Flowchart>().SetIntegerVariable("IntCheck", xSNum);
    }

    /// <summary>
    /// Same pattern, with the Strigger test result written to BoolCheck.
    /// </summary>
    public void CheckStriggerAndReturnToBool(string sTriggerName)
    {
        GetComponent<Fungus.Flowchart>().SetBooleanVariable
            ("BoolCheck", WorldManager.Instance.CheckGlobalStrigger(sTriggerName));
    }

    public void CheckQuestComplete(string questName)
    {
        GetComponent<Fungus.Flowchart>().SetBooleanVariable("BoolCheck",
            QuestManager.questCompleted(questName));
    }

    public void AddQuickQuest(string qName)
    {
        QuestManager.Instance.AddQuickQuest(qName);
    }

    public void ChangeSnum(string SnumX, int valueX, bool setToX)
    {
        WorldManager.Instance.ChangeGlobalSnum(SnumX, valueX, setToX);
    }

    /// <summary>
    /// true adds the trigger, false removes it.
    /// </summary>
    public void ChangeStrigger(string TriggerX, bool AddOrRemove)
    {
        if (AddOrRemove)
            WorldManager.Instance.AddGlobalStrigger(TriggerX);
        else
            WorldManager.Instance.RemoveGlobalStrigger(TriggerX);
    }

    /// <summary>
    /// Turns the executer toward the target by at most 4.5 * spdKoeff * deltaTime radians per call,
    /// e.g. 0.09 rad at spdKoeff 1 and 0.02 s per frame. The direction is full 3D, so height
    /// differences tilt the object too. Returns false once the new rotation equals the old one
    /// (Unity compares quaternions approximately), which ends the coroutine loop; with spdKoeff 0
    /// this happens on the first frame.
    /// </summary>
    bool RotateTowardsTarget(Transform target, GameObject executer, float spdKoeff)
    {
        var ZoneDir = target.transform.position - executer.transform.position;

        var oldRot = executer.transform.rotation;

        executer.transform.rotation =
              Quaternion.LookRotation(Vector3.RotateTowards(executer.transform.forward, 
                                      ZoneDir,
                                      4.5f * spdKoeff * Time.deltaTime, 0.0f));

        if (oldRot == executer.transform.rotation)
        {
            return false;
        }

        oldRot = executer.transform.rotation;

        return true;
    }

    /// <summary>
    /// Drops the speaking and walking flags and raises isGesture before firing the animName
    /// trigger.
    /// </summary>
    public void PlaySpecialAnimation(string animName)
    {
        Animator xAnim = WorldManager.Instance.currentActor.GetComponent<Animator>();
        xAnim.SetBool("isSpeaking", false);
        xAnim.SetBool("isWalking", false);
        xAnim.SetBool("isGesture", true);

        xAnim.SetTrigger(animName);
    }

    public void SetAnimatorBool(string bName, bool bValue)
    {
        Animator xAnim = WorldManager.Instance.currentActor.GetComponent<Animator>();
        xAnim.SetBool(bName, bValue);
    }

    public void PlayInstantAnimation(string AnimID)
    {
        Animator xAnim = WorldManager.Instance.currentActor.GetComponent<Animator>();
        xAnim.Play(AnimID);
    }

    /// <summary>
    /// BoolCheck is reset to false first so a miss reports false. Each crew member whose npc_name
    /// matches sets it true and calls SetSceneActor, which searches stage actors by name, so a crew
    /// member not on stage still reports true but only logs an error.
    /// </summary>
    public void CheckCrewForAct(string crewName)
    {
        GetComponent<Fungus.Flowchart>().SetBooleanVariable("BoolCheck", false);

        foreach (Actor xChar in WorldManager.Instance.TheCrew)
        { 
            if (xChar.npc_name == crewName)
            {
                GetComponent<Fungus.Flowchart>().SetBooleanVariable("BoolCheck", true);
                SetSceneActor(crewName);
            }
        }
    }

    /// <summary>
    /// Clears the displayed name and hides the portrait; ChangePortrait shows it again.
    /// </summary>
    public void HideSpeaker()
    {
        ChangeName(string.Empty);
        WorldManager.Instance.ActorPortrait.gameObject.SetActive(false);
    }


    public void ShowOrHideTransitions(bool toShow)
    {
        WorldManager.Instance.currentScene.ShowTransitions(toShow);
    }

    /// <summary>
    /// Logs and skips when the id is at or past the end of TransitionPlaces or the slot is empty;
    /// otherwise the object's active state and its isVisible flag are set together.
    /// </summary>
    public void ShowHideTransitionById(int transitionZoneId, bool toShow)
    {
        if (WorldManager.Instance == null)
            return;

        if (WorldManager.Instance.currentScene == null)
            return;

        if (transitionZoneId >= WorldManager.Instance.currentScene.TransitionPlaces.Count || WorldManager.Instance.currentScene.TransitionPlaces[transitionZoneId] == null)
        {
            Debug.LogError("Transition #" + transitionZoneId + " not found!");
            return;
        }

        ClickableObject xObj = WorldManager.Instance.currentScene.TransitionPlaces[transitionZoneId];
        xObj.gameObject.SetActive(toShow);
        xObj.isVisible = toShow;
    }

    /// <summary>
    /// Unlike the transition version, only the active state changes here.
    /// </summary>
    public void ShowHideObjectOnScene(int objectID, bool toShow)
    {
        if (WorldManager.Instance == null)
            return;

        if (WorldManager.Instance.currentScene == null)
            return;

        if (WorldManager.Instance.currentScene.ImportantObjects[objectID] == null)
        {
            Debug.LogError("Object #" + objectID + " not found!");
            return;
        }

        ClickableObject xObj = WorldManager.Instance.currentScene.ImportantObjects[objectID];
        xObj.gameObject.SetActive(toShow);
    }

    public void ChangeSearchStatus(bool canSearch)
    {
        if (WorldManager.Instance == null)
            return;

        if (WorldManager.Instance.currentScene == null)
            return;

        WorldManager.Instance.currentScene.ChangeSearchMode(canSearch);
    }

    public void SetCustomSpeaker(string newName, Sprite newPortrait)
    {
        ChangeName(newName);
        ChangePortrait(newPortrait);
    }

    public void ChangeName(string newName)
    {
        WorldManager.Instance.ActorName.text = newName;
    }
    public void ChangePortrait(Sprite newPortrait)
    {
        WorldManager.Instance.ActorPortrait.sprite = newPortrait;
        WorldManager.Instance.ActorPortrait.gameObject.SetActive(true);
    }
    

    /// <summary>
    /// Disables every camera before re-enabling the main one, leaving it as the only active camera
    /// among MainCamera and OtherCameras.
    /// </summary>
    public void ReloadCamera()
    {
        WorldManager.Instance.currentScene.MainCamera.gameObject.SetActive(false);
        foreach (Camera xCam in WorldManager.Instance.currentScene.OtherCameras)
        {
            xCam.gameObject.SetActive(false);
        }
        WorldManager.Instance.currentScene.MainCamera.gameObject.SetActive(true);    
    }

    /// <summary>
    /// -1 returns to the main camera. Any other value is an index into OtherCameras, and that
    /// camera is left as the only active one, e.g. 2 turns off the main camera and all others, then
    /// enables OtherCameras[2].
    /// </summary>
    public void ChangeCamera(int NewCamera)
    {
        if (NewCamera == -1)
        {
            foreach (Camera xCam in WorldManager.Instance.currentScene.OtherCameras)
            {
                xCam.gameObject.SetActive(false);
            }
            WorldManager.Instance.currentScene.MainCamera.gameObject.SetActive(true);
        } else
        {
            if (WorldManager.Instance.currentScene.OtherCameras[NewCamera] == null)
            {
                Debug.LogError("Camera not found! Skipping...");
                return;
            }

            WorldManager.Instance.currentScene.MainCamera.gameObject.SetActive(false);
            foreach (Camera xCam in WorldManager.Instance.currentScene.OtherCameras)
            {
                xCam.gameObject.SetActive(false);
            }
            WorldManager.Instance.currentScene.OtherCameras[NewCamera].gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Sets SCENE as the next mode on WorldManager before asking the current scene to change.
    /// </summary>
    public void LoadNewScene(SceneEvent xNewScene)
    {
        WorldManager.Instance.NextTo = GameMode.SCENE;
        WorldManager.Instance.currentScene.ChangeScene(xNewScene);
    }

    public void HidePortrait()
    {
        WorldManager.Instance.ActorPortrait.gameObject.SetActive(false);
    }

    public void SetActorPose(string ActorName, string thePose)
    {
        Actor theActor = WorldManager.Instance.FindStageActorByName(ActorName);
        Animator xAnim = theActor.GetComponent<Animator>();
        xAnim.Play(thePose);
    }

    /// <summary>
    /// Keeps at most one sequence created here. Any previous one is destroyed, then the prefab is
    /// spawned under AllPanesCanvas. Its Animator, which the prefab must have, is started at the
    /// "start" state.
    /// </summary>
    public void PlayUISequence(GameObject newUI)
    {
        if (WorldManager.Instance.currentUiSequence != null)
        {
            Destroy(WorldManager.Instance.currentUiSequence);
        }

        WorldManager.Instance.currentUiSequence =
            Instantiate(newUI, WorldManager.Instance.AllPanesCanvas);
        WorldManager.Instance
            .currentUiSequence.GetComponent<Animator>().Play("start");
    }

    public void DestroyUISequence()
    {
        if (WorldManager.Instance.currentUiSequence != null)
        {
            Destroy(WorldManager.Instance.currentUiSequence);
        }
    }

    /// <summary>
    /// Shortcut that writes the AnimID integer parameter.
    /// </summary>
    public void SetActorAnimID(string ActorName, int newInt)
    {
        SetActorAnimatorInt(ActorName, newInt, "AnimID");
    }

    public void SetActorAnimatorInt(string ActorName, int newInt, string intName)
    {
        Actor theActor = WorldManager.Instance.FindStageActorByName(ActorName);
        Animator xAnim = theActor.GetComponent<Animator>();
        xAnim.SetInteger(intName, newInt);
    }

    public void ActorSpeak(string ActorName)
    {
        Animator xAnim = WorldManager.Instance.FindStageActorByName(ActorName).GetComponent<Animator>();
        xAnim.SetBool("isSpeaking", true);
    }

    public void ActorChangeName(string who, string newName)
    {
        Actor theChar = WorldManager.Instance.FindStageActorByName(who);
        theChar.npc_text_name = newName;
    }

    /// <summary>
    /// Forwards to CreateActorPlus with the arguments reordered (zone before name, chart and block
    /// before face) and a final false.
    /// </summary>
    public void CreateCertainActorNPC(Actor aChar, Sprite aNewFace, Flowchart aNewChart, string aZone, string aBlock, string aNewName)
    {
        WorldManager.Instance.CreateActorPlus(aChar, aZone, aNewName, aNewChart, aBlock, aNewFace, false);
    }

    public void CreateActorNPC(string aName, string aZone, string aBlock, string aNewName)
    {
        WorldManager.Instance.CreateActorNPC(aName, aZone, aBlock, aNewName, false);
    }

    /// <summary>
    /// Besides switching the block the actor starts from, turns speaking back on, undoing a
    /// ChangeSpeakerStatus with false.
    /// </summary>
    public void ChangeStartBlock(string npc_name, string new_block)
    {
        Actor xChar = WorldManager.Instance.FindStageActorByName(npc_name);
        xChar.currentBlockName = new_block;
        xChar.canSpeak = true;
    }

    /// <summary>
    /// Does nothing when no eGenerator instance exists; AddCompanionToTeam follows the same rule.
    /// </summary>
    public void LoadDefaultRin()
    {
        if (eGenerator.Instance != null)
        {
            eGenerator.Instance.CreateFirstCharacter();
        }
    }

    public void AddCompanionToTeam(Character newChar)
    {
        if (eGenerator.Instance != null)
        {
            eGenerator.Instance.CreateCompanion(newChar);
        }
    }

    /// <summary>
    /// Spawns the effect as a child of the named zone and appends its ParticleSystem to
    /// ActiveEffects, whose indices StopSpecialFx takes.
    /// </summary>
    public void CreateSpecialFXatZone(GameObject theEff, string aZone)
    {
        ParticleSystem xEffect =
            Instantiate(theEff,
            WorldManager.Instance.currentScene.PickZoneByName(aZone).transform).
            GetComponent<ParticleSystem>();

        WorldManager.Instance.currentScene.ActiveEffects.Add(xEffect);
    }

    /// <summary>
    /// A non-negative id stops that one entry; any negative id stops all of them. Stopped effects
    /// stay in ActiveEffects, so ids keep pointing at the same entries.
    /// </summary>
    public void StopSpecialFx(int specialFxId)
    {
        if (specialFxId >= 0)
        {
            WorldManager.Instance.currentScene.ActiveEffects[specialFxId].GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            foreach(ParticleSystem xFx in WorldManager.Instance.currentScene.ActiveEffects)
            {
                xFx.Stop();
            }
        }
    }

    public void ChangeRelation(int addRelation)
    {
    }

    public void SendWorldMessage(string theMessage, MessageTypeWin mType)
    {
        WorldManager.Instance.WorldMessageAny(theMessage, mType);
    }

    public void AddGlobalStrigger(string sTrigger)
    {
        WorldManager.Instance.AddGlobalStrigger(sTrigger);
    }

    public void ExitTheScene()
    {
        WorldManager.Instance.currentScene.ExitThis();
    }

    /// <summary>
    /// Acts only when the current actor has a personalCam. It restores the shadow if a ShadowFaker
    /// is attached, destroys that camera and re-enables the scene's main camera.
    /// </summary>
    public void StopSpeaking()
    {
        if (WorldManager.Instance.currentActor.personalCam != null)
        {
            if (WorldManager.Instance.currentActor.GetComponent<ShadowFaker>() != null)
            {
                WorldManager.Instance.currentActor.GetComponent<ShadowFaker>().RestoreShadow();
            }
            Destroy(WorldManager.Instance.currentActor.personalCam.gameObject);
            WorldManager.Instance.currentScene.MainCamera.gameObject.SetActive(true);
        }
    }
}
