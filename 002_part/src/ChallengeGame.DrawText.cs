using UnityEngine;

public partial class ChallengeGame
{
	private float letter_top = 4f; // height of the first row
	private float letter_spacing = 0.7f; // distance between letters in a row
	private float line_spacing = 1f; // distance between rows

	///
	/// DRAW TEXT
	/// one letter per non-blank character of challenge_string, rows centred from the top down
	/// 

	public virtual void DrawText()
	{
		string challenge_string = PlayerPrefs.GetString("challenge_string");
		string[] eachline = challenge_string.Split("\n".ToCharArray());

		for(int i=0; i<letterobj.Length; i++)
		{
			if(letterobj[i])
				Destroy(letterobj[i]);
			letterobj[i] = null;
		}

		int count = 0;
		lines = 0;

		// a closing "\n" ends the last line, it does not start another
		for(int l=0; l<eachline.Length && count<letterobj.Length; l++)
		{
			if(l == eachline.Length - 1 && eachline[l] == string.Empty)
				break;

			float y = letter_top - l * line_spacing;
			float x = -(eachline[l].Length - 1) * letter_spacing / 2;

			for(int c=0; c<eachline[l].Length && count<letterobj.Length; c++)
			{
				string character = eachline[l][c].ToString();

				if(character.Trim() != string.Empty)
				{
					letterobj[count] = Instantiate(prefab_letter, new Vector3(x + c * letter_spacing, y, 0), Quaternion.identity);
					letterobj[count].GetComponent<TextMesh>().text = character;
					count++;
				}
			}
			lines++;
		}

		letterobj_x = 0;
		letterobj_y = letter_top;

		PlayerPrefs.SetInt("challenge_count",count);
		PlayerPrefs.SetString("challenge_data",WWW.EscapeURL(challenge_string));
	}
}
