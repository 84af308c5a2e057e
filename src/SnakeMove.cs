/*
 * Moves the snake head and its body segments with NavMeshAgents. WASD picks a one-unit direction,
 * and each time the timer passes threshold the head is sent one step that way while every segment
 * is sent toward the one ahead of it. Child 0 follows the head's pre-step position and child i
 * follows child i-1, so the segments trace the head's path.
 */
using UnityEngine;
using UnityEngine.AI;

public class SnakeMove : MonoBehaviour
{
    public Vector3 up = new Vector3(0,0,1);
    public Vector3 down = new Vector3(0, 0, -1);
    public Vector3 right = new Vector3(1, 0, 0);
    public Vector3 left = new Vector3(-1, 0, 0);

    public NavMeshAgent snake;
    public GameObject snakebody;
    public GameObject snakehead;
    public Vector3 direction;

    private float timer = 0;
    public float threshold = 0;
    public static SnakeMove Instance;

    // Start is called before the first frame update
    private void Start()
    {
        // Undoes the time scale of 0 that SnakePick.Over sets at game over, so a reloaded scene
        // runs again.
        Time.timeScale = 1;
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        snake = GetComponent<NavMeshAgent>();
        direction = up;
    }

    // Update is called once per frame
    private void Update()
    {
        AgentMove();
    }

    private void AgentMove() // 방향 설정
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
            direction = up;
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            direction = down;
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            direction = left;
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            direction = right;
        }

        if (timer > threshold)
        {
            Vector3 headPosition = transform.position;
            snake.SetDestination(headPosition + direction);
            timer = 0;

            // Runs from snakebody_nownumber down to 1; with 3 segments, child 3 heads for child 2,
            // child 2 for child 1, and child 1 for child 0.
            for (int i = SnakePick.snakebody_nownumber; i > 0; i--)
            {
                transform.GetChild(i).GetComponent<NavMeshAgent>().SetDestination(transform.GetChild(i - 1).transform.position);
            }

            transform.GetChild(0).GetComponent<NavMeshAgent>().SetDestination(headPosition);
        }
        timer += Time.deltaTime;
        // Reset every frame so the agents' steering never leaves the parent turned.
        transform.rotation = Quaternion.identity; // 시작할 때 typhoon의 방향이 랜덤이어서 typhoon의 방향은 0으로 맞춤
        snakebody.GetComponent<Collider>().enabled = false; // snakebody의 collider가 꺼짐
    }
}
