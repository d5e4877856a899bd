using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    private Button startButton;

    // Start is called before the first frame update
    void Start()
    {
        startButton = this.transform.Find("StartGameButton").GetComponent<Button>();
        startButton.onClick.AddListener(StartClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartClick()
    {
        // Saved level goes back to 0 before the scene loads, so the new game starts from the
        // beginning.
        PlayerPrefs.SetInt("level", 0);
        GameManager.Instance.LoadScene("Ceshi");
    }

    /// <summary>
    /// Returns null when nothing is at the path.
    /// </summary>
    public T LoadResources<T>(string path) where T: Object
    {
        Object source = Resources.Load<T>(path);
        if (source == null)
            return default;
        return (T)source;
    }
}
