/// <summary>
/// Player car subtype that adds no members of its own.
/// </summary>
public class GE_PlayerCar_ExtraParticles : GE_PlayerCar{}
