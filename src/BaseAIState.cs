/*
 * Abstract base for AI states that carries only an integer id.
 */
using UnityEngine;

public abstract class BaseAIState
{
    public int mId;

    protected BaseAIState()
    {
    }
}
