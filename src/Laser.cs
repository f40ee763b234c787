/*
 * Draws a laser beam with the attached LineRenderer from a start point to the first thing a ray
 * hits, or to MaxBeamLength when nothing is hit. It also places the impact and muzzle effects,
 * sizes an optional particle system to the beam, and can push the struck rigidbody. On enable it
 * casts once if OneShot is set. Otherwise Update casts every frame. When AnimateUV is on, Update
 * scrolls the texture offset each frame. A frame index cycles through BeamFrames when the texture
 * is swapped frame by frame.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Laser : MonoBehaviour
{
    public LayerMask layerMask;        //具體說明這條線和誰發生碰撞，當設定的圖層與物體一致開始發生碰撞

    /// <summary>
    /// When true the beam is cast only once, in OnEnable; when false Update recasts it every frame
    /// so it follows moving endpoints.
    /// </summary>
    public bool OneShot;

    public Texture[] BeamFrames;      //主要貼圖
    public float FrameStep;           //畫幀數
    public float beamScale;           //代表將貼圖放大與縮小
    public float MaxBeamLength;       //指雷射長度
    public bool AnimateUV;            //指的主要動畫總開關
    public float UVTime;              //執行動畫的整個時間
    public Transform rayImpact;       //光線撞到物體後的打擊效果圖
    public Transform rayMuzzle;       //光線起點的效果圖
    public float applyForce;          //施加的力量會變成從原本中心推出去
    public Transform fromPos;
    public Transform toPos;
    public Collider toCollider;
    public Collider fromCollider;
    protected LineRenderer lineRenderer; //繪製激光的線條元件
    protected RaycastHit hitPoint;       //射線碰撞到的點
    protected int frameNo;               //動畫貼圖的代號
    protected float beamLength;          //代表雷射長度
    protected float initialBeamOffset;   //代表動畫貼圖的開始偏移
    public ParticleSystem particleFollowLength;

    private void Awake()
    {
        this.lineRenderer = GetComponent<LineRenderer>(); //取得物體本身為主
        if (!this.AnimateUV && this.BeamFrames.Length > 0)
        {
            this.lineRenderer.material.mainTexture = this.BeamFrames[0]; //確認是否是動畫跑圖，如不是會確認圖片有直否取第一張當主要圖片
        }
        // The random start offset is added in Update so that several lasers enabled together do
        // not scroll their textures in step.
        this.initialBeamOffset = UnityEngine.Random.Range(0f, 5f);     //當使用動畫貼圖，起始偏移亂數(0~5隨意變換)
    }

    protected virtual void OnEnable()
    {
        // This moves the object to the world origin each time it is enabled; the ray still starts
        // at fromPos whenever that is assigned.
        this.transform.position = Vector3.zero;     //任何物體只要啟動物體
        if (this.OneShot)
        {
            this.Raycast();                         //設定碰撞點，碰撞點從自身開始到碰撞層層為止，都會繪製出雷射光束外加特效
        }
        if (this.BeamFrames.Length > 1)             //圖片是否超過一張圖並且使用動畫圖片
        {
            this.Animate();                         //開始執行動畫
        }
    }

    private void OnDisable()
    {
        if (particleFollowLength != null)
            particleFollowLength.Stop();
    }

    private void OnDespawned()
    {
        this.frameNo = 0;          //動畫圖片變換都是為0，當這個物體又啟動位置有變化也都是從0開始畫
    }

    //layerMask：指的是繪製射線時，射線要與哪一層物體碰撞到才繪製光芒和前置特效
    //hitPoint：取得射線碰撞到什麼樣的物體上
    //beamLength：雷射光束的長度
    //lineRenderer：取得線條繪製物件
    //toPos：雷射光束的目標位置
    //toCollider：目標的碰撞體，停用時結束雷射
    //fromPos：雷射光束的起點位置
    //fromCollider：起點的碰撞體，停用時結束雷射
    //MaxBeamLength：雷射光束最大長度
    //applyForce：當目標物體有物體元件Rigidbody，會將物體本身推出去
    //rayImpact：當碰撞到物體後，會出現前置特效
    //rayMuzzle：雷射光束起點的前置圖片
    //AddForceAtPosition：將物體向量施加(自身的正向量)以及推出力道，距離(目標物體打擊到的中心點)力量模式(瞬間改變速度)
    protected virtual void Raycast()
    {
        // Cleared first so that an early return below leaves no stale hit for ApplyForce or the
        // impact effect.
        this.hitPoint = default; //設定需碰撞的點

        // The direction runs from fromPos to toPos only when both are set; otherwise it falls back
        // to this object's forward axis.
        var rayDirection = toPos != null && fromPos != null ? (toPos.position - fromPos.position).normalized : transform.forward;          //找到光線要畫到什麼目標就會行進向量
        var ray = new Ray(fromPos != null ? fromPos.position : transform.position, rayDirection);

        // Both collider checks run before any cast. EndNow is sent to every component on this
        // GameObject, and none is required to handle it.
        if (toCollider != null && !toCollider.enabled)                    //確認是否有顯示不顯示特效
        {
            SendMessage("EndNow", SendMessageOptions.DontRequireReceiver); //傳遞訊息終止特效光芒
            return;
        }

        // The hit test after these checks tries toCollider alone first, which ignores layerMask;
        // only if that misses does it fall back to a physics raycast filtered by layerMask.
        if (fromCollider != null && !fromCollider.enabled)                //確認是否有顯示不顯示特效
        {
            SendMessage("EndNow", SendMessageOptions.DontRequireReceiver); //傳遞訊息終止特效光芒
            return;
        }

        //設定特效寛度為何，當目標有物體時，出現特效
        if ((toCollider != null && toCollider.Raycast(ray, out hitPoint, MaxBeamLength))
            || UnityEngine.Physics.Raycast(ray, out this.hitPoint, this.MaxBeamLength, layerMask))
        {
            // The length is measured from the ray origin, which is fromPos when set, so it matches
            // the drawn segment.
            this.beamLength = Vector3.Distance(ray.origin, this.hitPoint.point);           //設定特效範圍距離為何
            this.lineRenderer.SetPosition(0, fromPos != null ? fromPos.position : transform.position);   //設定線條從哪裡開始，從本體
            this.lineRenderer.SetPosition(1, this.hitPoint.point);      //設定線條到哪裡結束，到目標物體

            if (this.applyForce > 0f)
            {
                this.ApplyForce(this.applyForce);                       //施加力量，將物體往外推
            }

            if (this.rayImpact)                                         //目標物體出現效果
            {
                // The impact is pulled back 0.5 units along this object's forward axis, not along
                // the ray, so the two differ when fromPos and toPos set the direction.
                this.rayImpact.position = this.hitPoint.point - (base.transform.forward * 0.5f);                 //讓效果背對著物體本體
                this.rayImpact.forward = rayDirection;                                                           //特效朝向射線方向
            }
        }
        else if (fromPos != null)                     //當目標物體不存在特效繪製
        {
            // On a miss with a start point set, the full MaxBeamLength is drawn along the ray
            // direction and the impact sits at the far end.
            beamLength = MaxBeamLength;
            lineRenderer.SetPosition(0, fromPos.position);
            lineRenderer.SetPosition(1, fromPos.position + (rayDirection * beamLength));
            if (rayImpact)
            {
                rayImpact.position = fromPos.position + (rayDirection * beamLength);
            }
        }
        else                                          //雷射特效長度為何                           
        {
            beamLength = MaxBeamLength;
            // Only the end point is written here, as (0, 0, MaxBeamLength), and point 0 keeps
            // whatever value it already held.
            this.lineRenderer.SetPosition(1, new Vector3(0f, 0f, beamLength));
            if (rayImpact)                            //特效影片效果出現位置
            {
                rayImpact.position = transform.position + (transform.forward * beamLength);
            }
        }

        if (particleFollowLength != null)
        {
            var shapeModule = particleFollowLength.shape;
            // The particle shape length follows beamLength, so a hit at 12 units gives a 12-unit
            // emitter.
            shapeModule.length = beamLength;          //設定雷射特效長度用自身本體剪裁
        }
                                                      //起點特效
        if (this.rayMuzzle)
        {
            // The 0.1-unit forward nudge applies only when fromPos is null, because the
            // conditional binds before the addition.
            rayMuzzle.position = fromPos != null ? fromPos.position : transform.position + (transform.forward * 0.1f);   //出現在自身本體
            rayMuzzle.forward = rayDirection;                                                                          //和射線方向一樣
        }
    }

    /// <summary>
    /// Shows the current frame, then advances and wraps the index. With 3 frames the shown order is
    /// 0, 1, 2, 0 and so on.
    /// </summary>
    private void OnFrameStep()
    {
                                                            //主要圖片都是距離為0的位置進行貼圖的依序套入
        this.lineRenderer.material.mainTexture = this.BeamFrames[this.frameNo];    //張數的狀態
        this.frameNo++;                                                             //畫要+1
        if (this.frameNo == this.BeamFrames.Length)                                 //確認是否超過圖片張數
        {
            this.frameNo = 0;                                                       //重新開始畫第一張
        }
    }

    /// <summary>
    /// Shows frame 0 and leaves frameNo at 1, so the next OnFrameStep shows the second frame.
    /// </summary>
    private void Animate()
    {
        if (this.BeamFrames.Length > 1)             //確認是否圖片超過一張
        {
            this.frameNo = 0;                       //計算畫的計數從第0張開始畫
            this.lineRenderer.material.mainTexture = this.BeamFrames[this.frameNo];             //貼此圖片為主
            this.frameNo = 1;                        //將圖片內容變為第1張動畫圖
        }
    }

    /// <summary>
    /// Uses the hitPoint from the latest Raycast. VelocityChange adds force units of speed along
    /// this object's forward axis, whatever the body's mass.
    /// </summary>
    protected void ApplyForce(float force)          //施加向量力量，讓相對的物體本身往外推出
    {
        if (this.hitPoint.rigidbody != null)
        {
                                                     //AddForceAtPosition(施加向量,位置,模式)
            this.hitPoint.rigidbody.AddForceAtPosition(base.transform.forward * force, this.hitPoint.point, ForceMode.VelocityChange);
        }

    }

    protected virtual void Update()
    {
        if (this.AnimateUV)         //如果是動畫圖片
        {
                                    //更新物體與使用材質貼圖在自身的Offset中(換圖片)
            this.lineRenderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * this.UVTime + this.initialBeamOffset, 0f));
        }

        if (!OneShot)               //繪製雷射一直更方向與同步位置
            this.Raycast();

    }
}
