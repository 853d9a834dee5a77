/*
 * Right and left arrows change Time.timeScale by one, and down resets it to 1; starting from 1,
 * two right presses give 3.
 */
using UnityEngine;

public class TimeControl : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Time.timeScale++;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Time.timeScale--;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Time.timeScale = 1;
        }
    }
}
