/*
 * Declares an empty NBaseAI class with no fields or methods.
 */
using Com.Zalsafen.Game;
using UnityEngine;

public class NBaseAI
{
}
