/*
 * Toggles pause on Escape: pausing saves Time.timeScale, sets it to 0 and frees the cursor, and
 * resuming restores the saved scale and relocks the cursor. isPaused is static, so it is shared by
 * all instances and readable without a reference. Update copies isPaused onto the menu object
 * every frame, so the menu follows the state whether a key or a button changed it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class PauseMenuBehaviour : MonoBehaviour
{
    float timeScale;

    [SerializeField] Texture2D cursorTexture;
    Vector2 cursorHotspot;

    public GameObject menu;
    public static bool isPaused { get; private set; }
    
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        cursorHotspot = Vector2.zero;
        Cursor.SetCursor(cursorTexture, cursorHotspot, CursorMode.ForceSoftware);
        isPaused = false;
        timeScale = Time.timeScale;
        // If the menu object starts active, isPaused starts true, so the first Escape or Resume
        // unpauses.
        if (menu != null) isPaused = menu.activeSelf;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void Resume()
    {
        if (isPaused)
        {
            Time.timeScale = timeScale;
            isPaused = false;
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    public void Pause()
    {
        if (!isPaused)
        {
            // The scale is saved at pause time, so a slowed scale such as one set by Focus comes
            // back on resume rather than 1.
            timeScale = Time.timeScale;
            Time.timeScale = 0f;
            isPaused = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public void ReturnToMainMenu()
    {
        // Resume runs first so timeScale is restored before the load; it locks the cursor, so the
        // lock state is set back to None afterwards.
        Resume();
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                Resume();
            }
            else Pause();
        }
        if (menu != null) menu.SetActive(isPaused);
    }

    public void ButtonOverlay(TMP_Text buttontext)
    {
        buttontext.color = new Color32(255, 212, 73, 255);
    }
    public void ButtonExitOverlay(TMP_Text buttontext)
    {
        buttontext.color = Color.black;
    }
}
