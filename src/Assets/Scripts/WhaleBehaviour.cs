/*
 * Orbits the object around rotationPoint about rotationAxis at rotationSpeed degrees per second,
 * then turns it toward a point two units along the normalized vector from
 * pv.WhalePerpendicular(true), so its heading is reset after each orbit step.
 */
using UnityEngine;

public class WhaleBehaviour : MonoBehaviour
{
    public float rotationSpeed;

    public Vector3 rotationAxis;

    public GameObject rotationPoint;

    Vector3 perpendicular;

    [SerializeField]
    private PerpendicularVector pv;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(rotationPoint.transform.position, rotationAxis, rotationSpeed * Time.deltaTime);

        Vector3 lookDir = transform.position + pv.WhalePerpendicular(true).normalized * 2;

        transform.LookAt(lookDir);
    }
}
