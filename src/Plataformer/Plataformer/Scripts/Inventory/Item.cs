/*
 * Asset describing an inventory item: its name, description, sprite and slot id.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Inventory/NewItem")]
public class Item : ScriptableObject
{
    public string itemName;
    public string description;
    public Sprite image;
    public int slotId;
}
