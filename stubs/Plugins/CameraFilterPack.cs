// Stand-in for Camera Filter Pack image-effect components: they keep their settings and draw nothing; not the vendor's code.
using UnityEngine;

public class CameraFilterPack_Blur_Bloom : MonoBehaviour
{
    [Range(0, 1)] public float Glow = 0.5f;
}

public class CameraFilterPack_Color_Sepia : MonoBehaviour { }

public class CameraFilterPack_Colors_Adjust_ColorRGB : MonoBehaviour
{
    [Range(-1, 1)] public float Brightness;
}
