/*
 * Keeps food in play: each frame Update advances a static timer, spawns a random item from the
 * database at a random spot whenever the food count is zero, and removes the item once the timer
 * passes five seconds. SnakePick also lowers foodNumber and resets timer when the snake eats the
 * food, so both counters are shared static state.
 */
using UnityEngine;

public class ItemDBManager : MonoBehaviour
{
    public ItemSODB itemSODB;
    public static ItemDBManager Instance;
    private static GameObject food = null;
    public static int foodNumber = 0;
    public static float timer = 0;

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
            // Statics survive scene reloads, and the old scene's food went with it.
            foodNumber = 0;
            timer = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Past 5 seconds the current food is destroyed and the count drops, so the next frame
        // spawns a replacement.
        if (timer > 5)
        {
            FoodDestroy();
            return;
        }

        if (foodNumber == 0)
        {
            SpawnFoodRandomPosition();
            GetRandomItem();
            SpawnFood();
        }
    }

    private Vector3 SpawnFoodRandomPosition()
    {
        Vector3 origin = new Vector3(0, 0, 0);
        // Random.Range with int arguments excludes its maximum, so x and z are whole numbers from
        // -9 to 8; y is fixed at 0.2.
        Vector3 offset = new Vector3(Random.Range(-9, 9), 0.2f, Random.Range(-9, 9));
        return origin + offset;
    }

    public ItemSO GetRandomItem()
    {
        int itemIndex = Random.Range(0, itemSODB.itemlist.Count);
        return itemSODB.itemlist[itemIndex];
    }

    private void SpawnFood()
    {
        GetRandomItem();
        food = Instantiate(GetRandomItem().prefab, SpawnFoodRandomPosition(), Quaternion.identity);
        foodNumber++;
    }

    private void FoodDestroy()
    {
        Destroy(food);
        foodNumber--;
        timer = 0;
    }
}
