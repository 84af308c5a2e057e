/*
 * Title-screen handler: clicking the child button "LoginGame" loads the play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    private Button PlayButton;

    private void Awake()
    {
        PlayButton = transform.Find("LoginGame").GetComponent<Button>();
        PlayButton.onClick.AddListener(onLoginGameClick);
    }

    public void onLoginGameClick()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
