/*
 * Player feedback component that plays a particle effect on demand and locks the cursor when it
 * starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class DamageFeedBack : MonoBehaviour
{
    [SerializeField] ParticleSystem ps;

    void Update()
    {
    }

    public void DamageFeedBackForPlayer() {
        ps.Play();
    }
    
    private void Start() {
        Cursor.lockState = CursorLockMode.Locked;
    }
}
