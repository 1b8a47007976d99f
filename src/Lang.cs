using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Strings of one language read from an XML asset of the form
/// &lt;languages&gt;&lt;English&gt;&lt;string name="key"&gt;text&lt;/string&gt;...&lt;/English&gt;&lt;/languages&gt;.
/// English is loaded first, so a key a language leaves out keeps its English text.
/// </summary>
public class Lang {

	private Dictionary<string, string> strings = new Dictionary<string, string>();
	private string language = "English";

	public Lang(TextAsset asset, string language) {
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(asset.text);

		Read(xml.DocumentElement["English"]);
		XmlElement chosen = xml.DocumentElement[language];
		// A language missing from the asset stays English.
		if (chosen != null) {
			Read(chosen);
			this.language = language;
		}
	}

	private void Read(XmlElement element) {
		if (element == null) {
			return;
		}
		foreach (XmlNode node in element.SelectNodes("string")) {
			strings[node.Attributes["name"].Value] = node.InnerText;
		}
	}

	/// <summary>
	/// An unknown key is logged and returned as it is, so callers never get null.
	/// </summary>
	public string GetString(string key) {
		string text;
		if (strings.TryGetValue(key, out text)) {
			return text;
		}
		Debug.LogWarning("Lang: no string for " + key);
		return key;
	}

	/// <summary>
	/// The language whose strings are used: English when the asset lacks the asked one.
	/// </summary>
	public string Language {
		get { return language; }
	}
}
