using UnityEngine;
using System.Collections.Generic;
using System;

public class MGTextField : MGBaseObject
{
	public static int defaultFontSize = 12;
	public static string defaultBitmapFont = string.Empty;
	public static Color? defaultColor = Color.white;
	public static Font defaultFont;
	
	public enum hAlign {
		left,
		center,
		right
	};
	
	public enum vAlign {
		top,
		center,
		bottom
	};
	
	private string _currentFontName = string.Empty;
	
	public TFType tfType;
	public UnityEngine.UI.Text uText;
	public Material uMaterial;
	
	public static Dictionary<int, Material> _fontColorMaterials = new Dictionary<int, Material>();
	private List<MGBitmapFontCharacter> _characterList = new List<MGBitmapFontCharacter>();
	public hAlign alignment = hAlign.left;
	public vAlign vertAlignment;
	public float fieldWidthLimit = 0; // set as 0 if you want it to be free-form
	private float _lineHeight = -1;
	
	private List<TFLine> _lines;
	private string _currentString = string.Empty;
	public List<string> displayLines = new List<string>();
	private float _xStack = 0;
	private float _yStack = 0;
	
	private MeshFilter _meshFilter;
	private Color? _currentColor;

	private Shader _currentShader = null;

	public static Dictionary<string, string> frontReplacements = new Dictionary<string, string>();
	public static Dictionary<string, string> replacements = new Dictionary<string, string>();

	////////////////////////////////////////
	// Write-on variables
	private bool _textWriteOnInProgress = false;
	private int _textWriteOnIndex = 0;
	private float _textWriteOnAlphaCurrent = 0;
	private float _textWriteOnAlphaSpeed = 0;
	private float _textWriteOnDelay = -1;
	private float _textWriteOnDelayCurrent = -1;
	private Color _textWriteOnColorBuffer;
	private MGSoundObj textWriteSound;

	////////////////////////////////////////
	// Blinking cursor
	private bool _showBlinkingCursor = false;
	private MGTextField _blinkingCursor;
	private float _blinkingTimer = 0;
	
	public Vector2 hPivot = Vector2.zero;
	public Vector2 vPivot = Vector2.zero;
	
	public float LineHeight { get { return _lineHeight; } }
	public bool textWriteInProgress { get { return _textWriteOnInProgress; } }
	
	public override void init()
	{
		base.init();
		_currentColor = defaultColor ?? Color.white;
	}
	
	private void setFontMaterial(Color inColor, Shader inShader = null)
	{
		switch(tfType){
		case TFType.bitmapString:
			// Option 1: Apply the default (mask render) shader. The thing here is, this one can not apply new colors to the font.
			//			Because the shader is pixel bound, not surface bound, you'd have to change the vertices' UV's to achieve this.
			if(_meshFilter != null){
				// check to see if a shader was specified as requested:
				if(inShader == null){
					// The first call with no shader falls back to the mask shader; after that the
					// last shader used is remembered, so setColor keeps a shader set earlier by
					// setShader.
					if(_currentShader == null){
						inShader = Shader.Find("Custom/MGBasic_VColor_TexAlphaMask");
					}else{
						inShader = _currentShader;
					}
				}
				
				_currentShader = inShader;
				
				// Check if this font/color combination has already been created;
				//	If so, pull it from the dictionary and use that reference instead
				int materialKey = Animator.StringToHash(_currentFontName + inColor.ToString() + inShader.name);

				// Entries are never removed, so each distinct font/colour/shader combination keeps
				// its Material for the lifetime of the dictionary.
				if(_fontColorMaterials.ContainsKey(materialKey)){
					_meshFilter.GetComponent<Renderer>().sharedMaterial = _fontColorMaterials[materialKey];
				}else {
					Material material = new Material(inShader);
					material.color = inColor;
					material.mainTexture = MGBitmapFontLoader.getAtlasTextureNamed(_currentFontName);
				
					// Apply the shared material to the mesh:
					_meshFilter.GetComponent<Renderer>().sharedMaterial = material;
					_fontColorMaterials.Add(materialKey, material);
				}
			}
		break;
			case TFType.uguitext:
			break;
		}
	}
	
