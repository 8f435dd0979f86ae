/*
 * A ScriptableObject asset holding one character's sprite, name, name color and voice pitch
 * bounds, edited in the Inspector and read through get-only properties.
 */
using UnityEngine;

public class CharacterData : ScriptableObject {
	[SerializeField]
	private Sprite sprite;

	[SerializeField]
	private Color nameColor = Color.black;

	[SerializeField]
	private string characterName = string.Empty;

	/// <summary>
	/// Range limits each pitch bound to 0.3–5 only in the Inspector; both bounds start at 1.
	/// </summary>
	[SerializeField, Range(0.3f, 5f)]
	private float voicePitchMin = 1f;
	[SerializeField, Range(0.3f, 5f)]
	private float voicePitchMax = 1f;

	public Sprite Sprite {
		get { return sprite; }
	}

	public Color NameColor {
		get { return nameColor; }
	}

	public string CharacterName {
		get { return characterName; }
	}

	public float VoicePitchMin {
		get { return voicePitchMin; }
	}

	public float VoicePitchMax {
		get { return voicePitchMax; }
	}
}
