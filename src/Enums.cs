/*
 * Named modes for the engine and camera, plus control styles.
 */
using UnityEngine;
public enum ENGINE_MODE{intro,gameplay,replay,paused,toStartMenu,boost};
public enum CAM_MODE {tps,tpsDistance,cockpit,_end};
public enum CONTROLSTYLE {thumbdrag,thumbsteer};
