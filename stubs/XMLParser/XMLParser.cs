// Stand-in for the XMLParser script (Unity plug-in): a lenient parser into Hashtable nodes ("@attr", "_text", "_name", a child list per name).
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class XMLParser
{
	static readonly Regex Token = new Regex(@"<!--.*?-->|<\?.*?\?>|<!\[CDATA\[(?<text>.*?)\]\]>|<![^>]*>|</\s*(?<close>[^\s>]+)\s*>|<(?<open>[^\s/>!?]+)(?<attrs>(?:\s*[^\s=/>]+\s*=\s*(?:""[^""]*""|'[^']*'|[^\s/>""']+))*)\s*(?<self>/?)>|(?<text>[^<]+|<)", RegexOptions.Singleline);
	static readonly Regex Attr = new Regex(@"([^\s=/>]+)\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s/>""']+))");

	public XMLNode Parse(string content)
	{
		XMLNode root = new XMLNode(), node = root;
		root["_text"] = "";
		Stack<XMLNode> parents = new Stack<XMLNode>();
		foreach (Match m in Token.Matches(content ?? ""))
		{
			if (m.Groups["open"].Success)
			{
				string name = m.Groups["open"].Value;
				XMLNode child = new XMLNode();
				child["_name"] = name;
				child["_text"] = "";
				foreach (Match a in Attr.Matches(m.Groups["attrs"].Value)) child["@" + a.Groups[1].Value] = a.Groups["v"].Value;
				XMLNodeList list = node[name] as XMLNodeList;
				if (list == null) node[name] = list = new XMLNodeList();
				list.Add(child);
				if (m.Groups["self"].Value == "") { parents.Push(node); node = child; }
			}
			else if (m.Groups["close"].Success) { if (parents.Count > 0) node = parents.Pop(); }
			else if (m.Groups["text"].Success) node["_text"] = (string)node["_text"] + m.Groups["text"].Value;
		}
		return root;
	}
}

public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string path) { return GetObject(path) as XMLNodeList; }
	public string GetValue(string path) { return GetObject(path) as string; }

	object GetObject(string path)
	{
		object current = this;
		foreach (string bit in path.Split('>'))
		{
			if (current is XMLNodeList) current = ((XMLNodeList)current)[int.Parse(bit)];
			else if (current is XMLNode) current = ((XMLNode)current)[bit];
			else return current;
		}
		return current;
	}
}

public class XMLNodeList : ArrayList
{
	public int length { get { return Count; } }
}
