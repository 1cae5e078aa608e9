using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The credit lines, by the identifier a CreditsLabel carries.
/// </summary>
public class Credits : MonoBehaviour {
	public static Credits Instance;

	Dictionary<string, string> lines = new Dictionary<string, string> {
		{ "Title",        "Credits" },
		{ "Design",       "Game Design" },
		{ "Programming",  "Programming" },
		{ "Art",          "Art and Animation" },
		{ "Music",        "Music and Sound" },
		{ "Writing",      "Story and Writing" },
		{ "Localization", "Localization" },
		{ "Testing",      "Testing" },
		{ "Thanks",       "Thank you for playing!" }
	};

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The text for the identifier, or null when there is none (the label keeps its own text).
	/// </summary>
	public string setLabelText(string _identifier)
	{
		string text;
		if(lines.TryGetValue(_identifier, out text))
		{
			return text;
		}
		return null;
	}
}
