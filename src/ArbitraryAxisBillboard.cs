/*
 * Turns this object about its parent's forward axis so it faces the main camera as closely as that
 * axis allows, and can fade the material's _TintColor alpha as the camera comes to look along the
 * axis. ChangeScale sets the scale relative to scaleOri and ChangeTexture swaps the main texture.
 */
using UnityEngine;

public class ArbitraryAxisBillboard : MonoBehaviour
{
    [SerializeField]
    Transform m_parent;
    public float originalAlpha = 0.7f;
    public float angletToScaleAlpha = 45f;
    public bool hasTintColor = true;
    public Vector3 scaleOri = new Vector3(1f,1f,1f);
    void Start()
    {
        if(m_parent == null)
        {
            m_parent = this.transform.parent;
        }

        

    }

    void LateUpdate()
    {
        if(Camera.main != null ){

            Vector3 u = Camera.main.transform.position - this.transform.position;
            // The two cross products strip the parent-forward part from the camera direction,
            // leaving its projection onto the plane perpendicular to that axis.
            Vector3 v = Vector3.Cross(m_parent.forward,u);
            u = Vector3.Cross(v,m_parent.forward);
            
            this.transform.LookAt(this.transform.position + u, -m_parent.forward);
            if(hasTintColor == false){return;}
            //get 角度
            float _angle = Vector3.Angle(Camera.main.transform.position - this.transform.position, this.transform.up) ;
            //set alpha
            if(this.GetComponent<Renderer>() != null)
            {
                Color _color0 = this.GetComponent<Renderer>().material.GetColor("_TintColor");
                float _alpha = 0f;

                if(_angle < angletToScaleAlpha)
                {
                    // Alpha rises linearly with the angle up to angletToScaleAlpha; with the
                    // defaults, 22.5 degrees gives 0.35.
                    _alpha= _angle/angletToScaleAlpha * originalAlpha;
                }else{
                    _alpha = originalAlpha;
                }
                
                if(_alpha != _color0.a)
                {
                    _color0.a = _alpha;
                    this.GetComponent<Renderer>().material.SetColor("_TintColor",_color0);
                }

            }

                       
        }
    }

    void ChangeScale(float _factor)
    {
        this.transform.localScale = scaleOri * _factor;
    }

    void ChangeTexture(Texture2D _texture)
    {
        this.GetComponent<Renderer>().material.mainTexture = _texture;
    }

   
    
}
