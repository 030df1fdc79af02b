/*
 * Base component for sprite-like scene objects. It wraps Unity's Transform in scalar accessors for
 * position, rotation in radians, scale, size and borders, and it builds or swaps a quad mesh from
 * MGSpriteData. Update plays frame animation by advancing a fractional frame counter and rewriting
 * the mesh's vertices and UVs whenever the whole frame changes. It can also count down a lifespan
 * before calling destruct. Child objects are created through the parent MGCoreSystem, then
 * reparented under this object and handed the same UI screen. destruct either returns the object
 * to its pool or destroys its children, its mesh and its GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MGBaseObject : MonoBehaviour {
   [HideInInspector]
   public float nval;
   /// <summary>
   /// Set through setParentSystem; every create* method below needs it and returns null without it.
   /// </summary>
   protected MGCoreSystem _parentSystem;
   protected MGUIScreenBase _uiScreen;
   /// <summary>
   /// Set together with isMemberOfObjectPool by setObjectPool; once that flag is set, destruct
   /// hands the object back to this pool instead of destroying it.
   /// </summary>
   protected MGObjectPool _objectPool;
   [HideInInspector]
   public bool isMemberOfObjectPool;
   /// <summary>
   /// Unscaled width; w multiplies it by localScale.x, so _w stays fixed when the object is scaled.
   /// </summary>
   protected float _w = 1;
   protected float _h = 1;
   /// <summary>
   /// Kept as a float; setCurrentFrame clamps to _totalFrames - 1, and Update compares the
   /// fractional _subFrame against it.
   /// </summary>
   protected float _totalFrames = 1;
   protected MeshFilter _spriteMeshFilter;
   protected MGSpriteData _spriteData;
   /// <summary>
   /// Fractional play position advanced by Update; _currentFrame is its floor and is the frame
   /// actually shown.
   /// </summary>
   protected float _subFrame;
   protected int _currentFrame;
   [HideInInspector]
   public bool autoDestruct;
   [HideInInspector]
   public float autoDestructLifespan;
   /// <summary>
   /// Frames advanced per MGTime.deltaP unit in Update; a negative rate plays backward and zero
   /// stops animation.
   /// </summary>
   private float _frameRate;
   [HideInInspector]
   public bool loopAnimation;
   [HideInInspector]
   public float baseX;
   [HideInInspector]
   public float baseY;
   [HideInInspector]
   public float baseZ;
   protected float _alpha = 1;
   [HideInInspector]
   public Vector3 velocity = Vector3.zero;
   protected float _angularVel;
   [HideInInspector]
   public bool clearMeshOnDestruct;
   public MGBaseObject title;
   [HideInInspector]
   public int objIndex = -1;
   [HideInInspector]
   public string soundUp = string.Empty;
   [HideInInspector]
   public string soundDown = string.Empty;
   /// <summary>
   /// Cached state for visible; the setter returns early when the value is unchanged, so it won't
   /// reapply to components enabled or disabled elsewhere.
   /// </summary>
   private bool _isRenderEnabled = true;
   public Vector3 baseScale = new Vector3( 1, 1, 1 );

   public virtual float angularVel{
      get{
         return _angularVel;
      }set{
         _angularVel = value;
      }
   }

   public virtual void init(){}

   /// <summary>
   /// Setting alpha recolors the mesh to white with that alpha, but only while spriteData is set;
   /// on font-character or dynamic-mesh objects only the field changes.
   /// </summary>
   public virtual float a {
      get {
         return _alpha;
      }
      set {
         _alpha = value;
         if( spriteData != null ){
            MGMeshUtil.setMeshColor( this, new Color( 1, 1, 1, _alpha ), false, true );
         }
      }
   }

   public virtual float vx {
      get {
         return velocity.x;
      }
      set {
         velocity.x = value;
      }
   }
   public virtual float vy {
      get {
         return velocity.y;
      }
      set {
         velocity.y = value;
      }
   }
   public virtual float vz {
      get {
         return velocity.z;
      }
      set {
         velocity.z = value;
      }
   }

   public virtual void secondaryInit(){}

   /// <summary>
   /// Rect centered on the world position, e.g. x=10, y=5, w=4, h=2 gives Rect(8, 4, 4, 2).
   /// </summary>
   public Rect spriteRect{
      get{
         return new Rect( x-(w2), y-(h2), w, h );
      }
   }

   /// <summary>
   /// Size is multiplied first and the resulting corner is then scaled, e.g. x=10, w=4, width
   /// multiplier 2, x multiplier 0.5 gives left (10-4)*0.5 = 3 and width 8.
   /// </summary>
   public Rect spriteRectAgumented( float inXMultiplier, float inYMultiplier, float inWidthMultiplier, float inHeightMultiplier ){
      return new Rect( (x-(w2*inWidthMultiplier))*inXMultiplier, (y-(h2*inHeightMultiplier))*inYMultiplier, w*inWidthMultiplier, h*inHeightMultiplier );
   }

   // Use this to return a Sprite or MovieClip to frame 0 (needed for MGBitmapDisplay to work, etc)
   public virtual void refresh(){
      // setCurrentFrame only rebuilds the mesh if the frame actually changes, so this has no mesh
      // effect when already on frame 0.
      setCurrentFrame( 0 );
   }

   ///////////
   // dynaMesh
   public MGSpriteData spriteData{
      get{
         return _spriteData;
      }
   }

   /// <summary>
   /// Logs when the component is absent but still returns null, so callers must check.
   /// </summary>
   public MGColorMesh getDynamicMeshObj(){
      MGColorMesh dynamicMeshObj = this.GetComponent<MGColorMesh>();
      if( dynamicMeshObj == null ){
         Debug.LogError( "no MGDynamicMesh exists" );
      }
      return dynamicMeshObj;
   }

   public void setParentSystem( MGCoreSystem inParentSystem ){
      _parentSystem = inParentSystem;
   }

   public void setObjectPool( MGObjectPool inObjectPool ){
      isMemberOfObjectPool = true;
      _objectPool = inObjectPool;
   }

   public void setUIScreen( MGUIScreenBase inUIScreen ){
      _uiScreen = inUIScreen;
   }

   /// <summary>
   /// Unity's SendMessage calls the named method on every component of this GameObject.
   /// </summary>
   public void methodInvoke<paramType>( string inMethodName, paramType inMethodParam ){
      SendMessage( inMethodName, inMethodParam );
   }

   /// <summary>
   /// Order matters: a pooled object returns right after deactivation, and nothing else here runs
   /// for it. Otherwise children are destructed first, the mesh asset is freed, and then the
   /// GameObject and this component are queued for Unity's end-of-frame destruction.
   /// </summary>
   public virtual void destruct(){
      ////////////
      // destroy pooling
      if( isMemberOfObjectPool == true ){
         _objectPool.deactivateObject( this );
         return;
      }

      // if no GameObject is attached, return
      if( this == null )
         return;

      // ----- destroy all child MGBaseObjects first -----
      
      // destroy each subChild in transform
      foreach( Transform child in transform ){
         // Each MGBaseObject on each direct child is destructed; deeper descendants are reached
         // through the recursion.
         MGBaseObject[] childMBBs = child.GetComponents<MGBaseObject>();
         if( childMBBs != null ){
            foreach( MGBaseObject eachMBB in childMBBs ){
               eachMBB.destruct();
            }
         }
      }
      // ----- clear and destroy mesh asset -----
      if( clearMeshOnDestruct == true ){
         MeshFilter meshFilt = this.gameObject.GetComponent<MeshFilter>();
         if( meshFilt != null ){
            // since this object created a NEW Mesh() when it's created, unload it now before destroying
            UnityEngine.Object.DestroyImmediate( meshFilt.sharedMesh, true );
         }
      }
      // ----- destroy Unity GameObject -----
      UnityEngine.Object.Destroy( this.gameObject );
      // ----- destroy MGBaseObject component -----
      UnityEngine.Object.Destroy( this );
   }

   ///////////////////////////////
   // ----- createChild family -----

   ////////
   // +text
   public virtual MGTextField createText( string inString, MGTextField.hAlign inHAlignment = MGTextField.hAlign.center,
         MGTextField.vAlign inVAlignment = MGTextField.vAlign.center, Color? inColor = null, Font inFont = null, int inSize = 0, float fieldWidthLimit = 0 ){
      // Every create* method follows this pattern: the parent system builds the object, it is
      // reparented under this transform with its world position kept, and it inherits this
      // object's UI screen.
      if( _parentSystem != null ){
         MGTextField outTF = _parentSystem.createText( inString, inHAlignment, inVAlignment, inColor, inFont, inSize, fieldWidthLimit );
         outTF.transform.SetParent( transform );
         outTF.setUIScreen( _uiScreen );
         return outTF;
      }else{
         Debug.LogError( "createFontCharacterFromKeycode() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   ////////
   // +fontChar
   public virtual MGFontCharacterSprite createFontCharacterFromKeycode( int keyCode, string inFont ){
      // Same delegate-and-reparent pattern for one glyph of the named bitmap font.
      if( _parentSystem != null ){
         MGFontCharacterSprite obj = _parentSystem.createFontCharacterFromKeycode( keyCode, inFont );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createFontCharacterFromKeycode() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   ////////
   // +generic sprite
   public virtual MGBaseObject createSprite( string inName ){
      // Untyped variant that returns the object as MGBaseObject.
      if( _parentSystem != null ){
         MGBaseObject obj = _parentSystem.createSprite(inName);
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createSprite() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   /// <summary>
   /// Typed variant, so callers get T without casting.
   /// </summary>
   public virtual T createSprite<T>( string inName ) where T:MGBaseObject{
      if( _parentSystem != null ){
         T obj = _parentSystem.createSprite<T>( inName );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createSprite() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   // createEmptyObj
   public virtual T createObj<T>( string inName ) where T:MGBaseObject{
      if( _parentSystem != null ){
         // Empty object of type T with no sprite mesh attached by this class.
         T obj = _parentSystem.createObj<T>( inName );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createObj() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   public virtual MGBaseObject createObj( Transform prefab ){
      if( _parentSystem != null ){
         // Instantiates from a prefab transform through the parent system.
         MGBaseObject obj = _parentSystem.createObj( prefab );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createObj() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;

   }

   public virtual T createObj<T>( Transform prefab ) where T:MGBaseObject{
      if( _parentSystem != null ){
         // Prefab variant that returns the created component as T.
         T obj =  _parentSystem.createObj<T>( prefab );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createObj() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   public virtual T createDynamicMesh<T>( string inName, Material inMaterial, int triangleCount = -1 ) where T:MGBaseObject{
      if( _parentSystem != null ){
         // Forwards the material and triangle count; -1 is passed through to the parent system
         // unchanged.
         T obj = _parentSystem.createDynamicMesh<T>( inName, inMaterial, triangleCount );
         obj.transform.parent = this.transform;
         obj.setUIScreen( _uiScreen );
         return obj;
      }else{
         Debug.LogError( "createDynamicMesh() on MGBaseObj instance (" + this + "). _parentSystem is null." );
      }
      return null;
   }

   /// <summary>
   /// Write-only. It toggles every MeshRenderer on this object and all descendants but leaves
   /// _isRenderEnabled untouched, so visible may then report a stale value.
   /// </summary>
   public bool visibleChildren{
      set{
         MeshRenderer[] renderers = this.GetComponentsInChildren<MeshRenderer>();
         foreach( MeshRenderer renderer in renderers ){
            if( value == true )
               renderer.enabled = true;
            else
               renderer.enabled = false;
         }
      }
   }

   /// <summary>
   /// Toggles this object's MeshRenderer, UI Text and BoxCollider together, then recurses into the
   /// first MGBaseObject found on each direct child.
   /// </summary>
   public virtual bool visible {
      get{ return _isRenderEnabled; }
      set{
         if( value == _isRenderEnabled ) return;
         _isRenderEnabled = value;
         // mesh renderer
         MeshRenderer renderer = (MeshRenderer) this.GetComponent(typeof(MeshRenderer));
         if( renderer ){ // "== null" might be a problem here.
            if( value == true )
               renderer.enabled = true;
            else
               renderer.enabled = false;
         }
         // UI.Text component
         Text txtComp = this.GetComponent<Text>();
         if( txtComp != null ){
            if( value == true )
               txtComp.enabled = true;
            else
               txtComp.enabled = false;
         }
         // collider (can't see in render, but never the less)
         BoxCollider boxColl = this.GetComponent<BoxCollider>();
         if( boxColl != null ){
            if( value == true )
               boxColl.enabled = true;
            else
               boxColl.enabled = false;
         }
         // children
         foreach( Transform child in transform ){
            MGBaseObject childMBB = child.GetComponent<MGBaseObject>();
            if( childMBB != null ){
               childMBB.visible = value;
            }
         }
      }
   }
   ///////////////////////
   // public vars
   public virtual float w {
      // Example: with localScale.x = 2, setting w = 10 stores _w = 5, and the getter returns 5*2 =
      // 10; a zero scale makes the division infinite.
      get{ return _w*transform.localScale.x; }
      // The setter stores value/scale, so the getter returns the value that was set.
      set{ _w = value/transform.localScale.x; }
   }
   public virtual float h {
      get{ return _h*transform.localScale.y; }
      // Same scaling rule as w, using localScale.y.
      set{ _h = value/transform.localScale.y; }
   }
   public virtual float w2 {
      // Half-width, used by spriteRect and the border properties to measure from the center.
      get{ return w*0.5f; }
   }

   public virtual float h2 {
      get{
         return h*0.5f;
      }
   }
   
   /// <summary>
   /// Reset helpers for local position, rotation and scale.
   /// </summary>
   public void LPZ(){transform.localPosition = Vector3.zero;}
   public void LRI(){transform.localRotation = Quaternion.identity;}
   public void LSO(){transform.localScale = Vector3.one;}
   
   /// <summary>
   /// Unscaled width as stored, unlike w.
   /// </summary>
   public virtual float baseW {
      get{
         return _w;
      }
   }
   
   public virtual float baseH {
      get{
         return _h;
      }
   }
   
   /// <summary>
   /// World-space position, unlike lx/ly/lz, which are relative to the parent.
   /// </summary>
   public float x {
      get{ return transform.position.x; }
      set{ transform.position = new Vector3(value, transform.position.y, transform.position.z); }
   }
   
   public float y {
      get{ return transform.position.y; }
      set{ transform.position = new Vector3(transform.position.x, value, transform.position.z); }
   }
   
   public float z {
      get{ return transform.position.z; }
      set{ transform.position = new Vector3(transform.position.x, transform.position.y, value); }
   }
   
   public float lx {
      get{ return transform.localPosition.x; }
      set{ transform.localPosition = new Vector3( value, transform.localPosition.y, transform.localPosition.z ); }
   }
   
   public float ly {
      get{ return transform.localPosition.y; }
      set{ transform.localPosition = new Vector3( transform.localPosition.x, value, transform.localPosition.z ); }
   }
   
   public float lz {
      get{ return transform.localPosition.z; }
      set{ transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, value ); }
   }
   
   public float rx{
      // Getter converts Unity's euler angles (0 to 360 degrees) to radians, so it returns 0 to 2π;
      // the setter takes radians and rebuilds the rotation from the other two current euler
      // angles.
      get{ return MathLib.degreesToRadians( transform.rotation.eulerAngles.x ); }
      set{ transform.rotation = Quaternion.Euler( new Vector3( MathLib.radiansToDegrees(value), transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z ) ); }
   }
   public float ry{
      get{ return MathLib.degreesToRadians( transform.rotation.eulerAngles.y ); }
      set{ transform.rotation = Quaternion.Euler( new Vector3( transform.rotation.eulerAngles.x, MathLib.radiansToDegrees(value), transform.rotation.eulerAngles.z ) ); }
   }
   public float rz{
      get{ return MathLib.degreesToRadians( transform.rotation.eulerAngles.z ); }
      set{ transform.rotation = Quaternion.Euler( new Vector3( transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, MathLib.radiansToDegrees(value) ) ); }
   }

   public float lrx{
      // Same radian conversion as rx, applied to localRotation.
      get{ return MathLib.degreesToRadians( transform.localRotation.eulerAngles.x ); }
      set{ transform.localRotation = Quaternion.Euler( new Vector3( MathLib.radiansToDegrees(value), transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z ) ); }
   }
   public float lry{
      get{ return MathLib.degreesToRadians( transform.localRotation.eulerAngles.y ); }
      set{ transform.localRotation = Quaternion.Euler( new Vector3( transform.localRotation.eulerAngles.x, MathLib.radiansToDegrees(value), transform.localRotation.eulerAngles.z ) ); }
   }
   public float lrz{
      get{ return MathLib.degreesToRadians( transform.localRotation.eulerAngles.z ); }
      set{ transform.localRotation = Quaternion.Euler( new Vector3( transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, MathLib.radiansToDegrees(value) ) ); }
   }
   
   public float s {
      // Getter reports only the z scale, while the setter writes the same value to all three axes.
      get{ return transform.localScale.z; }
      set{ transform.localScale = Vector3.one*value; }
   }
   public float sx {
      get{ return transform.localScale.x; }
      set{ transform.localScale = new Vector3( value, transform.localScale.y, transform.localScale.z ); }
   }
   public float sy {
      get{ return transform.localScale.y; }
      set{ transform.localScale = new Vector3( transform.localScale.x, value, transform.localScale.z ); }
   }
   public float sz {
      get{ return transform.localScale.z; }
      set{ transform.localScale = new Vector3( transform.localScale.x, transform.localScale.y, value ); }
   }
   /// <summary>
   /// Scale expressed in pixels: x and y are scale times base size and z is the raw scale. E.g.
   /// _w=4 and scale.x=2 give 8; setting 12 gives scale.x=3.
   /// </summary>
   public Vector3 pixelSize {
      get{
         Vector3 ret = transform.localScale;
         return new Vector3( ret.x*_w, transform.localScale.y*_h, transform.localScale.z );
      }
      set{ transform.localScale = new Vector3( value.x/_w, value.y/_h, value.z ); }
   }
   public float px {
      // Same pixel-size conversion for x alone; _w of zero makes the setter divide by zero.
      get{ return transform.localScale.x*_w; }
      set{ transform.localScale = new Vector3( value/_w, transform.localScale.y, transform.localScale.z ); }
   }
   public float py {
      get{ return transform.localScale.y*_h; }
      set{ transform.localScale = new Vector3( transform.localScale.x, value/_h, transform.localScale.z ); }
   }
   public float pz {
      get{ return transform.localScale.z; }
      set{ transform.localScale = new Vector3( transform.localScale.x, transform.localScale.y, value ); }
   }

   // ----- use borderBounds as oppose to numBounds since this works for Sprites, MovieClips, and possibly TF's -----
   public virtual float borderLeft{
      get{
         // World x minus half the scaled width, e.g. x=10, w=4 gives 8.
         return transform.position.x - w2;
      }
   }
   
   public virtual float lBorderLeft{
      get{
         // Same border measured from the local position, for comparisons within a parent.
         return transform.localPosition.x - w2;
      }
   }
   
   public virtual float borderRight{
      get{
         return transform.position.x + w2;
      }
   }

   public virtual float lBorderRight{
      get{
         return transform.localPosition.x + w2;
      }
   }
   
   public virtual float borderTop{
      // Top is y + h2 because y increases upward in world space.
      get{
         return transform.position.y + h2;
      }
   }

   public virtual float lBorderTop{
      get{
         return transform.localPosition.y + h2;
      }
   }
   
   public virtual float borderBottom{
      get{
         return transform.position.y - h2;
      }
   }

   public virtual float lBorderBottom{
      get{
         return transform.localPosition.y - h2;
      }
   }

   // ----- animation ----- //
   
   public float framerate{
      get{
         return _frameRate;
      }set{
         _frameRate = value;
      }
   }
   
   public int currentFrame{
      get {
         return _currentFrame;
      }
   }
   
   // interpolated frame
   public void setSubFrame( float inSubFrame ){
      // setCurrentFrame clamps and resets _subFrame to a whole number, so the fractional value is
      // written back afterward; e.g. 2.7 shows frame 2 and resumes from 2.7.
      setCurrentFrame( (int)Mathf.Floor( inSubFrame ) );
      _subFrame = inSubFrame;
   }
   
   public void setCurrentFrame( float inCurrentFrame ){
      // The cast truncates toward zero, e.g. 2.9 becomes frame 2.
      setCurrentFrame( (int)inCurrentFrame );
   }

   public void setCurrentFrame( int inCurrentFrame ){
      // Clamped to 0 .. _totalFrames-1, e.g. with 5 frames, 7 becomes 4 and -1 becomes 0.
      if( inCurrentFrame < 0 )
         inCurrentFrame = 0;
      if( inCurrentFrame > _totalFrames - 1 )
         inCurrentFrame = (int)_totalFrames - 1;
      // The mesh is only rewritten when the frame changes, avoiding vertex and UV uploads on
      // repeated sets.
      bool shouldUpdateSpriteFrame = _currentFrame != inCurrentFrame;
      _currentFrame = inCurrentFrame;
      _subFrame = _currentFrame;
      if( shouldUpdateSpriteFrame ){
         // update animating sprite
         updateSpriteFrame();
      }
   }
   
   /// <summary>
   /// Rewrites vertices and UVs of the shared mesh in place, so every filter referencing that mesh
   /// shows the new frame.
   /// </summary>
   private void updateSpriteFrame(){
      if( _spriteData != null ){
         
         Mesh mesh = _spriteMeshFilter.sharedMesh;
         if( mesh != null ){
            
            mesh.vertices = _spriteData.getVertices( _currentFrame );
            mesh.uv = _spriteData.getUVs( _currentFrame );
            _spriteMeshFilter.sharedMesh = mesh;
            
         }
      }
   }
      
   public float totalFrames {
      get{
         return _totalFrames;
      }
   }

   
   ////////////
   //material
   private static int[] staticIndices = new int[]{0,1,2,1,3,2};
   /// <summary>
   /// Two triangles over the four quad vertices: 0-1-2 and 1-3-2.
   /// </summary>
   public static int[] spriteIndices = new int[]{0,1,2,1,3,2};
   
   /// <summary>
   /// Builds a single quad showing a RenderTexture through a new material made from the named
   /// shader. A missing shader is logged but setup continues. _totalFrames is left as it was.
   /// </summary>
   public void initFromRTInstance( MGSpriteData rttSD, RenderTexture inRTInstance, string shader ){
      
      clearMeshOnDestruct = true;
      
      // set up geometry
      _spriteMeshFilter = gameObject.AddComponent<MeshFilter>();
      // A freshly added MeshFilter has no mesh, so one is created here and freed by destruct via
      // clearMeshOnDestruct.
      if( _spriteMeshFilter.sharedMesh == null ){
         _spriteMeshFilter.sharedMesh = new Mesh();
      }
      Mesh mesh = _spriteMeshFilter.sharedMesh;
      mesh.vertices = rttSD.getVertices( 0 );
      mesh.triangles = spriteIndices;
      mesh.uv = rttSD.getUVs( 0 );
      mesh.RecalculateNormals();
      mesh.RecalculateBounds();

      // set up material
      MeshRenderer renderComponent = gameObject.AddComponent<MeshRenderer>();
      Shader shaderInstance = Shader.Find( shader );
      if( !shaderInstance ){
         Debug.LogError( "MGBaseObject > initFromRTInstance - can't find shader: " + shader );
      }
      Material matInstance = new Material( shaderInstance );
      matInstance.name = "rtt" + inRTInstance.name;
      matInstance.SetTexture("_MainTex", inRTInstance );
      renderComponent.sharedMaterial = matInstance;
      
      //
      w = gameObject.GetComponent<Renderer>().bounds.size.x;
      h = gameObject.GetComponent<Renderer>().bounds.size.y;
      // Assigned last, so the a setter cannot recolor the mesh before it is built.
      _spriteData = rttSD;
   }
   
   /// <summary>
   /// Null data returns before any component is added. Otherwise it adds a MeshFilter with a new
   /// quad mesh showing frame 0, then a MeshRenderer with the atlas material, and takes w/h from
   /// the rendered bounds.
   /// </summary>
   public virtual void createSpriteData( MGSpriteData inSprite ){
      // do initial sprite/mesh/frame setup
      if( inSprite == null ){ return; }
      
      clearMeshOnDestruct = true;
      
      _spriteMeshFilter = gameObject.AddComponent<MeshFilter>();
      if( _spriteMeshFilter.sharedMesh == null ){
         _spriteMeshFilter.sharedMesh = new Mesh();
         // Named after the sprite so the mesh can be identified in profiling or the scene.
         _spriteMeshFilter.sharedMesh.name = "m_" + inSprite.spriteName;
      }
      Mesh mesh = _spriteMeshFilter.sharedMesh;
      mesh.vertices = inSprite.getVertices( 0 );
      mesh.triangles = staticIndices;
      mesh.uv = inSprite.getUVs( 0 );
      mesh.RecalculateNormals();
      mesh.RecalculateBounds();

      MeshRenderer renderComponent = gameObject.AddComponent<MeshRenderer>();
      renderComponent.sharedMaterial = MGAtlasLoader.getAtlasMaterialNamed( inSprite.atlasTexName );
      
      w = gameObject.GetComponent<Renderer>().bounds.size.x;
      h = gameObject.GetComponent<Renderer>().bounds.size.y;
      
      // Copied from the sprite data so setCurrentFrame and Update clamp and loop within this
      // sprite's frames.
      _totalFrames = inSprite.totalFrames;

      _spriteData = inSprite;
   }

   ////////////////////
   // MGBitmapFontCharacter exclusive methods:
   public void swapFontCharacterByKeycode( int inKeyCode, string inFont ){
      // Returns silently when the glyph isn't found. It needs an existing MeshFilter and
      // MeshRenderer, replaces only vertices and UVs, and keeps the current triangles.
      MGBitmapFontCharacter inFontChar = MGBitmapFontLoader.getSpriteForKeycode( inKeyCode, inFont );
      if( inFontChar == null ){
         return;
      }
      _spriteMeshFilter = gameObject.GetComponent<MeshFilter>();
      if( _spriteMeshFilter == null ){
         Debug.LogError( "swapFontCharacterByKeycode failed - no MeshFilter (:" + this + ")" );
         return;
      }
      
      // Unity's .mesh gives this object its own mesh copy on first access, so other objects
      // sharing the original are unchanged.
      Mesh mesh = _spriteMeshFilter.mesh;
      mesh.vertices = inFontChar.getVertices( 0 );
      mesh.uv = inFontChar.getUVs( 0 );
      mesh.RecalculateNormals();
      mesh.RecalculateBounds();

      MeshRenderer r = gameObject.GetComponent<MeshRenderer>();
      r.sharedMaterial = MGBitmapFontLoader.getAtlasMaterialNamed( inFontChar.atlasTexName );
      w = gameObject.GetComponent<Renderer>().bounds.size.x;
      h = gameObject.GetComponent<Renderer>().bounds.size.y;
      _totalFrames = 1;
      // Clearing sprite data and setting one frame stops Update animation and makes the a setter
      // skip recoloring.
      _spriteData = null;
   }

   public void swapSpriteDataByName( string inSpriteName ){
      // Looks the sprite up by name in the atlas loader and swaps to it.
      swapSpriteData( MGAtlasLoader.getSpriteNamed( inSpriteName ) );
   }

   /// <summary>
   /// Reuses the existing MeshFilter and triangles and replaces vertices and UVs with frame 0 of
   /// the new sprite, so the quad index layout must match.
   /// </summary>
   public void swapSpriteData( MGSpriteData inSprite ){

      _spriteMeshFilter = gameObject.GetComponent<MeshFilter>();
      if( _spriteMeshFilter == null ){
         Debug.LogError( "swapSpriteData failed - no MeshFilter (:" + this + ")" );
         return;
      }
      
      Mesh mesh = _spriteMeshFilter.mesh;
      mesh.vertices = inSprite.getVertices( 0 );
      mesh.uv = inSprite.getUVs( 0 );
      mesh.RecalculateNormals();
      mesh.RecalculateBounds();

      MeshRenderer r = gameObject.GetComponent<MeshRenderer>();
      r.sharedMaterial = MGAtlasLoader.getAtlasMaterialNamed( inSprite.atlasTexName );
      w = gameObject.GetComponent<Renderer>().bounds.size.x;
      h = gameObject.GetComponent<Renderer>().bounds.size.y;
      // Frame count and data are replaced, but _currentFrame is not reset, so animation resumes
      // from the old position clamped on the next change.
      _totalFrames = inSprite.totalFrames;
      _spriteData = inSprite;

   }

   ////////////
   // dynamic mesh

   public void createDynamicMesh( Material inMaterial, int triangleCount ){
      // MGColorMesh owns the vertex data from here; _spriteData stays null, so frame animation and
      // alpha recoloring don't touch this mesh.
      _spriteMeshFilter = gameObject.AddComponent<MeshFilter>();
      MGColorMesh dynamicMesh = gameObject.AddComponent<MGColorMesh>();
      dynamicMesh.initMesh( _spriteMeshFilter, triangleCount );
      
      MeshRenderer renderComponent = gameObject.AddComponent<MeshRenderer>();
      renderComponent.sharedMaterial = inMaterial;
   }
   
   /// <summary>
   /// Both filters then reference one Mesh, so changes to it, or destroying it through
   /// clearMeshOnDestruct, affect both objects.
   /// </summary>
   public void swapMeshByRef( MeshFilter inMesh ){
      MeshFilter meshFilter = GetComponent<MeshFilter>();
      if( meshFilter == null ){
         Debug.LogError( "swapMeshByRef failed, object has no MeshFilter: " + this );
         return;
      }
      meshFilter.sharedMesh = inMesh.sharedMesh;
   }
   
   ////////////////////////
   // physics component
   public virtual BoxCollider addCustomBoxCollider(){

      // An existing collider is returned unchanged; only a newly added one is sized to w and h.
      BoxCollider currentCollider = GetComponent<BoxCollider>();
      if( currentCollider == null ){
          currentCollider = gameObject.AddComponent<BoxCollider>();
         ResetColliderSize();
      }
      return currentCollider;
   }
   
   /// <summary>
   /// Sets x and y from the current scaled width and height and keeps the existing z depth.
   /// </summary>
   public void ResetColliderSize(){
      BoxCollider currentCollider = GetComponent<BoxCollider>();
      if( currentCollider != null ){
         Vector3 boxSize = currentCollider.size;
         boxSize.x = w;
         boxSize.y = h;
         currentCollider.size = boxSize;
      }
   }

   //////////////
   // \u25A0 Update function
   public virtual void Update(){

      // autoDestruct
      if( autoDestruct == true && autoDestructLifespan > 0 ){
         // Example: a lifespan of 0.5 with deltaTime 0.2 goes to 0.3, 0.1, then -0.1, and
         // destructs on the third frame.
         autoDestructLifespan -= MGTime.deltaTime;
         if( autoDestructLifespan < 0 ){
            // Return after destruct, so the animation step below does not run on a destroyed
            // object.
            destruct();
            return;
         }
      }
      ///////
      // update sprite animation
      if( _frameRate != 0 && totalFrames > 1 ) {
         // Uses MGTime.deltaP, not deltaTime, so the frame rate is scaled by whatever unit that
         // value carries.
         _subFrame += _frameRate*MGTime.deltaP;
         
         // Example with 4 frames: 3.9 + 0.3 = 4.2 either restarts at exactly 0 when looping (the
         // 0.2 overshoot is dropped) or holds at 3. With autoDestruct set, reaching the end
         // destructs even when the lifespan is zero.
         if( _subFrame >= _totalFrames ){
            // done playing
            if( autoDestruct == true ){
               destruct();
               return;
            }else{
               if( loopAnimation == true ){
                  _subFrame = 0;
               }else{
                  _subFrame = _totalFrames - 1; // hold on last frame
               }
            }
         }
         // Backward play with a negative frame rate wraps to the last frame or stops at 0.
         if( _subFrame < 0 ){
            // done playing on the reverse
            if( loopAnimation == true ){
               _subFrame = totalFrames - 1;
            }else{
               _subFrame = 0;
            }
         }
         // Only whole-frame changes trigger a mesh rewrite; fractional progress just accumulates.
         if( Mathf.Floor(_subFrame) != _currentFrame ){
            
            // update objs's frame number
            _currentFrame = (int)Mathf.Floor(_subFrame);
            // update animating sprite
            updateSpriteFrame();
         }
      }
   }
}
