/*
 * Sits on the object whose children are the body segments. Touching Food applies the item's effect
 * and tells ItemDBManager the food is gone, and touching Wall destroys the head and ends the game.
 * Update adds or removes segment children until snakebody_nownumber matches the target
 * snakebody_number that PickableItem sets.
 */
using UnityEngine;
using UnityEngine.AI;

public class SnakePick : MonoBehaviour
{
    public static int snakebody_number = 0;
    public static int snakebody_nownumber = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Statics outlive a scene reload, so both counts are zeroed for the new snake.
        snakebody_number = 0;
        snakebody_nownumber = 0;
    }

    private void OnCollisionEnter(Collision collision)
    {
        PickableItem pickItem = collision.gameObject.GetComponent<PickableItem>();
        
        if (collision.gameObject.tag == "Food")
        {
            PickableItem.Instance.AddItem(pickItem.itemSO);
            Destroy(collision.gameObject);
            // Dropping the count and clearing the timer makes ItemDBManager spawn new food on the
            // next frame rather than wait for its 5-second removal.
            ItemDBManager.foodNumber--;
            ItemDBManager.timer = 0;
            return;
        }
        if (collision.gameObject.tag == "Wall") // 벽에 부딪히면 사라짐
        {
            Destroy(SnakeMove.Instance.snakehead.gameObject);
            Over();
        }
        
    }

    private void Over()
    {
        Time.timeScale = 0;
        GameOver.Instance.show();
    }

    private void Update()
    {
        if (snakebody_nownumber < snakebody_number)
        {
            // Adds the difference as children; going from 1 to 3 instantiates two segments.
            for (int i = snakebody_nownumber; i < snakebody_number; i++)
            {
                GameObject body = Instantiate(SnakeMove.Instance.snakebody, transform);
                body.transform.position = new Vector3(transform.GetChild(snakebody_nownumber).position.x, transform.position.y, transform.GetChild(snakebody_nownumber).position.z);
            }
            snakebody_nownumber = snakebody_number;
            return;
        }

        if (snakebody_nownumber > snakebody_number) // snakebody_nownumber가 snakebody_number보다 클 때
        {
            Destroy(transform.GetChild(snakebody_nownumber).gameObject);
            snakebody_nownumber = snakebody_number;
        }
    }
}
