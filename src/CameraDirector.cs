/*
 * Moves and turns the scene camera toward a chosen anchor transform. Callers pick an anchor, such
 * as a random preset camera, a camera on the target's side or the runner object, and call
 * SetDestination. SetDestination stores the anchor in cameraPlace and derives per-second speeds so
 * that moving and turning finish together. Update then steps toward the anchor each frame while
 * isActive is set. BeginStageCam and CharBattleCam keep doingSmthComplecated raised for the length
 * of their glide, and fighters wait on that flag before ending a turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;
using System;

public class CameraDirector : MonoBehaviour {

  public Transform target;
  /// <summary>
  /// Anchor that Update follows. Because it is a Transform reference, the camera keeps tracking the
  /// anchor if it moves after SetDestination.
  /// </summary>
  public Transform cameraPlace;
  public bool isRoating=false;
  public bool doingSmthComplecated= false;
  public GameObject StageCenter;  
  public GameObject mobileCam;
  public RunnerCamera MyLittleRunner;
  public Transform currentStageCam;
  public eMachine EMCH;

  public Camera subCam3D;

  public float speedDesgrees = 1.0f;
  public float moveSpeed = 1.0f;
  public bool isActive=true;

  public List<Camera> stagePreCams = new List<Camera>();
  public List<Camera> actionPreCams = new List<Camera>();
  public List<Camera> WinCams = new List<Camera>();


  public List<Transform> pTargetCams = new List<Transform>();
  public List<Transform> eTargetCams = new List<Transform>();
  public SpCams selectSelf;

  /// <summary>
  /// A duration of 0 makes SetDestination snap straight to a random action camera. The list must
  /// not be empty.
  /// </summary>
  public void SetActionCam(){
      SetDestination (actionPreCams [UnityEngine.Random.Range (0, actionPreCams.Count)].transform, 0f);
  }

  /// <summary>
  /// Foe targets use a random enemy-side camera and friend targets a player-side one, each reached
  /// in 1 second. SELF frames the active hero through the runner. Any other value leaves the camera
  /// alone.
  /// </summary>
  public void SetCamT(TargetSelection whatT){
      if (whatT == TargetSelection.ALL_FOES || whatT == TargetSelection.FOE) {
          SetDestination (eTargetCams [UnityEngine.Random.Range (0, eTargetCams.Count)], 1f);
      } else if (whatT == TargetSelection.ALL_FRIENDS || whatT == TargetSelection.FRIEND) {
          SetDestination (pTargetCams [UnityEngine.Random.Range (0, pTargetCams.Count)], 1f);
      }else if (whatT == TargetSelection.SELF) {
              DoTheRunner(EMCH.battler.currentActiveHero.transform, selectSelf);
      }
  }


  void Update () {

    if (isActive){
        // MoveTowards and RotateTowards never overshoot, so with speeds from SetDestination the
        // position and rotation land on the anchor together and then stay there.
        transform.position = Vector3.MoveTowards (transform.position, cameraPlace.position, moveSpeed * Time.deltaTime);
        transform.rotation = Quaternion.RotateTowards (transform.rotation, cameraPlace.rotation, speedDesgrees * Time.deltaTime);
    }
    if (isRoating) {
      transform.RotateAround (StageCenter.transform.position, Vector3.up,Time.deltaTime*5);
    }
  }

  /// <summary>
  /// speed is a duration in seconds. Example: an anchor 8 units and 90 degrees away with speed 4
  /// gives moveSpeed 2 and speedDesgrees 22.5, so both finish after about 4 seconds. With 0 or less
  /// the camera snaps to the anchor at once, which also avoids dividing by zero. Nothing happens
  /// when the classic camera setting is on.
  /// </summary>
  public void SetDestination(Transform targetCAM, float speed){
    if (!EMCH.gen_setup.use_classic_cam) {
      if (speed > 0) {
          var distance = Vector3.Distance (targetCAM.position, transform.position);  
          moveSpeed = distance /speed;

          var angle = Quaternion.Angle (targetCAM.rotation, transform.rotation);
          speedDesgrees = angle / speed;
          cameraPlace = targetCAM;
      } else {
          var distance = Vector3.Distance (targetCAM.position, transform.position);  
          moveSpeed = distance /0.5f;

          var angle = Quaternion.Angle (targetCAM.rotation, transform.rotation);
          speedDesgrees = angle / 0.5f;
          cameraPlace = targetCAM;
          transform.position = cameraPlace.position;
          transform.rotation = cameraPlace.rotation;
      }
    }
  }

  public void BringMeTheCamera(bool yesorno){
    isActive = yesorno;
  }

  public void Cam_BeginStage(List<Camera> camList, List<float> camTiming){
    StartCoroutine (BeginStageCam ());
  }

  public void Cam_ChangeBattleAngle(List<Camera> camList, List<float> camTiming){
    StartCoroutine (BeginStageCam ());
  }

  /// <summary>
  /// Points the runner at the hero or at the stage center, depending on aroundHero, and applies the
  /// preset angle. It then glides to the runner over the preset's duration.
  /// </summary>
  public void DoTheRunner(Transform target, SpCams cam){
     if (cam.aroundHero) {
      MyLittleRunner.SetFocus(target);
    } else {
      MyLittleRunner.SetFocus (MyLittleRunner.stageCenter);
    }
    MyLittleRunner.SetAngle(cam);
    SetDestination (MyLittleRunner.transform, cam.duration);
  }
  
  public void SetLookingCam(Transform target){
    transform.LookAt (target);
  }

  public void ZoomTo(float zoomQ) {
    Camera.main.fieldOfView = zoomQ;
  }

  public void BattleShooting(GameObject actor){

  }

  public void ActivateRunner(float time){
    SetDestination (MyLittleRunner.transform, time);
  }

  public void UseRunner(SpCams cam, float time){
    MyLittleRunner.RunnerSet(cam);
    SetDestination (MyLittleRunner.transform, time);
  }

  public void SetRunnerFull( Transform target, float x_orig, float y_orig, float z_orig, bool isHero, bool aroundTarget, float off_x, float off_y,float off_z ){
    MyLittleRunner.RunnerSetX (x_orig,  z_orig,  y_orig,  isHero ,  aroundTarget);
    MyLittleRunner.currentTarget = target;
    MyLittleRunner.SetOffset(off_x, off_y, off_z);
  }

  /// <summary>
  /// Starts from a random stage preset, then glides to a random action camera over 4 seconds. The
  /// flag stays raised for exactly that wait.
  /// </summary>
  public IEnumerator BeginStageCam() {
      doingSmthComplecated = true;
      int rnd = UnityEngine.Random.Range (0, stagePreCams.Count);
      transform.position =  stagePreCams[rnd].transform.position;
      transform.rotation = stagePreCams[rnd].transform.rotation;
      rnd = UnityEngine.Random.Range (0, actionPreCams.Count);
      SetDestination (actionPreCams[rnd].transform, 4f);
      currentStageCam = actionPreCams[rnd].transform;
      yield return new WaitForSeconds (4f);
      doingSmthComplecated = false;
  }

  void Start(){
    
  }

  /// <summary>
  /// The same glide to a random action camera, over 3 seconds, with the flag held for the glide.
  /// </summary>
  public IEnumerator CharBattleCam() {
      doingSmthComplecated = true;
      int rnd = UnityEngine.Random.Range (0, actionPreCams.Count);
      SetDestination (actionPreCams[rnd].transform, 3f);
      yield return new WaitForSeconds (3f);
      doingSmthComplecated = false;
  }



  public void WinCam(){
       int rnd = UnityEngine.Random.Range (0, WinCams.Count);
       SetDestination (WinCams[rnd].transform, 4);
  }

}
