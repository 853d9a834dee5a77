/*
 * Asset that stores a list of Item assets, created from the Inventory menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "Inventory/NewInventory")]

public class Inventory : ScriptableObject
{
    public List<Item> inventory = new List<Item>();

}
