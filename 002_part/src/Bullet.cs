/*
 * Moves a bullet by a fixed step every frame and settles its trigger contacts. The bullet is
 * destroyed on the end marker, obstacles, letters or the player, and a letter hit can count as a
 * kill.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour
{
	public float move_speed;

	public Bullet ()
	{
		move_speed = 0.1f;
	}

	public virtual	void  Start ()
	{
	}
	
	public virtual	void  Update ()
	{
		Vector3 position = transform.position;
		// Moves by move_speed each frame, not scaled by time; a negative value moves it downward.
		position.y += move_speed;
		transform.position = position;
	}
	
	public virtual	void  OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.name == "bullets_end") {
			Destroy (gameObject);
		}
		if (collider.tag == "obstacle") {
			Destroy (gameObject);
			// Only bullets on the bullet layer also remove the obstacle; any other bullet just
			// vanishes and plays the sound.
			if (LayerMask.LayerToName(gameObject.layer) == "bullet") {
				Destroy (collider.gameObject);
			}
			GameObject.Find("player").GetComponent<ChallengeGame>().PlayHitObstacleSound();
		}
		if (collider.tag == "letter" && collider.name != "top") {
			Destroy (gameObject);
			collider.gameObject.GetComponent<Letter>().Hit();
			// Hit has already taken one hitpoint, so a letter at 1 dies here: its top object moves
			// to the letter's spot before the letter is removed.
			if (collider.gameObject.GetComponent<Letter>().hitpoints == 0) {
				collider.gameObject.GetComponent<Letter>().top.transform.position = collider.gameObject.transform.position;
				Destroy (collider.gameObject, 0.05f);
				GameObject.Find("player").GetComponent<ChallengeGame>().Kill();
			}
		}
		if (collider.name == "player") {
			Destroy (gameObject);
		}
	}
}
