/*
 * Builds a single Unity mesh out of a fixed-capacity pool of separately coloured triangles, and
 * rebuilds its vertex, colour and index arrays on every Update. MGColorMesh owns the pool.
 * MGDynamicTriangle holds one triangle's local corners, offset, current and base colours and
 * lifespan. MGQuad ties two triangles together so that moving the quad moves both. initMesh must
 * run first, since it allocates every array; triangles or quads are then added, and Update (called
 * by Unity each frame, or once through optimizeMesh) copies them into the mesh. In the fading
 * modes Update also ages each triangle and drops those whose lifespan has run out.
 */
using UnityEngine;

public class MGColorMesh : MonoBehaviour
{
    /// <summary>
    /// Modes come in pairs that share a branch of Update: both double-buffered modes fade and cull
    /// triangles, while the single-buffered and static modes all take one rebuild path that never
    /// touches lifespans.
    /// </summary>
    public enum ENUM_ObjectMode
	{
		triangles_doubleBufferedWithLifespanAndFade,    
        triangles_singleBufferedWithMovement,
        triangles_static,
        quads_doubleBufferedWithLifespanAndFade,        
        quads_singleBufferedWithMovement,
        quads_static,
    }
    
    public ENUM_ObjectMode objectMode;

    MeshFilter  _mf;
    /// <summary>
    /// Taken from the MeshFilter in initMesh; Update writes vertices, colours and indices straight
    /// into it.
    /// </summary>
    Mesh _m;

    /// <summary>
    /// Two arrays of equal capacity: the fading modes copy surviving triangles from the current
    /// list into the alternate one and then swap the two references, so listA and listB trade roles
    /// on each such Update.
    /// </summary>
    MGDynamicTriangle[] _triangles_listA;
    MGDynamicTriangle[] _triangles_listB;
    MGDynamicTriangle[] _triangles_listCurrent;
    MGDynamicTriangle[] _triangles_listAlternate;

    Vector3[] _vertices;
    Color[] _vcolors;
    
    /// <summary>
    /// Count of filled slots at the front of the current list; slots past it may still hold
    /// references left over from before a swap.
    /// </summary>
    int _tNum = 0;

    /// <summary>
    /// Capacity in triangles, 100 unless initMesh is given an override; the vertex and colour
    /// arrays hold three entries per triangle.
    /// </summary>
    int _maxTriangles = 100;
    
    /// <summary>
    /// Any override other than -1 replaces the capacity. Reading MeshFilter.mesh gives this
    /// component its own mesh instance, which Update then overwrites. The arrays stay null until
    /// this runs, so adding or updating before it fails.
    /// </summary>
    public void initMesh(MeshFilter inMeshFilter, int triangleCountOverride = -1 )
    {
        if( triangleCountOverride != -1 )
        {
            _maxTriangles = triangleCountOverride;
        }
        _mf = inMeshFilter;

        _m = _mf.mesh;
        _vertices = new Vector3[_maxTriangles * 3];
        _vcolors = new Color[_maxTriangles * 3];

        _triangles_listA = new MGDynamicTriangle[_maxTriangles];
        _triangles_listB = new MGDynamicTriangle[_maxTriangles];

        _triangles_listCurrent = _triangles_listA;
        _triangles_listAlternate = _triangles_listB;
    }

    /// <summary>
    /// inSize is a half-extent: the quad spans inPosition plus or minus inSize, so inSize (1, 0.5)
    /// gives a 2 by 1 rectangle. The corners are baked into the triangles with their position left
    /// at zero, so MGQuad.position later moves the quad by that amount on top of inPosition.
    /// </summary>
    public MGQuad addQuad( Vector3 inPosition, Vector2 inSize, Color inColor, float inFadeBy = 0.0f )
    {
        // A quad needs two free slots: with capacity 100, _tNum 98 still passes and fills slots 98
        // and 99, while 99 logs a warning and returns null, which callers must handle.
        if( _tNum >= _maxTriangles - 1 )
        {
            Debug.LogWarning("### Ran out of triangles in MGColorMesh");
            return null;
        }

        // Both triangles start at lifespan 1 with the given fade step and share the top-right to
        // bottom-left diagonal; each lists its corners clockwise as seen from negative z.
        MGDynamicTriangle triA = new MGDynamicTriangle( 
                                 inPosition + new Vector3( -inSize.x,  inSize.y, 0.0f ), 
                                 inPosition + new Vector3(  inSize.x,  inSize.y, 0.0f ), 
                                 inPosition + new Vector3( -inSize.x, -inSize.y, 0.0f ), inColor, inColor, inColor, 1.0f, inFadeBy );
        MGDynamicTriangle triB = new MGDynamicTriangle( 
                                 inPosition + new Vector3( -inSize.x, -inSize.y, 0.0f ), 
                                 inPosition + new Vector3(  inSize.x,  inSize.y, 0.0f ), 
                                 inPosition + new Vector3(  inSize.x, -inSize.y, 0.0f ), inColor, inColor, inColor, 1.0f, inFadeBy );
        
        addTriangle( triA );
        addTriangle( triB );

        // The returned quad holds the same triangle objects that sit in the pool, so changes made
        // through it reach the mesh at the next Update.
        MGQuad retQuad = new MGQuad();
        retQuad.triangle_A = triA;
        retQuad.triangle_B = triB;

        return retQuad;
    }
    
