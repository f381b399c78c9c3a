using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Notcie : MonoBehaviour
{
    Image _mImg;

    // Start is called before the first frame update
    void Start()
    {
        // Single-mode load replaces this scene; "02.Main" must be in Build Settings.
        SceneManager.LoadScene("02.Main");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
