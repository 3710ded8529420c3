/*
 * Reads a tree of nested hashtables and lists by paths like "a>0>b", where '>' separates steps and
 * the step after a list is its integer index. The typed getters cast the result of one shared walk
 * and return null when the type differs, while IsObjectExist runs the same walk and reports a
 * missing step as false.
 */
using System.Collections;

public class XMLNode : Hashtable
{
	public XMLNode()
	{}
	
	public XMLNodeList GetNodeList(string path)
    {
        return this.GetObject(path) as XMLNodeList;
	}
	
	public XMLNode GetNode(string path)
	{
        return this.GetObject(path) as XMLNode;
    }
	
	public string GetValue(string path)
	{
        return this.GetObject(path) as string;
    }
	
	/// <summary>
	/// For "a&gt;0&gt;b", "a" yields a list, "0" picks its first node, and "b" is looked up there
	/// and returned.
	/// </summary>
	private object GetObject(string path)
	{
		string[] parts = path.Split('>');
		
		XMLNode XMLItem = this;
		XMLNodeList XMLItemList = null;
		
		// Set after a step hits a list, so the next step is parsed as an index.
		bool bNextPartListTree = false;
		
		for(int idx = 0; idx < parts.Length; idx++)
        {
            if (bNextPartListTree)
            {
                XMLItem = (XMLNode)XMLItemList[int.Parse(parts[idx])];
                bNextPartListTree = false;
            }
			else
			{
                object obj = XMLItem[parts[idx]];
                // A list keeps the walk going; any other value, including null for a missing key,
                // is returned at once.
                if (obj is ArrayList)
                {
                    XMLItemList = (XMLNodeList)obj;
                    bNextPartListTree = true;
                    continue;
                }
                else
                {
                    return obj;
                }
			}
		}
		
		// A path ending on a list returns the list, and one ending on an index returns that node.
		if(bNextPartListTree)
		{
			return XMLItemList;
		}
		else
		{
			return XMLItem; 
		}
	}

    public bool IsObjectExist(string path)
    {
        string[] parts = path.Split('>');

        XMLNode XMLItem = this;
        XMLNodeList XMLItemList = null;

        bool bNextPartListTree = false;

        for (int idx = 0; idx < parts.Length; idx++)
        {
            if (bNextPartListTree)
            {
                int i = int.Parse(parts[idx]);
                // An index past the end counts as absent instead of throwing.
                if (i < XMLItemList.Count)
                {
                    XMLItem = (XMLNode)XMLItemList[i];
                }
                else
                {
                    return false;
                }
                bNextPartListTree = false;
            }
            else
            {
                object obj = XMLItem[parts[idx]];
                if (obj == null)
                {
                    return false;
                }

                if (obj is ArrayList)
                {
                    XMLItemList = (XMLNodeList)obj;
                    bNextPartListTree = true;
                    continue;
                }
                else
                {
                    return true;
                }
            }
        }

        // Reached when the path ends on a list or on an indexed node that was found.
        return true;
    }
}