    /// <summary>
    /// When the pool is full the triangle is dropped with no warning or return value. It is stored
    /// by reference, so later edits to the object show up in the mesh.
    /// </summary>
    public void addTriangle( MGDynamicTriangle dTriangle )
    {
        if( _tNum < _maxTriangles )
        {
            _triangles_listCurrent[_tNum] = dTriangle;
            _tNum++;
        }
    }

    /// <summary>
    /// Runs one Update to fill the mesh, then recalculates normals and bounds from the new vertices
    /// and reassigns the mesh to the filter. In the fading modes this extra Update also ages every
    /// triangle by one step.
    /// </summary>
    public void optimizeMesh()
    {        
        if( _m != null)
        {
            Update();

            _m.RecalculateNormals();
            _m.RecalculateBounds();

            _mf.mesh = _m;
        }
        else
        {
            Debug.LogWarning("### Mesh is null: " + this.name );
        }
    }

    /// <summary>
    /// Indices are positions in the current list and are not range-checked; in the fading modes
    /// culling compacts that list, so an index can point at a different triangle after an Update.
    /// Only tColors changes, so a fading triangle goes back to its base colour scaled by lifespan
    /// on the next Update.
    /// </summary>
    public void setColor( int triangleIndex, int triangleCount, Color inColor )
    {
        for( int i=0; i<triangleCount; i++ )
        {
            _triangles_listCurrent[ triangleIndex + i ].setColor( inColor );
        }
    }

    /// <summary>
    /// Every triangle in the range receives the same three corners from inVertices; an array
    /// shorter than three leaves them unchanged.
    /// </summary>
    public void setVertices( int triangleIndex, int triangleCount, Vector3[] inVertices )
    {
        for( int i=0; i<triangleCount; i++ )
        {
            _triangles_listCurrent[ triangleIndex + i ].setVertices( inVertices );
        }
    }
    
	/// <summary>
	/// Rebuilds the whole mesh on every call: each counted triangle gets three consecutive vertices
	/// at its corners plus its position, and the index list simply counts 0, 1, 2 upward, so no
	/// vertex is shared between triangles.
	/// </summary>
	public void Update()
	{
        int tSwap = 0;
        int vC = 0;    
        // Sized from the count before culling; in the fading modes any entries past the last
        // surviving triangle stay 0, forming zero-area triangles at vertex 0.
        int[] tList = new int[_tNum*3];

        switch( objectMode )
        {
            case ENUM_ObjectMode.triangles_doubleBufferedWithLifespanAndFade:
            case ENUM_ObjectMode.quads_doubleBufferedWithLifespanAndFade:
            {
                for( int i=0; i < _tNum; i++ ) 
                {
                    // A triangle with lifespan 0 or below is neither drawn nor copied to the
                    // alternate list, which removes it from the pool.
                    if( _triangles_listCurrent[i].lifespan > 0 )
                    {
                        _vertices[vC    ] = _triangles_listCurrent[i].triangle[0] + _triangles_listCurrent[i].position;
                        _vertices[vC + 1] = _triangles_listCurrent[i].triangle[1] + _triangles_listCurrent[i].position;
                        _vertices[vC + 2] = _triangles_listCurrent[i].triangle[2] + _triangles_listCurrent[i].position;

                        tList[vC    ] = vC;
                        tList[vC + 1] = vC+1;
                        tList[vC + 2] = vC+2;

                        _vcolors[vC    ] = _triangles_listCurrent[i].tColors[0];
                        _vcolors[vC + 1] = _triangles_listCurrent[i].tColors[1];
                        _vcolors[vC + 2] = _triangles_listCurrent[i].tColors[2];

                        // This frame's colours were copied above, so the fade applied here shows
                        // at the next Update. With fadeBy 0.05 lifespan goes 1, 0.95, 0.90 and so
                        // on, and after about 20 updates the triangle is dropped; fadeBy 0 keeps
                        // it forever at full colour. Multiplying a Color scales alpha as well as
                        // RGB.
                        if( _triangles_listCurrent[i].fadeBy != 0.0f )
                        {
                            _triangles_listCurrent[i].lifespan -= _triangles_listCurrent[i].fadeBy;

                            _triangles_listCurrent[i].tColors[0] = _triangles_listCurrent[i].tColorsBase[0] * _triangles_listCurrent[i].lifespan;
                            _triangles_listCurrent[i].tColors[1] = _triangles_listCurrent[i].tColorsBase[1] * _triangles_listCurrent[i].lifespan;
                            _triangles_listCurrent[i].tColors[2] = _triangles_listCurrent[i].tColorsBase[2] * _triangles_listCurrent[i].lifespan;
                        }

                        vC+=3;

                        // Survivors are packed to the front of the alternate list in their
                        // original order.
                        _triangles_listAlternate[tSwap]  = _triangles_listCurrent[i];
                        tSwap++;
                    }
                }

                //swap buffers
                MGDynamicTriangle[] tempBuffer = _triangles_listCurrent;
                _triangles_listCurrent = _triangles_listAlternate;
                _triangles_listAlternate = tempBuffer;
                // The new count is the number of survivors, so triangles added later go right
                // after them in the list that is now current.
                _tNum = tSwap;
                break;
            }
            // These modes reread position and colours on each call without ageing anything, so
            // moves made through MGQuad or setColor appear at the next Update.
            case ENUM_ObjectMode.triangles_singleBufferedWithMovement:
            case ENUM_ObjectMode.quads_singleBufferedWithMovement:
            case ENUM_ObjectMode.triangles_static:
            case ENUM_ObjectMode.quads_static:
            {
                for( int i=0; i < _tNum; i++ ) 
                {
                    _vertices[vC    ] = _triangles_listCurrent[i].triangle[0] + _triangles_listCurrent[i].position;
                    _vertices[vC + 1] = _triangles_listCurrent[i].triangle[1] + _triangles_listCurrent[i].position;
                    _vertices[vC + 2] = _triangles_listCurrent[i].triangle[2] + _triangles_listCurrent[i].position;
                    
                    _vcolors[vC    ] = _triangles_listCurrent[i].tColors[0];
                    _vcolors[vC + 1] = _triangles_listCurrent[i].tColors[1];
                    _vcolors[vC + 2] = _triangles_listCurrent[i].tColors[2];

                    tList[vC    ] = vC;
                    tList[vC + 1] = vC+1;
                    tList[vC + 2] = vC+2;
                            
                    vC+=3;
                }

                break;
            }
        }

        // Vertex and colour arrays are assigned at full capacity, while the index list only refers
        // to the first three vertices per counted triangle, so the remaining vertices are left
        // unreferenced.
        _m.vertices = _vertices;
        _m.colors = _vcolors;
        _m.triangles = tList;
	}
}

