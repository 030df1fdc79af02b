/*
 * Reads bitmap-font XML (page, common, char and kerning elements) from Resources, loads the
 * texture it names, and registers an MGFontSheet under the XML path in static dictionaries.
 * loadSheet turns each char element into an MGBitmapFontCharacter, precomputes its quad vertices
 * and UVs through MGSpriteData, and records line height, the spread of glyph y offsets and kerning
 * pairs on the sheet. Textures and materials are stored under the image name from the page
 * element, while glyph, kerning and line-height lookups take the XML path. All state is static and
 * shared, so loadSheet must run before any getter returns data.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class MGBitmapFontLoader
{
	//storage
	private static Dictionary<string,Texture> fontTextures = new Dictionary<string, Texture>();
	/// <summary>
	/// Keyed by the xmlPath given to loadSheet, not by the texture's image name.
	/// </summary>
	private static Dictionary<string,MGFontSheet> characterSprites = new Dictionary<string, MGFontSheet>();
	/// <summary>
	/// Keyed by the page file name up to its first dot, so two fonts on one texture replace each
	/// other's entry.
	/// </summary>
	private static Dictionary<string,Material> fontMaterials = new Dictionary<string, Material>();
	/// <summary>
	/// Looked up once on the first load and reused for every later sheet.
	/// </summary>
	private static Shader unlitShader = null;
	
	public static bool fontsLoadedInEditor = false;

	//helpers
	private static string texPath;
	
	/// <summary>
	/// The sheet is registered before the asset is read, so a missing asset leaves an empty sheet
	/// with LineHeight -1 under that path; loading the same xmlPath again logs an error and refills
	/// the existing sheet, replacing glyphs and kerning pairs that share ids.
	/// </summary>
	public static void loadSheet(string basePath, string xmlPath)
	{
		MGFontSheet	dict	=	null;
		
		if(!characterSprites.ContainsKey(xmlPath))
		{
			dict	=	new MGFontSheet();
			characterSprites.Add(xmlPath, dict);
		}	

		else
		{
			Debug.LogError("duplicate font name > already loaded font called: "+xmlPath);
			dict	=	characterSprites[xmlPath];
		}
		
		// The two parts are joined as they are, so basePath needs its own trailing slash: "Fonts/"
		// + "title" loads "Fonts/title".
		TextAsset inAsset = (TextAsset)Resources.Load(basePath + xmlPath, typeof(TextAsset));
		if(inAsset == null)
		{
			Debug.Log("failed to find asset: "+basePath+xmlPath);
			return;
		}		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(inAsset.ToString());

		// Only the first page element is read, so every glyph is taken from one texture; the text
		// before the first dot, e.g. "title.png" → "title", is both the Resources path of the
		// texture and the key for its material and texture.
		texPath = doc.GetElementsByTagName("page")[0].Attributes.GetNamedItem("file").Value;
		string imageName = texPath.Split('.')[0];

		Texture inTexture = Resources.Load(basePath + imageName, typeof(Texture)) as Texture;
		if(inTexture == null)
		{
			Debug.LogError("MGBitmapFontLoader > failed to load atlas texture (filename:"+imageName+") referenced in atlas XML: "+xmlPath);
			return;
		}
		inTexture.filterMode = FilterMode.Point;
		// The texture's own size is the default UV divisor; scaleW and scaleH from the common
		// element replace it when present.
		int texW = inTexture.width;
		int texH = inTexture.height;

		if(doc.GetElementsByTagName("common") != null)
		{
			if(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("scaleW") != null)
			{
				texW = int.Parse(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("scaleW").Value);
			}

			if(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("scaleH") != null)
			{ 
				texH = int.Parse(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("scaleH").Value);
			}
			
			if(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("lineHeight") != null)
			{ 
				// Read before the char loop because every glyph copies this value; without the
				// attribute the sheet keeps -1.
				dict.LineHeight = int.Parse(doc.GetElementsByTagName("common")[0].Attributes.GetNamedItem("lineHeight").Value);
			}
		}

		if(unlitShader == null)
		{
			unlitShader = Shader.Find("Custom/MGBasic_VColor_TexAlphaMask");
			if(unlitShader == null)
			{
				Debug.LogError("MGBitmapFontLoader > failed to find unlit shader (Custom/MGBasic_VColor_TexAlphaMask)");
			}
		}
		Material atlasMat = new Material(unlitShader);
		atlasMat.name = "atlas_"+xmlPath;
		atlasMat.SetTexture("_MainTex", inTexture);
		// Queue 4000 draws this material after those with lower queue values.
		atlasMat.renderQueue = 4000;
		fontMaterials[imageName] = atlasMat;

		fontTextures[imageName] = inTexture;

		XmlNodeList nodes = doc.GetElementsByTagName("char");
		List<MGBitmapFontCharacter> tempStorageArray = new List<MGBitmapFontCharacter>();
		// Starting at the extremes lets the first glyph set both; afterwards lowestY holds the
		// largest yOffset and mostUpY the smallest.
		float mostUpY = float.MaxValue;
		float lowestY = float.MinValue;
		foreach (XmlNode node in nodes)
		{
			MGBitmapFontCharacter character = new MGBitmapFontCharacter();
			character.isBitmapFontCharacter = true;

			int x = int.Parse(node.Attributes.GetNamedItem("x").Value);
			int y = int.Parse(node.Attributes.GetNamedItem("y").Value);
			int width = int.Parse(node.Attributes.GetNamedItem("width").Value);
			int height = int.Parse(node.Attributes.GetNamedItem("height").Value);
			int xoffset = int.Parse(node.Attributes.GetNamedItem("xoffset").Value);
			int yoffset = int.Parse(node.Attributes.GetNamedItem("yoffset").Value);
			int xadvance = int.Parse(node.Attributes.GetNamedItem("xadvance").Value);
			// The id attribute is the character's code point and becomes the key in the sheet.
			int keycode = int.Parse(node.Attributes.GetNamedItem("id").Value);
			
			// ConvertFromUtf32 throws for ids outside the Unicode range or inside the surrogate
			// range, which stops the load; id 65 gives "fontChar_A".
			string csName = "fontChar_" + System.Char.ConvertFromUtf32(keycode);
			
			character.initCharacterData (csName, width, height, x, y, xoffset, yoffset, xadvance, keycode);
			// Copies the sheet's line height, which is already final because the common element
			// was read first.
			character.lineHeight	=	dict.LineHeight;
			if(character.yOffset > lowestY)
			{
				lowestY		=	character.yOffset;
			}
			
			if(character.yOffset < mostUpY)
			{
				mostUpY		=	character.yOffset;
			}
			tempStorageArray.Add(character);
		}
		// Spread of glyph y offsets, e.g. offsets 2, 5 and 9 give 9 - 2 = 7.
		dict.CharacterHeightDifference = lowestY - mostUpY;

		// A second pass, because animation frames are looked up among all glyphs parsed in the
		// first pass.
		foreach(MGBitmapFontCharacter character in tempStorageArray)
		{
			// A name with f0001 after its first character marks the first frame of an animation;
			// the part before "_f0001" becomes its base name.
			int animTest = character.spriteName.IndexOf("f0001");
			bool isAnimation = animTest > 0;
				
			List<MGBitmapFontCharacter> frames = new List<MGBitmapFontCharacter>();
			
			if(isAnimation)
			{
				string[] charSplit = character.spriteName.Split(new string[]{"_f0001"}, System.StringSplitOptions.None);
				string charBase = charSplit[0];
				
				character.spriteName = charBase;
				frames = getSpriteDataArrayFromExistingArrayWithNamesMatching(charBase, tempStorageArray, character);
				// One slot for this glyph's own frame plus one for each matching frame.
				character.prepArraysWithNumFrames(frames.Count+1);
			}
			else
			{
				character.prepArraysWithNumFrames(1);
			}
			
			// Frame 1 comes from the glyph's own rectangle divided by texW and texH, so UVs follow
			// scaleW and scaleH when the common element gave them.
			character.createBaseRenderDataFromSourceSize(texW, texH);
			
			if(frames.Count > 0)
			{
				// Starts at 2 because frame 1 was filled just above.
				int frameNo = 2;
				foreach(MGBitmapFontCharacter inFront in frames)
				{
					if(character == inFront)
						continue;
					
					character.addRenderDataFromSourceWidth(texW, texH, frameNo++, inFront.w, inFront.h, inFront.ox, inFront.oy, 0, 0, 0, 0);
				}
				character.totalFrames = frames.Count + 1;
			}
			else
			{
				character.totalFrames = 1;
			}
			
			// Every glyph refers to texture 0 and to the single page image loaded above.
			character.texID = 0;
			character.atlasTexName = imageName;
			
			// The indexer overwrites any glyph already stored under the same id.
			dict[character.keyCode]	=	character;
		}
		
		{
			XmlNodeList nodes1  = doc.GetElementsByTagName("kerning");
			foreach(XmlNode node in nodes1)
			{
				// Each first/second pair is packed into one key by MGFontSheet; a pair repeated in
				// the XML keeps its last amount.
				dict.AddKerningPair(int.Parse(node.Attributes.GetNamedItem("first").Value),
									int.Parse(node.Attributes.GetNamedItem("second").Value),
									float.Parse(node.Attributes.GetNamedItem("amount").Value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}
    
    /// <summary>
    /// A candidate matches when the text before its first underscore has the same length as
    /// inStringMatch and contains it, which with equal lengths means the two are equal: base "run"
    /// matches "run_f0002" but not "runner_f0002" or "run" with no underscore. A base name that
    /// itself contains an underscore therefore never matches. inBaseExclude is skipped so the first
    /// frame is not counted twice, and matches keep the order of inArray.
    /// </summary>
    public static List<MGBitmapFontCharacter> getSpriteDataArrayFromExistingArrayWithNamesMatching(string inStringMatch, List<MGBitmapFontCharacter> inArray, MGBitmapFontCharacter inBaseExclude)
    {
		List<MGBitmapFontCharacter> returnMatchList = new List<MGBitmapFontCharacter>();
    	foreach(MGBitmapFontCharacter candidate in inArray)
		{
			if(candidate == inBaseExclude)
				continue;
			
			string sourceNameString = candidate.spriteName;
			var sourceNameStringSplit = sourceNameString.Split('_');
			
			if(sourceNameStringSplit.Length > 1)
			{
				string sourceNameBase = sourceNameStringSplit[0];
				if(sourceNameBase.Length == inStringMatch.Length)
				{
					if(sourceNameBase.IndexOf(inStringMatch) >= 0)
					{
						returnMatchList.Add(candidate);
					}
				}
			}
		}
		return returnMatchList;
    }

    /// <summary>
    /// Looked up by image name, not by xmlPath; logs and returns null when missing.
    /// </summary>
    public static Material getAtlasMaterialNamed(string inName)
    {
        if (fontMaterials.ContainsKey(inName))
        {
            return fontMaterials[inName];
        }

        Debug.Log("MGBitmapFontLoader > no material exists named: " + inName);
        return null;
    }

    /// <summary>
    /// ignoreWarning only suppresses the log line; the result is null either way.
    /// </summary>
    public static Texture getAtlasTextureNamed(string inName, bool ignoreWarning = false)
    {
        if (fontTextures.ContainsKey(inName))
        {
            return fontTextures[inName];
        }

        if (!ignoreWarning)
            Debug.Log("MGBitmapFontLoader > no texture exists named: " + inName);
        return null;
    }

    /// <summary>
    /// Two-level lookup: the sheet by xmlPath, then the glyph by code point; null, with a log line,
    /// if either is missing.
    /// </summary>
    public static MGBitmapFontCharacter getSpriteForKeycode(int inKeycode, string inFont)
    {
        if (!characterSprites.ContainsKey(inFont))
        {
            Debug.Log("MGBitmapFontLoader > no font exists named: " + inFont);
            return null;
        }

        if (!characterSprites[inFont].ContainsKey(inKeycode))
        {
            Debug.Log("MGBitmapFontLoader > no sprite exists for keycode: " + ((char)inKeycode).ToString());
            return null;
        }

        return characterSprites[inFont][inKeycode];
    }
    
    /// <summary>
    /// Returns -1 when no sheet is loaded under inFont, and 0 from the sheet for a pair with no
    /// kerning entry.
    /// </summary>
    public static float GetKerning(string inFont, int kc1, int kc2)
	{
		if (!characterSprites.ContainsKey(inFont))
        {
            Debug.Log("MGBitmapFontLoader > no font sheet exists for keycode: " + inFont);
            return -1;
        }
		
		return characterSprites[inFont].GetKerning(kc1,kc2);
	}
	
	/// <summary>
	/// Also returns -1 for a loaded sheet whose common element had no lineHeight attribute.
	/// </summary>
	public static float GetLineHeight(string inFont)
	{
		if (!characterSprites.ContainsKey(inFont))
        {
            Debug.Log("MGBitmapFontLoader > no font sheet exists for keycode: " + inFont);
            return -1;
        }
		
		return characterSprites[inFont].LineHeight;
	}
	
	/// <summary>
	/// The largest minus the smallest glyph yOffset that loadSheet recorded, or -1 when no sheet is
	/// loaded under inFont.
	/// </summary>
	public static float GetCharacterOffsetDifference(string inFont)
	{
		if (!characterSprites.ContainsKey(inFont))
	    {
	        Debug.Log("MGBitmapFontLoader > no font sheet exists for keycode: " + inFont);
	        return -1;
	    }
		
		return characterSprites[inFont].CharacterHeightDifference;
	}
}
