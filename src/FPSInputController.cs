using UnityEngine;

/// <summary>
/// Unity adds an FPSController automatically when this component is attached, so the lookup in
/// Awake finds one.
/// </summary>
[RequireComponent (typeof (FPSController))]
public class FPSInputController : MonoBehaviour {
    public GameObject FPSmain;
    GunHanddle gunHanddle;
    FPSController FPSmotor;

    public float TouchSensMult = 0.05f;

    public TouchScreenVal touchAim ;
    public TouchScreenVal touchShoot ;
    public TouchScreenVal touchZoom ;
    public TouchScreenVal touchJump;
    public Texture2D ImgButton;
    
    
    public float LastX=0,LastY=0;

    public float maxRotationY;
    public float minRotationY;
    public float maxRotationZ;
    public float minRotationZ;
    public float currentRotationY;
    public float currentRotationZ;
    float minY, maxY;
	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 60;
        // minY and maxY stay zero until Start runs.
        minY = -0.1f;
        maxY = 0.25f;
	}
    /// <summary>
    /// Awake runs before Start and caches the sibling components.
    /// </summary>
    void Awake() { 
        FPSmotor = GetComponent<FPSController>();
        // GunHanddle is not a required component, so gunHanddle can be null.
        gunHanddle = GetComponent<GunHanddle>();
    }
    // Update is called once per frame

    void Update () {

    }
}
