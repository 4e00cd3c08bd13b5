// Stand-in for the third-party XMLParser / XMLNode scripts (global namespace), written from the
// game's calls; the parsing itself is done by System.Xml.
using System;
using System.Text;
using System.Xml;

/// <summary>Parses XML text that may hold several top-level elements side by side.</summary>
public class XMLParser
{
	/// <summary>
	/// Returns a virtual root node under which every top-level element of the text hangs. The text
	/// is wrapped in a synthetic root element so several top-level elements parse as one document.
	/// </summary>
	public XMLNode Parse(string content)
	{
		string body = content ?? string.Empty;
		if (body.Length > 0 && body[0] == '\uFEFF')
			body = body.Substring(1);
		string trimmed = body.TrimStart();
		if (trimmed.StartsWith("<?xml", StringComparison.Ordinal))
		{
			int end = trimmed.IndexOf("?>", StringComparison.Ordinal);
			body = end < 0 ? string.Empty : trimmed.Substring(end + 2);
		}
		XmlDocument document = new XmlDocument();
		document.LoadXml("<xmlparser-root>" + body + "</xmlparser-root>");
		return new XMLNode(document.DocumentElement);
	}
}

/// <summary>
/// One parsed element. GetValue walks a path of "tag>index" pairs ending in "@attribute" or
/// "_text"; children with the same tag form a list indexed from 0.
/// </summary>
public class XMLNode
{
	private readonly XmlElement element;

	internal XMLNode(XmlElement element)
	{
		this.element = element;
	}

	/// <summary>
	/// The attribute ("...>@name") or text ("...>_text", "" when the element has none) at the end of
	/// the path; null when an element or attribute on the way is missing.
	/// </summary>
	public string GetValue(string path)
	{
		if (path == null)
			return null;
		string[] parts = path.Split('>');
		XmlElement current = element;
		int i = 0;
		while (i < parts.Length)
		{
			string part = parts[i];
			if (part == "_text")
				return i == parts.Length - 1 ? TextOf(current) : null;
			if (part.StartsWith("@", StringComparison.Ordinal))
			{
				if (i != parts.Length - 1)
					return null;
				XmlAttribute attribute = current.Attributes[part.Substring(1)];
				return attribute == null ? null : attribute.Value;
			}
			if (i + 1 >= parts.Length)
				return null;
			int index;
			if (!int.TryParse(parts[i + 1], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out index))
				return null;
			current = ChildAt(current, part, index);
			if (current == null)
				return null;
			i += 2;
		}
		return null;
	}

	private static XmlElement ChildAt(XmlElement parent, string tag, int index)
	{
		if (index < 0)
			return null;
		int seen = 0;
		foreach (XmlNode child in parent.ChildNodes)
		{
			XmlElement childElement = child as XmlElement;
			if (childElement == null || childElement.Name != tag)
				continue;
			if (seen == index)
				return childElement;
			seen++;
		}
		return null;
	}

	private static string TextOf(XmlElement node)
	{
		StringBuilder sb = new StringBuilder();
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA || child.NodeType == XmlNodeType.SignificantWhitespace)
				sb.Append(child.Value);
		}
		return sb.ToString();
	}
}