	public void adjustCollider()
	{
		BoxCollider col = gameObject.GetComponent<BoxCollider>();
		if(col != null){
			// Centre offset assumes the mesh origin sits at the left edge for left alignment and
			// at the top for top alignment, so the box is shifted by half the width and half the
			// height to cover the text.
			Vector3 centerOffset = new Vector3(0.0f, 0.0f, 0.0f);
			if(alignment == hAlign.left){
				centerOffset.x += w2;
			}
			if(vertAlignment == vAlign.top){
				centerOffset.y -= h * 0.5f;
			}
			col.center = centerOffset;
			col.size = new Vector3(w, h, 1);
		}else {
			Debug.LogWarning("### adjustCollider( failed, collider is null");
		}
	}
	
	public string currentString
	{
		get { return _currentString; }
	}
	public void setColor(Color inColor)
	{
		_currentColor = inColor;

		switch(tfType){
		case TFType.bitmapString:
			if(GetComponent<Renderer>() != null){
				setFontMaterial(inColor);
			}else {
				Debug.LogError("### MGTextField.setColor failed, no MeshRender exists yet");
			}
		break;
		case TFType.uguitext:
			if(uText != null){
				uText.color = inColor;
				uText.material = uMaterial;
			}
		break;
		}
	}
	
	public Color currentColor
	{
		get { return (Color)_currentColor; }
	}
	
	public void setShader(Shader inShader)
	{
		setFontMaterial(_currentColor.Value, inShader);
	}
	
	public void setString(string inString)
	{
		// Identical strings are skipped entirely, so a colour or font change alone must go through
		// setColor or setBitmapString rather than this call.
		if(inString.Equals(_currentString)){
			return;
		}
		switch(tfType){
		case TFType.bitmapString:
			setBitmapString(inString);
			break;
		case TFType.uguitext:
			if(uText != null){
				_currentString = inString;
				uText.text = inString;
				uText.material = uMaterial;
			
				RectTransform rect = uText.GetComponent<RectTransform>();
				rect.sizeDelta = new Vector2(uText.preferredWidth, uText.preferredHeight);
				rect.pivot = new Vector2(hPivot.x, vPivot.y);
			
				// Rebuilding before reading preferred sizes makes _w and _h reflect the new text
				// in the same frame.
				uText.Rebuild(UnityEngine.UI.CanvasUpdate.PreRender);
			
				_w = uText.preferredWidth;
				_h = uText.preferredHeight;
			}else {
				Debug.LogError("@@@ error: uText is null");
			}
		break;
		}
	}
	
	public void setBitmapString(string inString, string inFont = "", Color? inColor = null)
	{
		setBitmapString(inString, alignment, vertAlignment, inFont, inColor);
	}
	
