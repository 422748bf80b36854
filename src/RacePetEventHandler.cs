/*
 * Race-scene pet handler that adds nothing to PetEventHandler's default behavior.
 */
using Com.Zalsafen.Game.Manager;

public class RacePetEventHandler : PetEventHandler
{
	public RacePetEventHandler()
	{
	}
}
