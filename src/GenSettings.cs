/*
 * Backs the settings menu: camera type (fixed 2D classic or 3D action), camera quality tier,
 * detail and light level buttons, a 480p/1080p resolution toggle and a cycle through Unity quality
 * levels. Init must run first because almost every handler reaches eMachine through EMCH.
 * IniBaseSet loads the quality id and camera flag from eMachine's global variables and applies
 * them. Most changes end in Reactivation, which enables only the chosen camera rig, sets
 * eMachine's camera director, and writes CameraQ and use_classic_cam back to the global variables.
 * Button highlighting uses black at alpha 255 for the selected option and alpha 50 for the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GenSettings : MonoBehaviour {

	public GameObject camera_2d_battle;
	public GameObject camera_3d_battle;

	public Image option_Action;
	public Image option_Classic;
	public Text desc_Text;

	public Image video_Simple;
	public Image video_Medium;
	public Image video_Best;

	public GameObject currentCameraSet;

	public bool use_classic_cam = true;
	public int CameraQ		= 2;
	public int SysQ			= 2;
	public int detailLevel 	= 3;
	public int lightLevel 	= 3;
	public bool isHD		= true;
	public int classicBGdetailLevel = 3;
	public int pe_level = 1;
	public bool use_aa = true;

	public GameObject true_camera_2d;
	public GameObject true_camera_3d;
	public GameObject true_camera_3dmobile;

	public List<Image> v_lights_buttons;
	public List<Image> v_details_buttons;

	public GameObject v_q_button;
	public Text v_q_text;

	public Text resSwitch_text;
	public Text pe_text;
	public Text aa_text;

	public List<Antialiasing> aa_objects;

	public eMachine EMCH;

	public void ChangeAA(){
	}

	public void ChangePE(){
	}

	public void SetDetailLevel(int dtlLV){
	
		// Fades every button, then makes the chosen one opaque; dtlLV indexes the list directly,
		// so it must be a valid index.
		foreach(Image b_image in v_details_buttons){
			b_image.color = new Color32(0,0,0,50);
		}
		v_details_buttons[dtlLV].color = new Color32(0,0,0,255);

		detailLevel = dtlLV;
	}

	public void SetLightLevel(int lightLV){
		
		// Same highlight scheme as the detail buttons; lightLV must be a valid index into
		// v_lights_buttons.
		foreach(Image b_image in v_lights_buttons){
			b_image.color = new Color32(0,0,0,50);
		}
		v_lights_buttons[lightLV].color = new Color32(0,0,0,255);
		
		lightLevel = lightLV;
	}

	/// <summary>
	/// This is a toggle, not a set: isHD starts true, so the first call switches to fullscreen
	/// 854x480 and shows "480p".
	/// </summary>
	public void ChangeSysDef(){
		if(isHD){
			Screen.SetResolution(854,480, true);
			isHD = false;
			resSwitch_text.text = "480p";
		}else{
			Screen.SetResolution(1920,1080, true);
			isHD = true;
			resSwitch_text.text = "1080p";
		}


	}

	public void IniBaseSet(){

		CameraQ 		= EMCH.global_mechanizm.globalVars.vars.GetVar("setup_quality_id").vInt;
		use_classic_cam = EMCH.global_mechanizm.globalVars.vars.GetVar("setup_classic_cam").vBool;
		
		// Both camera setters call Reactivation themselves, and Reactivation runs once more at the
		// end of this method.
		if(use_classic_cam){
			SetClassicCam();
		}else{
			Set3DCam();
		}
		// detail level
		SetDetailLevel(0);
		// light level
		SetLightLevel(0);
		// system quality
		SysQ				=0;
		// Because ChangeSysDef toggles, the resolution after initialisation depends on the current
		// isHD value; with the default of true it drops to 480p.
		ChangeSysDef();
		ChangeAA();
		ChangePE();
		
		desc_Text.text = "Classic camera might have higher performance then Action camera.";
		
		Reactivation();
	}

	public void Init(eMachine em){
		EMCH = em;
		IniBaseSet();
	}

	public void ChangeSysQ(){
		// Steps through quality indices 0 to 5 and wraps after 5 to 0; from the default of 2, the
		// first call gives 3 and the label "Normal".
		if(SysQ < 5){
			SysQ++;
		}else{
			SysQ = 0;
		}

		QualitySettings.SetQualityLevel(SysQ);

		switch(SysQ){

		case 0:
			v_q_text.text = "Simple";
			break;

		case 1:
			v_q_text.text = "Fastest";
			break;

		case 2:
			v_q_text.text = "Fast";
			break;
			
		case 3:
			v_q_text.text = "Normal";
			break;

		case 4:
			v_q_text.text = "Beautiful";
			break;

		case 5:
			v_q_text.text = "Fantastic";
			break;

		}
	}

	public void Reactivation(){
		// All three rigs are switched off first so that only the one chosen by RecheckCam is
		// active afterwards.
		true_camera_2d.SetActive(false);
		true_camera_3d.SetActive(false);
		true_camera_3dmobile.SetActive(false);
		RecheckCam();
		// The director always comes from a 3D rig, chosen by platform, even when the classic 2D
		// camera is selected.
		if(EMCH.isMobile){
			EMCH.MrDirector = true_camera_3dmobile.GetComponent<CameraDirector>();
		}else{
			EMCH.MrDirector = true_camera_3d.GetComponent<CameraDirector>();
		}

		currentCameraSet.SetActive(true);

		// Stores the current choices so IniBaseSet can restore them on the next Init.
		EMCH.global_mechanizm.ChangeGlobalVar("setup_quality_id", 		CameraQ);
		EMCH.global_mechanizm.ChangeGlobalVar("setup_classic_cam", 		use_classic_cam);
	}

	public void RecheckCam(){
		// The classic choice takes the 2D rig on any platform; otherwise the isMobile flag picks
		// the mobile or desktop 3D rig.
		if(use_classic_cam){
			currentCameraSet = true_camera_2d;
		}else{
			if(EMCH.isMobile){
				currentCameraSet = true_camera_3dmobile;
			}else{
				currentCameraSet = true_camera_3d;
			}
		}
	}
	
	public void ResetCameraType(){
		if(use_classic_cam){
			SetClassicCam();
		}else{
			Set3DCam();
		}
	}
	
	public void ResetCameraQ(){
	}

	public void SetSimpleVideo(){
		video_Simple.color = new Color32(0,0,0,255);
		video_Medium.color = new Color32(0,0,0,50);
		video_Best.color = new Color32(0,0,0,50);
		
		desc_Text.text = "Low quality. Fastest.";
		// Quality tiers are 0 (simple), 1 (medium) and 2 (high), matching the three video buttons.
		CameraQ = 0;
		Reactivation();
	}

	public void SetMedVideo(){
		video_Simple.color = new Color32(0,0,0,50);
		video_Medium.color = new Color32(0,0,0,255);
		video_Best.color = new Color32(0,0,0,50);
		
		desc_Text.text = "Medium quality. Medium performance.";
		CameraQ = 1;
		Reactivation();
	}

	public void SetHighVideo(){
		video_Simple.color = new Color32(0,0,0,50);
		video_Medium.color = new Color32(0,0,0,50);
		video_Best.color = new Color32(0,0,0,255);
		
		desc_Text.text = "High quality. Requires a powerful hardware.";
		CameraQ = 2;
		Reactivation();
	}

	public void SetClassicCam(){
		option_Classic.color = new Color32(0,0,0,255);
		option_Action.color = new Color32(0,0,0,50);
		
		use_classic_cam = true;
		desc_Text.text = "A fixed 2D camera with no movement.";
		Reactivation();
	}

	public void Set3DCam(){
		option_Classic.color = new Color32(0,0,0,50);
		option_Action.color = new Color32(0,0,0,255);
		
		use_classic_cam = false;
		desc_Text.text = "A dynamic 3D camera that ofter changes angles.";
		Reactivation();
	}

}
