/*
 * Pillarboxes a camera to a 2:1 aspect when the screen is wider, and keeps one shared black
 * background camera behind it to fill the side bars; SetCamera needs Awake to have run first.
 */
using UnityEngine;
using Welravia;

public class CameraAspectUtility : MonoBehaviour {

    private Camera cam;
    private static Camera backgroundCam;

    private float _wantedAspectRatio = 2.0f;

    
    void Awake()
    {
        cam = GetComponent<Camera>();
        if (!cam)
        {
            Debug.LogError("No camera available");
        }
    }

    public void SetCamera() {

        // Screen aspect ratios in VGA(4:3), WQVGA(5:3), WVGA(16:9), HD720(16:9), iPad(4:3), HD1080(16:9)
        float screenAspectRatio = (float)Screen.width / (float)Screen.height;

        if (screenAspectRatio > _wantedAspectRatio)
        {
            // Pillarbox
            float inset = 1 - _wantedAspectRatio / screenAspectRatio;
            cam.rect = new Rect(inset / 2, 0, 1 - inset, 1);
        }

        // Because this field is static, only the first call creates it. Depth int.MinValue makes
        // it render first, and culling mask 0 means it draws only its black clear.
        if (!backgroundCam)
        {
            backgroundCam = new GameObject("BackgroundCam", typeof(Camera)).GetComponent<Camera>();
            backgroundCam.depth = int.MinValue;
            backgroundCam.clearFlags = CameraClearFlags.SolidColor;
            backgroundCam.backgroundColor = Color.black;
            backgroundCam.cullingMask = 0;
            DontDestroyOnLoad(backgroundCam.gameObject);
        }
    }
}
