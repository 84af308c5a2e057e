/*
 * Game-over panel kept as a single instance: Awake wires its two child buttons and hides the
 * panel, SnakePick shows it when the head hits a wall, and the buttons reload the play scene or
 * quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public static GameOver Instance;
    private Button RestartButton;
    private Button ExitButton;

    void Awake()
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
        // Children named "GameOver" and "Exit" must exist and carry a Button, otherwise Find
        // returns null and this line throws.
        RestartButton = transform.Find("GameOver").GetComponent<Button>();
        ExitButton = transform.Find("Exit").GetComponent<Button>();

        RestartButton.onClick.AddListener(RestartClick);
        ExitButton.onClick.AddListener(ExitButtonClick);

        Hide();
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    void RestartClick()
    {
        // Time.timeScale is still 0 from the game-over; SnakeMove.Start sets it back to 1 in the
        // reloaded scene.
        SceneManager.LoadScene("SampleScene");
    }

    void ExitButtonClick()
    {
        Application.Quit();
    }

    public void show()
    {
        gameObject.SetActive(true);
    }
}
