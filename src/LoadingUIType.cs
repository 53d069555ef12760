using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingUIType : MonoBehaviour 
{
	Service service;
	void Awake ()
	{
		service = GameObject.Find("Main Camera").GetComponent<Service>();
		service.CallUIType();
	}
	// Use this for initialization
	void Start () 
	{
		// Gives the service three seconds to set the UI type before it is read.
		Invoke("GotoNext",3.0f);
	}

	// Update is called once per frame
	void Update () {
	}
	void GotoNext()
	{
		// Only values 1 and 2 pick a scene; until the service sets one, this reads it again each
		// second.
		if(GlobalValue.UITypeAppear==1)
			SceneManager.LoadScene("Main");
		else if(GlobalValue.UITypeAppear==2)
			SceneManager.LoadScene("Main1");
		else
			Invoke("GotoNext",1.0f);
	}
}
