/*
 * Places this camera in FixedUpdate around a player, either orbiting the player alone or framing
 * player and enemy together. Orbit mode runs when no enemy is set or cam is disabled, with angles
 * taken from accumulated touch drags. Framing mode builds a view from a dummy aimed at the enemy,
 * lets touches orbit it and eases back when input stops. Both can smooth with SuperSmoothLerp,
 * which needs the previous targets kept in passTargetPosition and passCenter.
 */
using UnityEngine;

public class BattleCamera : MonoBehaviour
{

    public Transform _player;
    public Transform _enemy;
    public Transform _dummy;

    public float lerpMultiplier = 5f;

    /// <summary>
    /// When set, the next framing step snaps position and look point instead of smoothing them, and
    /// the flag then clears itself.
    /// </summary>
    public bool disableLerpOnce = false;

    // for user input
    public float _cameraReturnRate = 1.5f;
    public Vector3 cameraOffsetWithEnemy  = new Vector3(0f, 3f, -5f);
    public Vector3 playerOffsetWithEnemy  = new Vector3(0f,-20f,0f);
    public Vector3 cameraOffsetNoEnemy    = new Vector3(0f, 2f, -5f);

    [SerializeField]
    private Camera cam;
    private Vector3 lookAt = Vector3.zero;
    
    public bool lerpPosition     = false;
    public bool lerpLookat       = false;

    public float _mouseFactorNoEnemy     = 6f;
    public float _mouseFactorWithEnemy   = 2f;
    private Vector2 _touchVectorWithEnemy = new Vector2(0f,0f);
    private Vector2 _touchVectorNoEnemy = new Vector2(0f,0f);
    public float _touchFactor = 0.07f;
    public float timeToRestoreCamera = 5f;
    private float timeElapseWhenNoInput = 0f;
    
    private Quaternion itsRotationQuaternion = Quaternion.identity;
    private Vector3 passCenter = Vector3.zero;
    private Vector3 passTargetPosition = Vector3.zero;

	void Start () {

    }


    public void SetPlayer(Transform p)
    {
        _player = p;
    }

    public void SetEnemy(Transform p)
    {
        _enemy = p;
    }

