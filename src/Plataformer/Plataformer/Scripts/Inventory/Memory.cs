/*
 * Collectible that adds its Item to the inventory and destroys itself on any collision. At Start
 * it removes itself if an item with the same asset name is already held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Memory : MonoBehaviour
{
    [SerializeField]
    private Item myMemory;

    [SerializeField]
    private Inventory inv;

    // Start is called before the first frame update
    void Start()
    {

        foreach(Item i in inv.inventory)
        {
            if(i.name == myMemory.name)
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {

        inv.inventory.Add(myMemory);
        Destroy(gameObject);
    }
}
