using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Returns to the main scene on the Android back key or the back button.
/// </summary>
public class BackManager : MonoBehaviour
{
    public Service serviceObj;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Main");
        }
    }

    public void OnBackBtnClick()
    {
        // Called before reading UITypeAppear, which picks the menu scene; with any other value the
        // button does nothing.
        Modules.service.CallUIType();
        if (GlobalValue.UITypeAppear == 1)
        { 
        SceneManager.LoadScene("Main");
        }
        else if (GlobalValue.UITypeAppear == 2)
        {
            SceneManager.LoadScene("Main2");
        }
    }

}
