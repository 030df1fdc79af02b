/*
 * Holds two tunable distances, attachmentRadius and distAvailable, for other code to read.
 */
using UnityEngine;

public class GE_DistanceAnchorNode : MGBaseObject
{

    public float attachmentRadius = 750;
    public float distAvailable = 5000;
}
