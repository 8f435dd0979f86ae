/*
 * Serializable per-stat settings (type, icon, default value, two audio clips), editable in the
 * Inspector when embedded in another serialized object and exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public class StatSystem {

	[SerializeField]
	private Sprite icon;
	[SerializeField]
	private AudioClip getStatSound;
	[SerializeField]
	private AudioClip loseStatSound;
	[SerializeField]
	private StatTypes type = StatTypes.Happiness;
	/// <summary>
	/// Starts at 100 unless a serialized value overrides it.
	/// </summary>
	[SerializeField]
	private int defaultValue = 100;

	public StatTypes Type {
		get { return type; }
	}

	public Sprite Icon {
		get { return icon; }
	}

	public int DefaultValue {
		get { return defaultValue; }
	}

	public AudioClip GetStatSound {
		get { return getStatSound; }
	}

	public AudioClip LoseStatSound {
		get { return loseStatSound; }
	}
}
