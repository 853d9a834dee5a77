/*
 * Lets a box be held by push and pull: Manipulation switches gravity, lifts the box and sets a
 * shader intensity.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour
{
    public Vector3 originalPos;
    public float timer;
    Rigidbody rb;
    public bool condition;
    PlayerController playerController;
    BoxCollider bc;
    public Color color;
    public int boxNumber;
    public bool useColor;
    Material mat;


    void Start()
    {
        originalPos = transform.position;
        rb = GetComponent<Rigidbody>();
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        bc = GetComponent<BoxCollider>();
        // Renderer.material returns this renderer's own material instance, so intensity changes
        // affect only this box.
        mat = GetComponent<Renderer>().material;
    }

    public void CheckPos()
    {
        originalPos = transform.position;
    }

    void Update()
    {

    }

    public void Manipulation(bool condition)
    {
        this.condition = condition;
        if (this.condition)
        {
            rb.useGravity = false;
            // Height is measured from originalPos, which Start captures and only CheckPos
            // refreshes, so repeated true calls keep the box at originalPos.y + 0.5 instead of
            // climbing.
            transform.position = new Vector3(transform.position.x, originalPos.y + 0.5f, transform.position.z);
            mat.SetFloat("_Intensity", 0.45f);
        }
        else
        {
            rb.useGravity = true;
            mat.SetFloat("_Intensity", 0f);
        }


    }
}
