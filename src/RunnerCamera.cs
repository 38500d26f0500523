/*
 * Places and aims a battle camera. Targeterer is the point the camera looks at: SetFocus moves it
 * onto a target, and SetOffset shifts it from currentTarget. RunnerSetX and SetAngle place the
 * camera at the corner distances scaled by given factors, either around currentTarget or around
 * stageCenter. RunnerSet and SetAngle take those factors and the look offset from an SpCams.
 * SetAngle reads currentTarget from its first lines, so a target must be set before calling it.
 */
using UnityEngine;

public class RunnerCamera : MonoBehaviour {
	public float corner_y;
	public float corner_x;
	public float corner_z;
	public Transform stageCenter;
	public Transform Targeterer;
    public Transform currentTarget;

    public BattleController battler;
    public SpCams selCam;
    public SpCams eSelCam; //For Single boss!

    float BossY;

    public void SetFocus(Transform target)
    {
        currentTarget = target;
        Targeterer.transform.position = currentTarget.position;
    }
    public void SetOffset(float ox, float oy, float oz)
    {
        if (currentTarget!=null)
        {
            Targeterer.transform.position = new Vector3(currentTarget.transform.position.x + ox, currentTarget.transform.position.y + oy, 
                currentTarget.transform.position.z + oz);
        }
    }

    public void RunnerSet(SpCams cam)
    {
        // RunnerSetX takes z before y, so plZ goes second and plY third.
        RunnerSetX(cam.plX, cam.plZ, cam.plY, cam.isHero, cam.aroundHero);
        SetOffset(cam.toX, cam.toY, cam.toZ); 
    }
    public void SetAngle(SpCams cam)
    {
        float x_orig = corner_x * cam.plX;
        Vector3 oldPos = currentTarget.transform.position;
        // A target on the positive x side gets the x distance flipped and stretched by 1.8, e.g.
        // corner_x 2 and plX 1 give -3.6 instead of 2.
        if (oldPos.x>0.0f)
        {
            x_orig = -1.8f * x_orig;
        }
        
        float z_orig = corner_z * cam.plZ;

        float y_orig = corner_y * cam.plY;
        float zOpp = 1;
        if (cam.aroundHero && currentTarget!=null)
        {
            
            Vector3 oldPosE = currentTarget.transform.position;
            // Around a target, the z distance points away from the stage center: a target whose z
            // is below the center's sets zOpp to -1.
            if (oldPosE.z < stageCenter.transform.position.z)
            {
                zOpp = -1;
            }
            Vector3 oldPosH = currentTarget.position;
            //Checks if the target is in the middle
            if (oldPosH.z<1.0f && oldPosH.z>-1.0f )
            {
                // A target within 1 unit of z = 0 uses z_correction_mid instead of plZ and no
                // flip.
                zOpp = 1.0f;
                z_orig = corner_z * cam.z_correction_mid;
            }

            transform.localPosition = new Vector3(
                currentTarget.transform.position.x + x_orig,
                currentTarget.transform.position.y + y_orig,
                currentTarget.transform.position.z + z_orig * zOpp);
        }
        else {
            transform.localPosition = new Vector3(
                stageCenter.transform.position.x + x_orig,
                stageCenter.transform.position.y + y_orig,
                stageCenter.transform.position.z + z_orig);
        }

        // BossY changes only when the target has a BattleHero; otherwise it keeps its last value.
        // A boss raises the look point by 1.5.
        if (currentTarget.GetComponent<BattleHero>() != null)
        {
            if (currentTarget.gameObject.GetComponent<BattleHero>().isBoss)
            {
                BossY = 1.5f;
            }
            else
            { BossY = 0; }
        }
        SetOffset(cam.toX, cam.toY+BossY, cam.toZ);
        // Aiming after SetOffset makes the camera look at the shifted point.
        transform.LookAt(Targeterer.position);
    }
void Start () {
	}

	public void RunnerSetX(float x_orig, float z_orig, float y_orig, bool isHeroCam, bool aroundTarget){
		float x_pos = corner_x * x_orig;
		float z_pos = corner_z * z_orig;
		float y_pos = corner_y * y_orig;
        float zOp = 1;
        // When not placed around a target, x is mirrored if battler's active hero is a hero,
        // putting the camera on the other side.
        if (!aroundTarget && battler.currentActiveHero.hero.isHero)
        {
            x_pos = -1 * x_pos;
        }
        
        if (aroundTarget && currentTarget!=null)
        {
            Vector3 oldPos = currentTarget.transform.position;
            if (oldPos.z<stageCenter.transform.position.z)
            {
                zOp = -1;
            }
            Vector3 oldPosH = currentTarget.position;
            // Here a target near z = 0 gets zOp 0, so the camera shares its z; SetAngle uses
            // z_correction_mid in that case instead.
            if (oldPosH.z < 1.0f && oldPosH.z > -1.0f)
            {
                zOp = 0;
            }
                transform.localPosition = new Vector3(
				currentTarget.transform.position.x + x_pos, 
				currentTarget.transform.position.y + y_pos, 
				currentTarget.transform.position.z + z_pos*zOp);
		}else{
			transform.localPosition = new Vector3(
				stageCenter.transform.position.x + x_pos, 
				stageCenter.transform.position.y + y_pos, 
				stageCenter.transform.position.z + z_pos);
		}	
	}
    //Simple version for buildng the level
    public void ShowCharFromCenter(Transform Char) {
        float x_rand = 0.0f; //Only do from ahead
        float z_rand = UnityEngine.Random.Range(-1.0f, 1.0f);
        float y_rand = UnityEngine.Random.Range(0.0f, 1.0f);
        SetFocus(Char);
        RunnerSetX(x_rand, z_rand, y_rand, false, false);
        // SetFocus placed Targeterer on Char, so RunnerUpdate aims the camera straight at it.
        RunnerUpdate(Char);
    }
    public void ShowSideRandom(bool hero_side) {
        float z_rand = UnityEngine.Random.Range(-1.0f, 1.0f);
        float x_rand = 1.0f; //Only do from ahead
        float y_rand = UnityEngine.Random.Range(0.0f, 1.0f);
        // Only the stage-center placement is used, and currentTarget and the look direction are
        // left unchanged.
        RunnerSetX(x_rand, z_rand, y_rand, hero_side, false);
    }

    //To &point the camera towards the hero!
    public void SetFront() {
        if (currentTarget != null)
        {
            // Moves the camera along z only, to the target's z, keeping x and y.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, currentTarget.transform.position.z);
        }
    }

    public void RunnerUpdate(Transform target){
		currentTarget = target;
		transform.LookAt(Targeterer.position);
	}

	void Update(){
	}

}