	// The principle of this function is that it creates a mesh based on the characters in the string recieved, using the dimensions specified within the bitmap font map
	public virtual void setBitmapString(string inString, hAlign inAlignment, vAlign inVertAlignment, string inFont = "", Color? inColor = null)
	{
		if(_meshFilter == null){
			_meshFilter = gameObject.AddComponent<MeshFilter>();
			gameObject.AddComponent<MeshRenderer>();
		}
		
		if(_characterList != null){
			_characterList.Clear();
		}
		
		bool alignmentChanged = (alignment != inAlignment) || (vertAlignment != inVertAlignment);
		alignment = inAlignment;
		vertAlignment = inVertAlignment;
		
		// Font falls back from the argument to the font last used, then to defaultBitmapFont; an
		// empty result aborts with no mesh change.
		if(inFont.Length < 1){
			inFont = _currentFontName;
		}
		
		if(inFont.Length < 1){
			inFont = defaultBitmapFont;
		}
		// If no font has been set by this point, return.
		if(inFont.Length < 1){
			Debug.LogError("### MGpriteString.setString() failed. No font specified and no default font set");
			return;
		}
		
		
		// check the value and state of inColor before continuing:
		if(!inColor.HasValue){
			if(_currentColor.HasValue){
				inColor = (Color)_currentColor;
			}else {
				inColor = defaultColor;
			}
		}
		
		// Don't redraw the string if all the variables are the same:
		if((_currentString == inString) && (_currentFontName == inFont) && inColor == _currentColor && !alignmentChanged){
			return;
		}
		
		_currentFontName = inFont;

		
		if(_meshFilter != null){
			if(_meshFilter.sharedMesh != null){
				_meshFilter.sharedMesh.Clear();
				// The old mesh is destroyed because each call builds a fresh Mesh; without this
				// every redraw would leave one behind.
				MonoBehaviour.Destroy(_meshFilter.sharedMesh);
			}
		}
		
		Mesh mesh = new Mesh();
		mesh.MarkDynamic();
		
		// create a new mesh object
		Vector3 localScaleBacup = transform.localScale;
		// Scale is forced to one while building and restored at the end, so bounds-based width
		// below is measured unscaled.
		transform.localScale = Vector3.one;
		
		// establish the font/bitmap text's color (the whole string has the same color)
		Color newColor = (Color)inColor;
		setColor(newColor);

		// Go through the list of replacements
		if(replacements.Count > 0){
			string keyVal;
			string replacementVal;
			
			foreach(KeyValuePair<string,string> entry in replacements){
				keyVal = entry.Key;
				replacementVal = entry.Value;
				
				inString = inString.Replace(keyVal, replacementVal);
			}
		}
		
		if(frontReplacements.Count > 0){
			string keyVal;
			string replacementVal;
			
			foreach(KeyValuePair<string,string> entry in frontReplacements){
				keyVal = entry.Key;
				replacementVal = entry.Value;
				
				// Only try to replace the unicode character if the string length is longer or equal to its length and also check if the character to be replaced actually exist in the string
				if((inString.Length >= keyVal.Length) && (inString.Substring(0, keyVal.Length) == keyVal)){
					inString = replacementVal + inString.Substring(keyVal.Length, inString.Length - keyVal.Length);
				}
			}
		}

		// Find out what the vertical height of this string will be in pixels.
		_lineHeight = MGBitmapFontLoader.GetLineHeight(inFont) * 1;
		if(_lineHeight == -1){
			Debug.LogError("String height could not be obtained for the font: " + inFont);
		}
		// Lines step down by a third of the font line height; e.g. line height 30 gives 9.9 units
		// between baselines.
		float lineSpacing = _lineHeight * 0.33f;
		
		// Height of "T" is the reference cap height for vertical alignment; the font must define
		// "T" or this throws.
		float charHeight = MGBitmapFontLoader.getSpriteForKeycode(Char.ConvertToUtf32("T", 0), inFont).h;
		
		// to begin, set the x and y stack to 0;
		_xStack = 0;
		// _yStack starts one line height up and each new line subtracts lineSpacing from it.
		_yStack = _lineHeight;

		// to begin, reset the _line gathering objects:
		if(_lines == null){
			_lines = new List<TFLine>();
		}
		else {
			_lines.Clear();
		}
		
		_currentString = inString;

		List<Vector3> allVertices = new List<Vector3>();
		List<Vector2> allUVs = new List<Vector2>();
		List<int> allTriangles = new List<int>();
		int currentLineStartingVertex = 0;
		int triangleStack = 0;
		int vertStack = 0;
		
		
		
		int key = -1;
		int previousKey = -1;
		string currentCharString;
		int charCounter = 0;
		
		// handle the creation of the current string/bitmap text in small sections, until it has been rendered all at once.
		TFLine currentLine = new TFLine();
		_lines.Add(currentLine);
		
		for(int i = 0; i < inString.Length; i++){
			currentCharString = inString[i].ToString();
			if(Char.IsHighSurrogate(inString[i]) && i + 1 < inString.Length && Char.IsLowSurrogate(inString[i+1])){
				currentCharString = inString.Substring(i, 2);
				i++;
			}
			
			// Capture the key for this character, as well as the one that came before it for the sake of kerning it properly:
			previousKey = key;
			key = Char.ConvertToUtf32(currentCharString, 0);
			
			// Check if the next character is a return, or newline:
			if(currentCharString == "\n"){
				// A leading newline is ignored, so text starting with "\n" does not get an empty
				// first line.
				if(i != 0){
					_xStack = 0;
					
					_yStack -= lineSpacing;
					charCounter = 0;
					
					currentLine = new TFLine();
					currentLine.vIndexStart = currentLineStartingVertex;
					
					_lines.Add(currentLine);
				}
				continue;
			}else if(currentCharString == " "){
				// A leading space is ignored; other spaces advance half the space glyph's xAdvance
				// and reset charCounter, marking a word boundary for wrapping.
				if(i != 0){
					// Advance the x stack for certain
					MGBitmapFontCharacter charObj2 = MGBitmapFontLoader.getSpriteForKeycode(key, inFont);
					_xStack += charObj2.xAdvance/2f;
					charCounter = 0;
				}
				continue;
			}
			
			// Check that this letter exists in our list of supported symbols:
			if((MGBitmapFontLoader.getSpriteForKeycode(key, inFont) == null)){
				// If there's no match, continue to the next character;
				continue;
			}
			
			// Obtain the current character's calculated sprite
			MGBitmapFontCharacter charObj = MGBitmapFontLoader.getSpriteForKeycode(key, inFont);
			
			if(charObj != null){
				
				// When the next glyph would pass fieldWidthLimit, the glyphs of the current word
				// (counted by charCounter) are moved to the start of a new line; a zero limit
				// disables wrapping.
				if(fieldWidthLimit > 0 && _xStack + charObj.w > fieldWidthLimit){
					_xStack = 0;
					previousKey = -1;
					
					_yStack -= lineSpacing;
					
					List<MGBitmapFontCharacter> tempChar = new List<MGBitmapFontCharacter>();
					List<Vector3> tempLineVertices = new List<Vector3>();
					if(charCounter >= 0){
						// Walks the word's glyphs from first to last: the vertex block of the t-th
						// last glyph sits 4*(t+1) vertices from the end of allVertices and is
						// rewritten in place at the new line's x and y.
						for(int t = charCounter - 1; t >= 0; t--){
							MGBitmapFontCharacter newChar = _characterList[_characterList.Count - (1+t)];
							for(int j = 0; j < 4; j++){
								int index = allVertices.Count - (4+(t*4)) + j;
								float newYStack = -newChar.h/2 - newChar.yOffset;
								allVertices[index] = newChar.getVertices()[j] + new Vector3(newChar.w/2+_xStack, _yStack+newYStack, 0); 
								tempLineVertices.Add(allVertices[index]);
								
								// One vertex is popped from the old line per rewritten vertex, so
								// the old line keeps only the glyphs before the word.
								currentLine.lineVertices.Remove(currentLine.lineVertices[currentLine.lineVertices.Count-1]);
							}
							currentLine.lineWidth -= newChar.xAdvance;
							_xStack += newChar.xAdvance;
						}
					}
					// shift the vertices
					// remove the string / chars from the previous line
					currentLine.vIndexEnd -= charCounter*4;
					currentLine.lineString = currentLine.lineString.Substring(0, currentLine.lineString.Length - charCounter);
					foreach(MGBitmapFontCharacter chr in tempChar){
						currentLine.lineWidth -= chr.w + 2;
						currentLine.lineChars.Remove(chr);
					}
					currentLine = new TFLine();
					currentLine.vIndexStart = currentLineStartingVertex-charCounter*4;
					// Set to -1 so the increment after this block leaves it at 0 for the glyph
					// that caused the wrap.
					charCounter = -1;
					
					_lines.Add(currentLine);
					currentLine.lineVertices.AddRange(tempLineVertices);
					currentLine.lineChars.AddRange(tempChar);
					
					foreach(MGBitmapFontCharacter chr in tempChar){
						currentLine.lineString += Char.ConvertFromUtf32(chr.keyCode);
					}
					
				}
				
				// Kerning uses the previous key, which is cleared on a wrap so no kerning is
				// applied across the line break.
				_xStack += MGBitmapFontLoader.GetKerning(inFont, previousKey, key) * 0.5f;
				
				_characterList.Add(charObj);
				currentLine.lineString += Char.ConvertFromUtf32(charObj.keyCode);
				currentLine.lineChars.Add(charObj);
				charCounter++;
				
				
				
				// the texture map for this font:
				
				#region character analysis
				// for each character obtained, add vertices for them to place onto the mesh
				// add the uv coordinates for each of those characters
				// make sure the index array is also set properly
				
				allUVs.AddRange(charObj.getUVs());
				
				// Quads are centred on their origin, so half the glyph size plus its offsets
				// places the top-left at the current pen position.
				float newYStack2 = -charObj.h/2 - charObj.yOffset;
				
				
				for(int j = 0; j < 4; j++){
					allVertices.Add(charObj.getVertices()[j] + new Vector3(charObj.w/2+_xStack, _yStack+newYStack2, 0));
					currentLine.lineVertices.Add(allVertices[allVertices.Count-1]);
				}
				for(int j = 0; j < 6; j++){
					// Triangle indices are offset by the running vertex count across all lines,
					// not per line, despite the variable's name.
					allTriangles.Add(MGBaseObject.spriteIndices[j] + currentLineStartingVertex);
				}
				currentLineStartingVertex += 4;
				triangleStack += 6;
				vertStack += 4;
				#endregion
				
				
				// Advance the x stack "requesting"/"computing" whether or not at this point, the current character will overlap accross the set boundries;
				//	this is useful for dynamic width fields, that may need a quick check on the width it'll be before it's actually setting the vertices dynamically;
				//	This way, it is possible to either set a limit to the width, and only request text up to a certain size (this also enables text to wrap to other lines)
				_xStack += charObj.xAdvance;
				
				currentLine.lineWidth = _xStack;
				currentLine.lineHeight = _lineHeight;
				currentLine.vIndexEnd = currentLineStartingVertex;
			}else {
				Debug.Log("No font character exists: " + currentCharString);
			}
		}
		
		// shift the geometry according to the specified string alignment:
		if(allVertices.Count > 0){
			switch(alignment){
				case hAlign.left:
				break;
				case hAlign.center:
					// Centre and right alignment rebuild allVertices from each line's own vertex
					// list, shifting by half or all of that line's width; this relies on
					// lineVertices matching allVertices order.
					allVertices.Clear();
					foreach(TFLine line in _lines){
						for(int i = 0; i < line.lineVertices.Count; i++){
							
							Vector3 newPosition = line.lineVertices[i];
							newPosition.x -= line.lineWidth * 0.5f;
							line.lineVertices[i] = newPosition;
							allVertices.Add(line.lineVertices[i]);
						}
					}
				break;
				case hAlign.right:
					allVertices.Clear();
					foreach(TFLine line in _lines){
						for(int i = 0; i < line.lineVertices.Count; i++){
							
							Vector3 newPosition = line.lineVertices[i];
							newPosition.x -= line.lineWidth;
							line.lineVertices[i] = newPosition;
							allVertices.Add(line.lineVertices[i]);
						}
					}
				break;
				default:
					Debug.Log("### WARNING: no string alignment specified ("+name+")");
				break;
			}
			
			switch(vertAlignment){
			case vAlign.top:
				for (int i = 0; i < allVertices.Count; i++){
					Vector3 vert = allVertices[i];
					vert.y -= charHeight;
					allVertices[i] = vert;
				}
			break;
			case vAlign.center:
				for (int i = 0; i < allVertices.Count; i++){
					Vector3 vert = allVertices[i];
					// Centre shifts up by half the extra lines' spacing and down by half a cap
					// height; e.g. 3 lines at spacing 10 and cap height 8 move everything up 10 -
					// 4 = 6.
					vert.y += lineSpacing * ((_lines.Count-1)*0.5f) - charHeight*0.5f;
					allVertices[i] = vert;
				}
			break;
			case vAlign.bottom:
				for (int i = 0; i < allVertices.Count; i++){
					Vector3 vert = allVertices[i];
					vert.y += lineSpacing * (_lines.Count-1);
					allVertices[i] = vert;
				}
			break;
			default:
				Debug.Log("### WARNING: no string alignment specified ("+name+")");
			break;
			}
			
			// Height is counted as cap height per line plus the gaps between lines; e.g. 2 lines,
			// spacing 10, cap 8: 1*2 + 2*8 = 18.
			_h = (_lines.Count-1) * (lineSpacing - charHeight) + _lines.Count * charHeight;
		}
		
		Vector3[] verticesObj = allVertices.ToArray();
		Vector2[] uvsObj = allUVs.ToArray();
		int[] indicesObj = allTriangles.ToArray();

		mesh.vertices = verticesObj;
		mesh.uv = uvsObj;
		mesh.triangles = indicesObj;

		_meshFilter.sharedMesh = mesh;
		
		
		_meshFilter.sharedMesh.RecalculateBounds();
		// Width comes from the mesh bounds, so it is the visual extent after alignment rather than
		// the pen advance.
		_w = _meshFilter.sharedMesh.bounds.size.x;

		transform.localScale = localScaleBacup;

		if(_showBlinkingCursor){
			if(allVertices == null || allVertices.Count < 4){
				PositionBlinkingCursor(Vector3.zero);
			}else{
				// Cursor goes 3 units right of the last vertex; its y moves by the line count
				// according to vertical alignment.
				PositionBlinkingCursor(new Vector3(allVertices[allVertices.Count-1].x+3, -(_lines.Count-1)*lineSpacing*(vertAlignment == vAlign.bottom ? -1 : (vertAlignment == vAlign.center ? 0.5f : 1)), 0));
			}
		}
	}
	
