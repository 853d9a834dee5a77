/*
 * Button handlers for a menu: Start shows an unlocked software cursor with the given texture, Play
 * loads build index 2 and hides and locks the cursor, Quit exits the application, and the two
 * overlay methods recolour a button label on pointer enter and exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenuBehaviour : MonoBehaviour
{
    [SerializeField] Texture2D cursorTexture;
    /// <summary>
    /// Never assigned, so the hotspot stays at the default zero vector.
    /// </summary>
    Vector2 cursorHotspot;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.SetCursor(cursorTexture, cursorHotspot, CursorMode.ForceSoftware);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void Play()
    {
        SceneManager.LoadScene(2);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void ButtonOverlay(TMP_Text buttontext)
    {
        buttontext.color = new Color32(255, 212, 73, 255);
    }
    public void ButtonExitOverlay(TMP_Text buttontext)
    {
        buttontext.color = Color.white;
    }
}
