/*
 * A text-mesh letter sizes its box collider from its rendered bounds and fires bullets at random
 * 3.5 to 7 second intervals. Firing pauses while a collider named top overlaps it. Hit takes
 * hitpoints and may recolor the text, and touching the obstacles object ends the game.
 */
using UnityEngine;

[System.Serializable]
public class Letter : MonoBehaviour
{
	public int hitpoints;
	public int type;
	public GameObject prefab_bullet;
	public GameObject spawner_bullet;
	public GameObject top;
	private float fire_time;
	private float fire_interval;
	private bool fire;

	public Letter ()
	{
		hitpoints = 1;
		fire_interval = 3.5f;
		fire = true;
	}

	public virtual	void  Start ()
	{
		// Draws a per-letter first delay so letters don't fire in step.
		fire_interval = UnityEngine.Random.Range (3.5f, 7f);
		if (GetComponent<TextMesh>()) {
			// Text with any letter or digit gets a centred box twice as wide and 1.6 times as tall
			// as its bounds. Other text gets a wider, taller box shifted right by 0.15.
			if (System.Text.RegularExpressions.Regex.IsMatch (GetComponent<TextMesh>().text,  ".*?[a-zA-Z0-9].*?")) {
				Vector2 offset = GetComponent<BoxCollider2D>().offset;
				offset.x = 0;
				GetComponent<BoxCollider2D>().offset = offset;
				Vector2 size = GetComponent<BoxCollider2D>().size;
				size.x = GetComponent<Renderer>().bounds.size.x * 2;
				size.y = GetComponent<Renderer>().bounds.size.y * 1.6f;
				GetComponent<BoxCollider2D>().size = size;
			} else {	
				Vector2 offset = GetComponent<BoxCollider2D>().offset;
				offset.x = 0.15f;
				GetComponent<BoxCollider2D>().offset = offset;
				Vector2 size = GetComponent<BoxCollider2D>().size;
				size.x = GetComponent<Renderer>().bounds.size.x * 2.2f;
				size.y = GetComponent<Renderer>().bounds.size.y * 1.8f;
				GetComponent<BoxCollider2D>().size = size;
			}
		}
	}
	
	public virtual	void  Update ()
	{
		// Blank text never fires. When fire_time passes the interval, it resets, a new interval is
		// drawn and one shot is fired.
		if (GetComponent<TextMesh>()  &&  GetComponent<TextMesh>().text.Trim ()  !=  string.Empty  &&  fire == true) {
			if (fire_time > fire_interval) {
				fire_time = 0;
				fire_interval = UnityEngine.Random.Range (3.5f, 7f);
				Fire ();
			} else {
				fire_time += Time.deltaTime;
			}
		}
	}
	
	public virtual	void  Fire ()
	{
		Instantiate (prefab_bullet, spawner_bullet.transform.position, Quaternion.identity);
	}
	
	public virtual	void  Hit ()
	{
		GameObject.Find("player").GetComponent<ChallengeGame>().PlayHitSound();
		hitpoints--;
		// Type 1 returns with no color change, and types 2 and 3 recolor at one hitpoint left.
		// Type 4 recolors at two and at one, so starting at 3 it changes after each of its first
		// two hits; any other type only loses hitpoints.
		switch (type) {
			case 1:
				return;
			case 2:
				if (hitpoints == 1) {
					GetComponent<TextMesh>().color = new Color32(242, 242, 240, 255);
				}
				break;
			case 3:
				if (hitpoints == 1) {
					GetComponent<TextMesh>().color = new Color32(255, 255, 255, 255);
				}
				break;
			case 4:
				if (hitpoints == 2) {
					GetComponent<TextMesh>().color = new Color32(17, 174, 191, 255);
				}
				if (hitpoints == 1) {
					GetComponent<TextMesh>().color = new Color32(242, 242, 240, 255);
				}
				break;
			default:
			break;
		}
	}
	
	public virtual	void  OnTriggerStay2D (Collider2D collider)
	{
		// Firing stays off while top overlaps and resumes when it leaves.
		if (collider.name == "top") {
			fire = false;
		}
	}

	public virtual	void  OnTriggerExit2D (Collider2D collider)
	{
		if (collider.name == "top") {
			fire = true;
		}
	}

	public virtual	void  OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.name == "obstacles") {
			GameObject.Find("player").GetComponent<ChallengeGame>().GameOver();
		}
	}
}