	public void setTextWriteOn()
	{
		setTextWriteOn(_textWriteOnAlphaSpeed, _textWriteOnDelay);
	}
	
	public void setTextWriteOn(float inSpeed, float delay = 0)
	{
		
		// In addition, give it a write-on approach (character slowly fades in):
		_textWriteOnInProgress = true;
		_textWriteOnIndex = 0;
		_textWriteOnDelay = _textWriteOnDelayCurrent = delay;
		_textWriteOnAlphaCurrent = 0;
		_textWriteOnAlphaSpeed = inSpeed;

		// Colour starts fully transparent white, so the whole mesh is hidden until Update fades it
		// in.
		_textWriteOnColorBuffer = new Color(1, 1, 1, 0);
		switch(tfType){
			case TFType.bitmapString:
			MGMeshUtil.setMeshColor(this, _textWriteOnColorBuffer);
			break;
			case TFType.uguitext:
				Debug.LogError("@@ implement");
			break;
		}
	}
	
	private float getTopVertexBorder(List<Vector3> vList)
	{
		float returnVal = -10000;
		for(int i = 0; i < vList.Count; i++){
			if(vList[i].y > returnVal){
				returnVal = vList[i].y;
			}
		}
		
		return returnVal;
	}
	
	private float getBottomVertexBorder(List<Vector3> vList)
	{
		float returnVal = 10000;
		for(int i = 0; i < vList.Count; i++){
			if(vList[i].y < returnVal){
				returnVal = vList[i].y;
			}
		}
		
		return returnVal;
	}
	
