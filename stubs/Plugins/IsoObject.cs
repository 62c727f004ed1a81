// Stand-in for the isometric toolkit's IsoObject: an iso position (x, y, height) kept in step with the transform; not the vendor's code.
using UnityEngine;

public class IsoObject : MonoBehaviour
{
    [SerializeField] float height;

    // Iso (x, y, height) to world: x - y across, half of x + y plus the height up, x + y as depth.
    public static Vector3 isoProjection(Vector3 iso) => new Vector3(iso.x - iso.y, (iso.x + iso.y) * 0.5f + iso.z, iso.x + iso.y);

    // Read back from the transform, so moves made on the transform (path agents, tweens) show in the iso position.
    public Vector3 Position
    {
        get
        {
            var s = transform.position;
            float sum = 2 * (s.y - height);
            return new Vector3((s.x + sum) * 0.5f, (sum - s.x) * 0.5f, height);
        }
        set { height = value.z; transform.position = isoProjection(value); }
    }

    void LateUpdate()
    {
        var p = transform.position;
        float depth = isoProjection(Position).z;
        if (p.z != depth) transform.position = new Vector3(p.x, p.y, depth);
    }
}
