/*
 * Returns a vector perpendicular to both the whale's rotation axis and this object's offset from
 * its rotation point, reversed when forward is false.
 */
using UnityEngine;

public class PerpendicularVector : MonoBehaviour
{
    public Vector3 WhalePerpendicular(bool forward)
    {
        WhaleBehaviour whale = GetComponent<WhaleBehaviour>();
        Vector3 perpendicular = Vector3.Cross(whale.rotationAxis, transform.position - whale.rotationPoint.transform.position);
        return forward ? perpendicular : -perpendicular;
    }
}