	private float getLeftVertexBorder(List<Vector3> vList)
	{
		float returnVal = 10000;
		for(int i = 0; i < vList.Count; i++){
			if(vList[i].x < returnVal){
				returnVal = vList[i].x;
			}
		}
		
		return returnVal;
	}
	
	private float getRightVertexBorder(List<Vector3> vList)
	{
		float returnVal = -10000;
		for(int i = 0; i < vList.Count; i++){
			if(vList[i].x > returnVal){
				returnVal = vList[i].x;
			}
		}
		
		return returnVal;
	}
	
	public override void Update()
	{
		base.Update();
		
		switch(tfType){
		case TFType.bitmapString:
			if(_textWriteOnInProgress && _meshFilter != null){
				// Write-on works on the mesh's colour array, so the mesh needs per-vertex colours
				// already set; an empty array ends the effect immediately.
				Color[] colors = _meshFilter.sharedMesh.colors;
				if(colors.Length > _textWriteOnIndex){
					// if there's any delay specified, count it down before beginning:
					if(_textWriteOnDelayCurrent > 0){
						// The start delay counts down with UI delta time while the fade itself
						// uses MGTime.deltaP.
						_textWriteOnDelayCurrent -= MGTime.deltaTimeUI;
					}else {
						_textWriteOnAlphaCurrent += _textWriteOnAlphaSpeed * MGTime.deltaP;
						if(_textWriteOnAlphaCurrent > 1){
							_textWriteOnAlphaCurrent = 1;
						}
						
						
						
						_textWriteOnColorBuffer.a = _textWriteOnAlphaCurrent;
						
						// Three colour entries at a time fade in until alpha reaches 1, then the
						// index moves on by three; the checks stop short of the last entry.
						if(colors.Length-1 > _textWriteOnIndex){
							colors[_textWriteOnIndex] = _textWriteOnColorBuffer;
						}
						if(colors.Length-1 > _textWriteOnIndex+1){
							colors[_textWriteOnIndex+1] = _textWriteOnColorBuffer;
						}
						if(colors.Length-1 > _textWriteOnIndex+2){
							colors[_textWriteOnIndex+2] = _textWriteOnColorBuffer;
						}
						
						if(_textWriteOnAlphaCurrent >= 1){
							_textWriteOnIndex += 3;
							_textWriteOnAlphaCurrent = 0;
						}
						
						_meshFilter.sharedMesh.colors = colors;
					}
				}else {
					// Once complete, set _textWriteOnInProgress boolean to false
					_textWriteOnInProgress = false;
					// Once finished, the whole mesh is set to the buffer colour, which is opaque
					// white by then.
					MGMeshUtil.setMeshColor(this, _textWriteOnColorBuffer);
				}
			}
			
			if(_showBlinkingCursor){
				// The timer runs at double speed and toggles on passing 1, so the cursor flips
				// every half second of UI time.
				_blinkingTimer += MGTime.deltaTimeUI * 2;
				if(_blinkingTimer > 1){
					_blinkingCursor.gameObject.SetActive(!_blinkingCursor.gameObject.activeSelf);
					_blinkingTimer--;
				}
			}
			break;
		case TFType.uguitext:
			break;
		}
	}
	
