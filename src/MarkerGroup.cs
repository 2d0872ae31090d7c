/*
 * Exposes this object's RectTransform, which RequireComponent guarantees exists, fetching it once
 * and reusing the cached reference afterward.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{

    private RectTransform _rectTransform;
    public RectTransform MarkerGroupRect
    {
        get
        {
            if (!_rectTransform)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

}
