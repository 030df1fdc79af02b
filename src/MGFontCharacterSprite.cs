/*
 * Sprite for a single bitmap-font glyph. It builds its own quad mesh from MGBitmapFontLoader
 * materials and keeps the data cast to MGBitmapFontCharacter in charData.
 */
using UnityEngine;

public class MGFontCharacterSprite : MGBaseObject{
   public MGBitmapFontCharacter charData;
   public MGFontCharacterSprite():base(){
   }
   
   /// <summary>
   /// Unlike the base version, the material comes from the font loader. The mesh is set up and the
   /// sizes are computed before the type check, so a non-glyph sprite still renders but leaves
   /// charData null.
   /// </summary>
   public override void createSpriteData( MGSpriteData inSprite ){
      // do initial sprite/mesh/frame setup
      if( inSprite == null ){ return; }
      clearMeshOnDestruct = true;
      _spriteMeshFilter = gameObject.AddComponent<MeshFilter>();
      
      // Uses .mesh, which gives this filter its own mesh when none exists, instead of creating one
      // explicitly.
      Mesh mesh = _spriteMeshFilter.mesh;
      mesh.vertices = inSprite.getVertices( 0 );
      mesh.triangles = spriteIndices;
      mesh.uv = inSprite.getUVs( 0 );
      mesh.RecalculateNormals();
      mesh.RecalculateBounds();

      MeshRenderer renderComponent = gameObject.AddComponent<MeshRenderer>();
      renderComponent.sharedMaterial = MGBitmapFontLoader.getAtlasMaterialNamed( inSprite.atlasTexName );
      w = gameObject.GetComponent<Renderer>().bounds.size.x;
      h = gameObject.GetComponent<Renderer>().bounds.size.y;
      _totalFrames = inSprite.totalFrames;
      _spriteData = inSprite;
      
      ///////////////
      // font character specific:
      MGBitmapFontCharacter charInstance = inSprite as MGBitmapFontCharacter;
      if( charInstance == null ){
         Debug.LogError( "MGFontCharacter > createSpriteData failed to link a font character - inSprite is not MGBitmapFontCharacter" );
         return;
      }
      charData = charInstance;
      
   }
}
