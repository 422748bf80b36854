/*
 * Overrides nothing, so swimming pets get every PetEventHandler behavior unchanged.
 */
using UnityEngine;

public class SwimPetEventHandler : PetEventHandler
{
}
