/*
 * Physics and hit handling for a kicked ball. KickStart or ShootWithForceAndDir push the
 * Rigidbody, and collisions or triggers then route the hit by the other collider's tag to
 * StaticTarget, TargetBase or ShootTarget. The isActive flag is shared by those branches so that
 * usually only one target counts per ball. A coroutine started in Awake destroys the ball and its
 * shadow after eight seconds.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class FootBallMove : MonoBehaviour
{


    #region 定义球的种类类型

    /// <summary>
    /// 球的种类类型
    /// </summary>
    public enum BallType
    {
        FootBall,
        BasketBall,
        BombBall,
        ColorBall,
    }

    public BallType m_BallType;

    #endregion

    Rigidbody thisR;
    Transform thisT;


    public bool IsHitten = false;

    ShootTarget m_Target;

    private TargetBase targetBase; //水果之类的靶子的基类

    private bool isDead;

    public GameObject shadow;
    /// <summary>
    /// Set true in OnEnable; cleared once the ball has scored a hit, which blocks the later tag
    /// checks.
    /// </summary>
    private bool isActive;

    StaticTarget staticTarget;

    GameObject explosion;  //爆炸的特效

    #region 特殊特效的预设
    public GameObject explosionPrefab;//爆炸特效的prefab
    #endregion

    public bool isBoosted = false;//拥有BoostBarrel增加通过3D门能量
    public bool hasPassedFront = false;//球穿过前门




    private void Awake()
    {
        // Starts the eight-second lifetime as soon as the ball exists, whether or not it is ever
        // kicked.
        StartCoroutine(SelfDestroy());
        thisR = gameObject.GetComponent<Rigidbody>();
        thisT = transform;
        isDead = false;
        isBoosted = false;
        hasPassedFront = false;//球穿过前门
    }



    private void OnEnable()
    {
        isActive = true;
        isDead = false;
    }
    public void KickStart(Vector3 force)
    {
        thisR.AddForce(force, ForceMode.Impulse);
        thisR.AddTorque(new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)) * Random.Range(-50, 50), ForceMode.Impulse);
    }



    public void ShootWithForceAndDir(float force, Vector3 direction, Vector3 HeadRotate)
    {

        // IsHitten is never reset here, so only the first call on a ball applies force.
        if (IsHitten == false)
        {
            IsHitten = true;
            // Zeroes sideways speed and keeps a reversed 60% of vertical and 30% of forward speed,
            // damping the incoming motion before the new impulse.
            thisR.velocity = new Vector3(0, -thisR.velocity.y * 0.6f, -thisR.velocity.z * 0.3f);
            thisR.angularVelocity = -thisR.angularVelocity * 0.6f;

            // Example: force 10 and direction (0, 1, 1) give an impulse of (0, 50, 40).
            thisR.AddForce(new Vector3(direction.x * (force * 2f + 40), direction.y * 5 * force, direction.z * (force * 2.5f + 15)), ForceMode.Impulse);


            // HeadRotate adds a small extra push, scaled by 0.03 on x and z and 0.005 on y.
            thisR.AddForce(new Vector3(HeadRotate.x * 0.03f, HeadRotate.y * 0.005f, HeadRotate.z * 0.03f), ForceMode.Impulse);


        }
    }


    private IEnumerator SelfDestroy()
    {
        yield return new WaitForSeconds(8.0f);
        Destroy(gameObject);
        // The shadow is a separate object and has to be destroyed along with the ball.
        Destroy(shadow);
    }


    public void ReduceForce()
    {
        thisR.velocity = thisR.velocity * 0.2f;
    }





    void OnCollisionEnter(Collision Other)
    {
        if (m_BallType == BallType.BombBall && isActive)
        {
            // Integer Random.Range excludes the upper bound, so this picks explosion_1 or
            // explosion_2.
            GameManger_garnodex.m_Instance.m_audioCtrl.PlaySoundWithVol("explosion_" + UnityEngine.Random.Range(1, 3), 1.0f);
            explosion = Instantiate(explosionPrefab, transform.position, transform.rotation) as GameObject;
            if (Other.collider.tag.Equals("StaticTarget") && isActive)
            {

                // A bomb damages a static target only when the ball is in front of it on z.
                if (transform.position.z < Other.collider.transform.position.z)
                {
                    staticTarget = Other.collider.GetComponent<StaticTarget>();
                    isActive = false;
                    staticTarget.Hit(transform.position);
                }
            }
            // A bomb spends itself on any collision, so the checks below are skipped except for
            // the balloon check.
            isActive = false;
            thisT.FindChild("prop_football_c").gameObject._SetActiveRecursively(false);
        }

        if (Other.collider.tag.Equals("StaticTarget") && isActive)
        {
            staticTarget = Other.collider.GetComponent<StaticTarget>();
            isActive = false;
            staticTarget.Hit(transform.position);
        }

        #region target
        //击中了守门员守门员的靶子~
        if (Other.collider.tag.Equals("GKBoard") && isActive == true)
        {
            targetBase = Other.collider.GetComponent<TargetBase>();
            isActive = false;
            targetBase.BeHit(isBoosted);
        }
        //击中了气球
        if (Other.collider.tag.Equals("balloon"))
        {
            targetBase = Other.collider.GetComponent<TargetBase>();
            if (targetBase.targetStatus == TargetBase.TargetStatus.Active)
            {
                targetBase.BeHit(false);
            }
        }
        if (Other.collider.tag.Equals("Target") && isActive == true)
        {
            targetBase = Other.collider.GetComponent<TargetBase>();
            if (targetBase.targetStatus == TargetBase.TargetStatus.Active)
            {
                if (m_BallType == BallType.ColorBall)
                {
                    // A color ball stays active for one more second, so it can hit further targets
                    // before DisableBall clears the flag.
                    Invoke("DisableBall", 1f);

                }
                else
                {
                    isActive = false;
                }
                targetBase.BeHit(isBoosted);
            }
        }
        #endregion

        if (Other.collider.tag.Equals("fakeGK") && isActive == true)
        {
            if (m_BallType == BallType.ColorBall)
            {
                targetBase = Other.collider.GetComponent<TargetBase>();
                if (targetBase.targetStatus == TargetBase.TargetStatus.Active)
                {
                    isActive = false;
                    targetBase.BeHit(isBoosted);
                }

            }
            else
            {
                GameManager.Instance.m_audioCtrl.PlaySoundWithVol("HitWood_" + UnityEngine.Random.Range(1, 3), 1.0f);
            }
        }


    }


    private void DisableBall()
    {
        isActive = false;
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag.Equals("Target"))
        {
            //如果射击位置比靶子靠前，才启动爆炸
            if (transform.position.z < Other.transform.position.z)
            {
                m_Target = Other.GetComponent<ShootTarget>();
                // Multiplying by -5 sends the ball back toward the shooter at five times its
                // speed.
                thisR.velocity = thisR.velocity * (-5f);
                m_Target.ExplodeThisTarget();
            }
        }
    }
}
