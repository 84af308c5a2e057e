/*
 * Attached to food objects; AddItem, called by SnakePick when the snake touches food, changes the
 * snake's target body length according to the eaten item's name.
 */
using UnityEngine;

public class PickableItem : MonoBehaviour
{
    public static PickableItem Instance;
    public ItemSO itemSO;
    

    // Start is called before the first frame update
    void Start()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
    }

    public void AddItem(ItemSO item)
    {
        // Capsule adds two segments, cube removes one but never below zero, spare adds one; any
        // other name leaves the length unchanged.
        if (item.name == "Food_Capsule")
        {
            SnakePick.snakebody_number += 2;
            return;
        }
        else if (item.name == "Food_Cube")
        {
            SnakePick.snakebody_number -= 1;
            if (SnakePick.snakebody_number < 0)
            {
                SnakePick.snakebody_number = 0;
            }
            return;
        }
        else if (item.name == "Food_Spare")
        {
            SnakePick.snakebody_number += 1;
            return;
        }
    }
}
