using System.Xml;

/// <summary>
/// Reads XML text into the XMLNode tree that XMLNode paths walk: each element becomes an XMLNode
/// added to the XMLNodeList kept under its tag in its parent, with its text under "_text" and each
/// attribute under "@" and its name.
/// </summary>
public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		
		XMLNode root = new XMLNode();
		AddElement(root, document.DocumentElement);
		return root;
	}
	
	private void AddElement(XMLNode parent, XmlElement element)
	{
		XMLNode node = new XMLNode();
		foreach (XmlAttribute attribute in element.Attributes)
		{
			node["@" + attribute.Name] = attribute.Value;
		}
		
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				AddElement(node, (XmlElement)child);
			}
			else if (child is XmlText || child is XmlCDataSection)
			{
				text += child.Value;
			}
		}
		node["_text"] = text;
		
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if (list == null)
		{
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Push(node);
	}
}
