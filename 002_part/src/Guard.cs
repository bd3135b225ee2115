using UnityEngine;

[System.Serializable]
public class Guard : MonoBehaviour
{
	public Guard ()
	{
	}

	private static Guard guard;

	public virtual	void  Awake ()
	{
		// Keeps the first guard alive across scene loads; the copy that each reload brings is
		// destroyed, so only one exists.
		if(guard != null)
		{
			Destroy (gameObject);
			return;
		}
		guard = this;
		DontDestroyOnLoad (transform.gameObject);
	}

	public virtual	void  Start ()
	{
	}

	public virtual	void  Update ()
	{
	}
}
