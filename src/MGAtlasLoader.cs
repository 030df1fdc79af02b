/*
 * Loads sprite-atlas XML (a TextureAtlas element with SubTexture children) from Resources, creates
 * one material and texture per atlas image, and registers each sprite as an MGSpriteData with
 * precomputed quad vertices and UVs in static dictionaries keyed by sprite name. Names containing
 * _f0001 become animated sprites whose further frames are the other sprites with the same base
 * name. unloadSheet reads the same XML again to find the image name, releases the texture and
 * drops every sprite tied to it. All state is static and shared, so sprite names are global across
 * atlases and a second load of the same image is skipped.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class MGAtlasLoader
{
	//storage
	private static Dictionary<string,Texture> atlasTextures = new Dictionary<string, Texture>();
	/// <summary>
	/// Keyed by sprite name after folder prefixes are stripped, so names must be unique across
	/// every loaded atlas; a later load replaces an earlier sprite and logs a warning.
	/// </summary>
	private static Dictionary<string,MGSpriteData> templateSprites = new Dictionary<string, MGSpriteData>();
	/// <summary>
	/// Holding a key here is what marks an image as loaded for loadSheet and unloadSheet.
	/// </summary>
	private static Dictionary<string,Material> atlasMaterials = new Dictionary<string, Material>();
	private static Shader unlitShader = null;
	
	public static bool spritesLoadedInEditor = false;
	
	//helpers
	private static string texPath;
	
	/// <summary>
	/// Textures are kept; because loadSheet checks only atlasMaterials, a later load of the same
	/// atlas runs in full and replaces the stored texture.
	/// </summary>
	public static void clearExistingData()
	{
		templateSprites.Clear ();
		atlasMaterials.Clear ();
	}
	
	/// <summary>
	/// Returns only the sprites this call created: empty when the XML is missing or its image is
	/// already loaded. A non-zero manualTexWidth or manualTexHeight replaces the texture's size as
	/// the UV divisor; with manualTexWidth 1024 a sprite at x 256 gets u 0.25 instead of 0.5 on a
	/// 512-wide texture.
	/// </summary>
	public static List<MGSpriteData> loadSheet(string basePath, string xmlPath, Shader inCustomShader = null, int manualTexWidth = 0, int manualTexHeight = 0)
	{
		List<MGSpriteData> returnList = new List<MGSpriteData>();

		TextAsset inAsset = (TextAsset)Resources.Load(basePath + xmlPath, typeof(TextAsset));
		if(inAsset == null)
		{
			Debug.LogError("failed to find asset: "+xmlPath);
			return returnList;
		}		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(inAsset.ToString());

		// Only the first TextureAtlas element is read, and its imagePath up to the first dot is
		// both the texture's Resources path and the dictionary key.
		texPath = doc.GetElementsByTagName("TextureAtlas")[0].Attributes.GetNamedItem("imagePath").Value;
		string imageName = texPath.Split('.')[0];

		if(atlasMaterials == null)
			atlasMaterials = new Dictionary<string, Material>();
		
		if(atlasTextures == null)
			atlasTextures = new Dictionary<string, Texture>();
		
		if(unlitShader == null)
		{
			unlitShader = Shader.Find("Custom/MGBasic_VColor_TexAlphaMask");
		}
		
		// This check comes before the texture is loaded, so a repeat call costs one XML parse and
		// returns an empty list.
		if(atlasMaterials.ContainsKey(imageName))
		{
			return returnList;
		}

		Texture inTexture = Resources.Load(basePath + imageName, typeof(Texture)) as Texture;
		if(inTexture == null)
		{
			Debug.LogError("MGAtlasLoader > failed to load atlas texture (filename:"+imageName+") referenced in atlas XML: "+xmlPath);
			return returnList;
		}
		inTexture.filterMode = FilterMode.Point;

		// A custom shader takes effect only on the first load of an image, since later loads
		// return above.
		Shader shaderToUse = unlitShader;
		if(inCustomShader != null)
		{
			shaderToUse = inCustomShader;
		}

		Material atlasMat = new Material(shaderToUse);
		atlasMat.name = "atlas_"+inTexture;
		atlasMat.SetTexture("_MainTex", inTexture);
		atlasMaterials[imageName] = atlasMat;

		atlasTextures[imageName] = inTexture;

		XmlNodeList nodes = doc.GetElementsByTagName("SubTexture");
		List<MGSpriteData> parsedSprites = new List<MGSpriteData>();
		foreach (XmlNode node in nodes)
		{
			MGSpriteData spriteData = new MGSpriteData();

			string spriteName = node.Attributes.GetNamedItem("name").Value;
			// Folder prefixes are dropped, so "ui/buttons/ok" is stored as "ok".
			var slashSplit = spriteName.Split('/');
			if(slashSplit.Length > 1)
			{
				spriteName = slashSplit[slashSplit.Length-1];
			}
			

			int x = int.Parse(node.Attributes.GetNamedItem("x").Value);
			int y = int.Parse(node.Attributes.GetNamedItem("y").Value);
			int width = int.Parse(node.Attributes.GetNamedItem("width").Value);
			int height = int.Parse(node.Attributes.GetNamedItem("height").Value);
			// Trim values default to 0 when absent; fw of 0 later tells MGSpriteData to apply no
			// trim shift.
			int fx = 0;
			int fy = 0;
			int fw = 0;
			int fh = 0;
			
			if(node.Attributes.GetNamedItem("frameX") != null)
			{
				fx = int.Parse(node.Attributes.GetNamedItem("frameX").Value);
			}

			if(node.Attributes.GetNamedItem("frameY") != null)
			{
				fy = int.Parse(node.Attributes.GetNamedItem("frameY").Value);
			}

			if(node.Attributes.GetNamedItem("frameWidth") != null)
			{
				fw = int.Parse(node.Attributes.GetNamedItem("frameWidth").Value);
			}

			if(node.Attributes.GetNamedItem("frameHeight") != null)
			{
				fh = int.Parse(node.Attributes.GetNamedItem("frameHeight").Value);
			}
			
			spriteData.initData (spriteName, width, height, x, y, fw, fh, fx, fy);
			parsedSprites.Add(spriteData);
		}

		// A second pass, because an animation's frames are looked up among all sprites parsed
		// above.
		foreach(MGSpriteData spriteData in parsedSprites)
		{
			// Found after the first character, "_f0001" splits off the base name: "run_f0001"
			// becomes "run", and its frames are the sprites whose text before the first underscore
			// is exactly "run".
			int foundNum = spriteData.spriteName.IndexOf("f0001");
			bool isAnimation = foundNum > 0;
			
			List<MGSpriteData> frames = new List<MGSpriteData>();
			
			if(isAnimation)
			{
				var nameSplit = spriteData.spriteName.Split(new string[]{"_f0001"},StringSplitOptions.None);
				string baseName = nameSplit[0];
				
				spriteData.spriteName = baseName;
				// Frames come back in XML order, so frame numbers follow document order rather
				// than the numeric suffix.
				frames = getSpriteDataArrayFromExistingArrayWithNamesMatching(baseName, parsedSprites, spriteData);
				// One slot for this sprite's own frame plus one per matching sprite.
				spriteData.prepArraysWithNumFrames(frames.Count+1);
			}
			else
			{
				spriteData.prepArraysWithNumFrames(1);
			}
			
			int texW = inTexture.width;
			if(manualTexWidth != 0)
			{
				texW = manualTexWidth;
			}
			int texH = inTexture.height;
			if(manualTexHeight != 0)
			{
				texH = manualTexHeight;
			}
			// Frame 1 is this sprite's own rectangle and trim, divided by texW and texH.
			spriteData.createBaseRenderDataFromSourceSize(texW, texH);
			
			if(frames.Count > 0)
			{
				// Starts at 2 because frame 1 was filled just above.
				int frameNo = 2;
				foreach(MGSpriteData inFront in frames)
				{
					if(spriteData == inFront)
						continue;
					
					// Each frame keeps its own trim values and the same possibly overridden texW
					// and texH as frame 1.
					spriteData.addRenderDataFromSourceWidth(texW, texH, frameNo++, inFront.w, inFront.h, inFront.ox, inFront.oy, inFront.fw, inFront.fh, inFront.fx, inFront.fy);
				}
				spriteData.totalFrames = frames.Count + 1;
			}
			else
			{
				spriteData.totalFrames = 1;
			}
			
			spriteData.texID = 0;
			spriteData.atlasTexName = imageName;
			// Frame sprites such as "run_f0002" are also registered on their own under their full
			// names, while "run_f0001" is stored as "run".
			if(templateSprites.ContainsKey(spriteData.spriteName))
			{
				Debug.LogWarning("more than one sprite was loaded with the name: "+spriteData.spriteName+" newAtlas: "+texPath+" oldAtlas: "+templateSprites[spriteData.spriteName].atlasTexName);
			}
			templateSprites[spriteData.spriteName] = spriteData;
			returnList.Add(spriteData);
		}
		
		return returnList;		
	}
	
	/// <summary>
	/// Needs the same basePath and xmlPath as loadSheet, because the image name is not stored and
	/// has to be read from the XML again.
	/// </summary>
	public static void unloadSheet(string basePath, string xmlPath)
	{
		TextAsset inAsset = (TextAsset)Resources.Load(basePath + xmlPath, typeof(TextAsset));
		if(inAsset == null)
		{
			Debug.Log("failed to find asset: "+xmlPath);
			return;
		}		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(inAsset.ToString());

		texPath = doc.GetElementsByTagName("TextureAtlas")[0].Attributes.GetNamedItem("imagePath").Value;
		string imageName = texPath.Split('.')[0];

		if(!atlasMaterials.ContainsKey(imageName))
		{
			Debug.LogError("atlasMaterials does not contain key: "+imageName);
			return;
		}
		
		// Releases the texture through Resources before its entries are dropped.
		Resources.UnloadAsset(atlasTextures[imageName]);
		
		atlasMaterials[imageName] = null;
		atlasTextures[imageName] = null;
		atlasMaterials.Remove(imageName);
		atlasTextures.Remove(imageName);
		
		// Names are collected first because removing from a Dictionary while enumerating it
		// throws.
		List<string> templateSpritesToRemove = new List<string>();
		
		foreach(KeyValuePair<string, MGSpriteData> sprites in templateSprites)
		{
			if(sprites.Value.atlasTexName == imageName)
			{
				templateSpritesToRemove.Add(sprites.Value.spriteName);
			}
		}
		
		for(int i=0; i<templateSpritesToRemove.Count;i++)
		{
			templateSprites[templateSpritesToRemove[i]] = null;
			templateSprites.Remove(templateSpritesToRemove[i]);
		}
	}
    
    /// <summary>
    /// Same matching rule as the bitmap-font loader: the text before a candidate's first underscore
    /// must equal inStringMatch, and inBaseExclude is skipped.
    /// </summary>
    public static List<MGSpriteData> getSpriteDataArrayFromExistingArrayWithNamesMatching(string inStringMatch, List<MGSpriteData> inArray, MGSpriteData inBaseExclude)
    {
		List<MGSpriteData> returnMatchList = new List<MGSpriteData>();
    	foreach(MGSpriteData candidate in inArray)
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

    public static Material getAtlasMaterialNamed(string inName)
    {
        // A key that holds null also counts as missing.
        if (!atlasMaterials.ContainsKey(inName) || atlasMaterials[inName] == null)
        {
            Debug.LogWarning("MGAtlasLoader > no material exists named: " + inName);
            return null;
        }

        return atlasMaterials[inName];
    }

    public static Texture getAtlasTextureNamed(string inName)
    {
        if (!atlasTextures.ContainsKey(inName) || atlasTextures[inName] == null)
        {
            Debug.LogWarning("MGAtlasLoader > no texture exists named: " + inName);
            return null;
        }

        return atlasTextures[inName];
    }

    /// <summary>
    /// Unlike getSpriteNamed, this logs nothing when the name is missing.
    /// </summary>
    public static bool checkSpriteExists(string inName)
    {
        return templateSprites.ContainsKey(inName);
    }

    public static MGSpriteData getSpriteNamed(string inName)
    {
        if (!templateSprites.ContainsKey(inName))
        {
            Debug.LogWarning("MGAtlasLoader > no sprite exists named: " + inName);
            return null;
        }

        return templateSprites[inName];
    }
}