/// <summary>
/// One triangle of the pool: its corners are offsets from position, and tColorsBase keeps the
/// colours given at construction so that fading can rescale from them at every step.
/// </summary>
public class MGDynamicTriangle
{
    public bool expired = false;
    public Vector3[] triangle;

    public Color[] tColors;
    public Color[] tColorsBase;

    public Vector3 position = Vector3.zero;

    public float lifespan = 1.0f;
    public float fadeBy;

    /// <summary>
    /// The three colours go into two separate arrays, so the fade can change tColors without losing
    /// the originals.
    /// </summary>
    public MGDynamicTriangle(Vector3 a, Vector3 b, Vector3 c, Color c1, Color c2, Color c3, float inLifespan, float inFadeBy )
    {
        triangle = new Vector3[3];
        triangle[0] = a;
        triangle[1] = b;
        triangle[2] = c;

        tColors = new Color[3];
        tColors[0] = c1;
        tColors[1] = c2;
        tColors[2] = c3;

        tColorsBase = new Color[3];
        tColorsBase[0] = c1;
        tColorsBase[1] = c2;
        tColorsBase[2] = c3;

        lifespan = inLifespan;
        fadeBy = inFadeBy;
    }

    /// <summary>
    /// Changes only the current colours; the base used by fading keeps its value.
    /// </summary>
    public void setColor( Color inColor )
    {
        tColors[0] = inColor;
        tColors[1] = inColor;
        tColors[2] = inColor;
    }

    public void setVertices( Vector3[] inVertices )
    {
        if( inVertices.Length > 2 )
        {
            triangle[0] = inVertices[0];
            triangle[1] = inVertices[1];
            triangle[2] = inVertices[2];
        }
    }

    /// <summary>
    /// Sets the current colours to the base scaled by inFade, so 0.5 halves every channel including
    /// alpha; lifespan is not touched.
    /// </summary>
    public void setAlphaFadeWithBaseColor( float inFade )
    {
        tColors[0] = tColorsBase[0] * inFade;
        tColors[1] = tColorsBase[1] * inFade;
        tColors[2] = tColorsBase[2] * inFade;
    }

    public void update( float deltaT )
    {
    }
}

/// <summary>
/// Both triangles keep one shared offset: the setters write it to each, while the getters read
/// triangle_A alone, so moving a single triangle directly makes the two disagree.
/// </summary>
public class MGQuad
{
    public MGDynamicTriangle triangle_A;
    public MGDynamicTriangle triangle_B;

    public float x
    {
        set
        {
            // position is a field, so its x can be changed in place on each triangle.
            triangle_A.position.x = value;
            triangle_B.position.x = value;
        }
        get
        {
            return triangle_A.position.x;
        }
    }

    public float y
    {
        set
        {
            triangle_A.position.y = value;
            triangle_B.position.y = value;
        }
        get
        {
            return triangle_A.position.y;
        }
    }

    public Vector3 position
    {
        set
        {
            triangle_A.position = value;
            triangle_B.position = value;
        }
        get
        {
            return triangle_A.position;
        }
    }
}
