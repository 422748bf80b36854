/*
 * PetParticleItem adds nothing to BasePetParticleItem and only gives it a type of its own.
 */
using UnityEngine;

public class PetParticleItem : BasePetParticleItem {
}