	public void SetBlinkingCursor(bool active)
	{
		switch(tfType){
		case TFType.bitmapString:
			_showBlinkingCursor = active;
			
			if(active){
				if(_blinkingCursor == null){
					_blinkingCursor = MGMenuSystem.instance.createBitmapText("_", MGTextField.hAlign.left, MGTextField.vAlign.center, _currentColor, _currentFontName);
					_blinkingCursor.transform.parent = transform;
					
					// Get the position from the string:
					if(_currentString == string.Empty){
						PositionBlinkingCursor(Vector3.zero);
					}else {
						// Setting empty and then the stored string forces a full rebuild, since
						// setString skips an unchanged string, and the rebuild positions the new
						// cursor.
						string storeString = _currentString;
						setString(string.Empty);
						setString(storeString);
					}
				}else {
					_blinkingCursor.gameObject.SetActive(true);
				}
				_blinkingTimer = 0;
			}else {
				if(_blinkingCursor != null){
					_blinkingCursor.gameObject.SetActive(false);
				}
			}
			break;
		case TFType.uguitext:
			break;
		}
	}
	
	public void PositionBlinkingCursor(Vector3 position)
	{
		switch(tfType){
		case TFType.bitmapString:
			// A zero position means an empty field, so the cursor is moved left by half its width;
			// a real position of exactly zero is treated the same way.
			if(position == Vector3.zero){
				position.x -= _blinkingCursor.w2;
			}
			_blinkingCursor.transform.localPosition = position;
			break;
		case TFType.uguitext:
			break;
		}
	}
}
