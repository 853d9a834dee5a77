/*
 * Holds one on/off flag; with inverse set, CheckInverse(true) stores false and CheckInverse(false)
 * stores true.
 */
using UnityEngine;

public class Triggers : MonoBehaviour
{
    public bool active;
    public bool inverse;
    public void CheckInverse(bool act)
    {
        if(inverse)
        {
            active = !act;
        }
        else
            active = act;
    }
}
