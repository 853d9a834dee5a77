/*
 * Inventory slot that shows its item's name and description in a shared information panel while
 * the pointer hovers over it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Item item;

    [HideInInspector]
    public Image imageComponent;

    private Image informationPanel;
    private Text infoText;

    // Start is called before the first frame update
    void Start()
    {
        imageComponent = GetComponent<Image>();
        // The panel and text are found by object name, so objects named Information Panel and
        // InfoText must exist when Start runs.
        informationPanel = GameObject.Find("Information Panel").GetComponent<Image>();
        infoText = GameObject.Find("InfoText").GetComponent<Text>();
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        informationPanel.color = new Color(1, 1, 1, 1);
        infoText.text = "You recall this memory by " + item.name + " where " + item.description;
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        // The panel is hidden by setting its alpha to 0 rather than by disabling it.
        informationPanel.color = new Color(1, 1, 1, 0);
        infoText.text = "";
    }
   
}
