/*
 * Sound routine options, stored as bit flags so they can be combined.
 */
using System;

/// <summary>
/// Flags lets fade and delay combine, e.g. fade | delay equals 0x03.
/// </summary>
[Flags] 
public enum SND_ROUTINE {
	none	= 0x00,
	fade 	= 0x01,
	delay	= 0x02
};
