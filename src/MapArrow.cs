/*
 * Sets this object's RectTransform rotation, fetching and caching that RectTransform on first use.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{

    private RectTransform _arrowRect;
    public RectTransform ArrowRect
    {
        get
        {
            // Unity's null check also counts a destroyed component as missing, so the lookup
            // reruns.
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }
    }

    public void rotate(Quaternion quat)
    {
        ArrowRect.rotation = quat;
    }


}
