/*
 * Static entry point that returns whatever JSONNode.Parse makes of the given string.
 */
namespace SimpleJSON
{
    public static class JSON
    {
	    public static JSONNode Parse(string aJSON) {
		    return JSONNode.Parse(aJSON);
	    }
    }
}
