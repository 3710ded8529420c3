/*
 * A list of XML nodes used as a stack, where Push returns the new count.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
    public XMLNodeList()
        : base()
    {
    }
    
	public XMLNode Pop()
	{
		// Throws when the list is empty, because Count - 1 is then -1.
		XMLNode XMLItem = (XMLNode) this[Count - 1];
		this.Remove(XMLItem);
		
		return XMLItem;
	}
	
	public int Push(XMLNode item)
	{
		this.Add(item);
		return this.Count;
	}
}