    void FixedUpdate()
    {
        if (_player == null) { return; }
        if (cam != null)
        {
            if (_enemy == null || cam.enabled == false)
            {
                //update touchVectorNonEnemy
                int _tmpTouchCount = Input.touchCount;
                for (int i = 0; i < _tmpTouchCount; i++)
                {
                    Touch element = Input.GetTouch(i);
                    // Drag pixels become degrees: with _touchFactor 0.07, a 100 pixel horizontal
                    // drag adds 7 degrees of yaw.
                    _touchVectorNoEnemy = _touchVectorNoEnemy + element.deltaPosition * _touchFactor;
                }

                // Pitch stays within 70 degrees either way; yaw is not wrapped.
                _touchVectorNoEnemy.y = Mathf.Clamp(_touchVectorNoEnemy.y, -70f, 70f);
                float _touchVectorNoEnemyAngle = _touchVectorNoEnemy.x;
                float _touchVectorNoEnemyAngle_Y = _touchVectorNoEnemy.y;

                Quaternion _touchVectorNoEnemyRoation = Quaternion.Euler(0f, _touchVectorNoEnemyAngle, 0f);
                Quaternion _touchVectorNoEnemyRoation_Y = Quaternion.Euler(_touchVectorNoEnemyAngle_Y, 0f, 0f);
                Quaternion _tmpRot = _touchVectorNoEnemyRoation * _touchVectorNoEnemyRoation_Y;


                Quaternion _originRot = Quaternion.identity;

                _originRot = _player.rotation * _tmpRot;

                itsRotationQuaternion = Quaternion.Slerp(itsRotationQuaternion, _originRot , Time.fixedDeltaTime * lerpMultiplier);

                // Only the z offset places the camera; the offset's y sets the look point below
                // and its x is not used here.
                Vector3 currentPosition = _player.position +itsRotationQuaternion * new Vector3(0f, 0f, cameraOffsetNoEnemy.z);
                
                if(lerpPosition){
                    transform.position = SuperSmoothLerp(transform.position, passTargetPosition, currentPosition, Time.fixedDeltaTime, lerpMultiplier);
                }else{
                    transform.position = currentPosition;
                }

                // The target is stored after use so that the next step's SuperSmoothLerp knows
                // where the target was.
                passTargetPosition = currentPosition;
                if(lerpLookat){
                    Vector3 currentLookat =  _player.position + new Vector3(0f, cameraOffsetNoEnemy.y, 0f);
                    lookAt = SuperSmoothLerp(lookAt, passCenter, currentLookat, Time.fixedDeltaTime, lerpMultiplier);
                    passCenter = currentLookat;
                }else{
                    lookAt =  _player.position + new Vector3(0f, cameraOffsetNoEnemy.y, 0f);
                }

                transform.LookAt(lookAt);

               
            }
            else
            {
                int _tmpTouchCount = Input.touchCount;
                for (int i = 0; i < _tmpTouchCount; i++)
                {
                    Touch element = Input.GetTouch(i);
                    _touchVectorWithEnemy = _touchVectorWithEnemy + element.deltaPosition * _touchFactor;
                }

                // Any touch restarts the idle timer; after timeToRestoreCamera seconds without
                // touches the drag rotation shrinks each step, by a factor of 0.97 with the
                // defaults and a 0.02 second step.
                if(_tmpTouchCount > 0)
                {
                    timeElapseWhenNoInput = 0f;
                }else{
                    timeElapseWhenNoInput = timeElapseWhenNoInput+ Time.fixedDeltaTime;
                    if(timeElapseWhenNoInput > timeToRestoreCamera){
                        _touchVectorWithEnemy = _touchVectorWithEnemy*Mathf.Clamp(1f- _cameraReturnRate*Time.fixedDeltaTime, 0f, 1f);
                    }
                }
                
                
                


                //update dummy
                _dummy.position = transform.position;
                _dummy.LookAt(_enemy.position);

                
                //camPos before
                Vector3 vectorCamPos = _player.position + _dummy.forward * cameraOffsetWithEnemy.z + _dummy.up * cameraOffsetWithEnemy.y + _dummy.right * cameraOffsetWithEnemy.x;
                
                //get mid position
                float ang = Vector3.Angle(_enemy.position - vectorCamPos, _player.position - vectorCamPos) * Mathf.PI /180f;
                float distanceCamPosToPlayer = Vector3.Distance(_player.position, vectorCamPos);
                float distanceCamPosToEnemy = Vector3.Distance(_enemy.position, vectorCamPos);

                float distanceCamPosToPlayerLookAtProj = distanceCamPosToPlayer*Mathf.Sin(ang/2f);
                float distanceCamPosToEnemyLookAtProj = distanceCamPosToEnemy*Mathf.Sin(ang/2f);
                // Both weights share the sine factor, so it cancels: the player is weighted by the
                // enemy's distance and the reverse, so distances of 5 to the player and 15 to the
                // enemy give 0.75 player plus 0.25 enemy.
                Vector3 lookAtPosMid = (_player.position * distanceCamPosToEnemyLookAtProj + _enemy.position*distanceCamPosToPlayerLookAtProj)/(distanceCamPosToEnemyLookAtProj+distanceCamPosToPlayerLookAtProj);
                
                Quaternion touchRotation = (Quaternion.AngleAxis(_touchVectorWithEnemy.x, _dummy.up) * Quaternion.AngleAxis(_touchVectorWithEnemy.y, _dummy.right)) ;
                // Touch yaw and pitch orbit the camera position around that look point.
                vectorCamPos = touchRotation * (vectorCamPos - lookAtPosMid) + lookAtPosMid;


                //calOffsetForCameraPostion
                Vector3 cameraOffset = _dummy.forward*playerOffsetWithEnemy.z + _dummy.up*playerOffsetWithEnemy.y + _dummy.right*playerOffsetWithEnemy.x;
                vectorCamPos = vectorCamPos + cameraOffset;
                lookAtPosMid = lookAtPosMid + cameraOffset;

                Vector3 tmpTargetPos = vectorCamPos;
                Vector3 tmpTargetLookAt = lookAtPosMid;
                

                if(lerpPosition && disableLerpOnce == false){
                    transform.position = SuperSmoothLerp(transform.position, passTargetPosition, tmpTargetPos, Time.fixedDeltaTime, lerpMultiplier);
                }else{
                    transform.position = tmpTargetPos;
                }
               
                passTargetPosition = tmpTargetPos;
                if(lerpLookat && disableLerpOnce == false){
                    lookAt = SuperSmoothLerp(lookAt, passCenter, tmpTargetLookAt, Time.fixedDeltaTime, lerpMultiplier);
                }else{
                    // This branch runs in the same step as the snap whenever disableLerpOnce was
                    // set, so the flag lasts exactly one step.
                    disableLerpOnce = false;
                    lookAt = tmpTargetLookAt;
                }
                passCenter = tmpTargetLookAt;
                transform.LookAt(lookAt);
            }
        }
    }

    /// <summary>
    /// Closed-form exponential follow that treats the target as moving in a straight line from
    /// pastTargetPosition to targetPosition over the step. With k = speed * time and a still target
    /// T, it returns T + (pastPosition - T) * e^-k; speed 5 and a 0.02 step close about 9.5 percent
    /// of the gap. speed * time must not be zero.
    /// </summary>
    Vector3 SuperSmoothLerp(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float time, float speed){
	    Vector3 f = pastPosition - pastTargetPosition + (targetPosition - pastTargetPosition) / (speed * time);
	    return targetPosition - (targetPosition - pastTargetPosition) / (speed * time) + f * Mathf.Exp(-speed * time);
	}
    

    public void ResetTouchVectorNoEnemy()
    {
        if (_player == null) { return; }
        // Finds the world rotation carrying the orbit's rest offset onto the camera's current
        // offset from the player, so orbit mode starts where the camera already is.
        Quaternion targetRotation = Quaternion.FromToRotation(new Vector3(0f, 0f, cameraOffsetNoEnemy.z), transform.position - _player.position);
        Quaternion angle = Quaternion.Inverse(_player.rotation) * targetRotation;
        Vector3 euler = angle.eulerAngles;
        _touchVectorNoEnemy.x = euler.y;
        // Euler pitch comes back between 0 and 360, so 350 becomes -10 to fit the 70 degree clamp
        // in FixedUpdate.
        _touchVectorNoEnemy.y = euler.x > 180f ? euler.x - 360f : euler.x;
        itsRotationQuaternion = targetRotation;


    }

    public void SetLerp(bool _status)
    {
        lerpLookat = _status;
        lerpPosition = _status;
    }

    /// <summary>
    /// Disabling cam also sends FixedUpdate into orbit mode even while an enemy is set.
    /// </summary>
    public void Show(bool status)
    {
        if (cam != null)
        {
            cam.enabled = status;
        }
    }
}
