using UnityEngine;

/// <summary>
/// Sits on a score label and writes the score into it at once.
/// </summary>
public class CSHUDScoreScript : MonoBehaviour
{
	public void SetScore(int score)
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null)
		{
			label.text = score.ToString();
		}
	}
}
