using UnityEngine;

[System.Serializable]
public class Guard : MonoBehaviour
{
	public Guard ()
	{
	}

	public virtual	void  Awake ()
	{
		// Keeps this object alive across scene loads, so only one should exist per load.
		DontDestroyOnLoad (transform.gameObject);
	}

	public virtual	void  Start ()
	{
	}

	public virtual	void  Update ()
	{
	}
}
