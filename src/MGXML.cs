using UnityEngine;
using System.Xml;
using System.Globalization;

// modified for script xml data
public class MGXML : object {

	/// <summary>
	/// float.Parse uses the invariant culture and throws on malformed text. Only a missing attribute falls
	/// back to defaultVal.
	/// </summary>
	public static float getFloatAttribute(XmlNode node, string attributeName, float defaultVal = -1f, bool ignoreWarning=false){
		if(node.Attributes.GetNamedItem(attributeName)!=null){
			return float.Parse(node.Attributes.GetNamedItem(attributeName).Value, CultureInfo.InvariantCulture);
		}else{
			if(!ignoreWarning){
				Debug.LogWarning("getFloatAttribute > could not find attribute: "+attributeName+" on "+node.Name);
			}
		}
		return defaultVal;
	}
	
	/// <summary>
	/// int.Parse throws on malformed or out-of-range text; only a missing attribute returns the
	/// default.
	/// </summary>
	public static int getIntAttribute(XmlNode node, string attributeName, int defaultVal = -1, bool ignoreWarning=false){
		if(node.Attributes.GetNamedItem(attributeName)!=null){
			return int.Parse(node.Attributes.GetNamedItem(attributeName).Value);
		}else{
			if(!ignoreWarning){
				Debug.LogWarning("getIntAttribute > could not find attribute: "+attributeName+" on "+node.Name);
			}
		}
		return defaultVal;
	}
	
	public static string getStringAttribute(XmlNode node, string attributeName, bool ignoreWarning=false){
		// These checks log and return an empty string for a null node or attribute collection.
		if(node==null){
			Debug.Log("node null while getting string attribute: "+attributeName);
			return string.Empty;
		}
		if(node.Attributes==null){
			Debug.Log("node.Attributes null while getting string attribute: "+attributeName);
			return string.Empty;
		}
		if(node.Attributes.GetNamedItem(attributeName)!=null){
			return node.Attributes.GetNamedItem(attributeName).Value;
		}else{
			if(!ignoreWarning){
				Debug.LogWarning("getStringAttribute > could not find attribute: "+attributeName+" on "+node.Name);
			}
		}
		return string.Empty;
	}
}
