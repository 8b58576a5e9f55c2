/*
 * Base class for a mini-game: subclasses override Begin, End and the two share-reward hooks, whose
 * base bodies do nothing.
 */
using UnityEngine;


public class MiniGame : MonoBehaviour
{
    public virtual void Begin()
    {
    }

    public virtual void End()
    {
    }

    public void CallFacebookReward()
    {
    }

    public void CallFacebookMoreCoinsReward()
    {
    }

    public virtual void FacebookReward()
    {
    }

    public virtual void FacebookMoreCoinsReward()
    {
    }
}
