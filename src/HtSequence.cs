/*
 * Serializable inspector data for one sprite-sheet step: a sheet object, position offset, wait
 * time and color, plus two further object references and play and fold-out flags.
 */
using UnityEngine;

[System.Serializable]
public class HTSequence
{	
	[SerializeField]
	public GameObject spriteSheet;
	
	[SerializeField]
	public Vector3 offset;
	
	[SerializeField]
	public float waittingTime;
	
	[SerializeField]
	public Color color;
	
	[SerializeField]
	public GameObject spriteSheetRef;
	
	[SerializeField]
	public GameObject oldSpriteSheetRef;
	
	[SerializeField]
	public bool play;
	
	[SerializeField]
	public bool foldOut = true;
}
