/*
 * Animates a card drawn from the back deck onto the front deck. Flip loads the card's id and
 * materials, restarts three tweens and raises onFlip. When the horizontal move tween finishes,
 * CardReachDeck raises onCardReachDeck and then clears the busy flag. CardGame reads IsFliping to
 * refuse a new draw while one is still moving.
 */
using UnityEngine;
using System;

public class FlipCard : MonoBehaviour
{

    [SerializeField]
    Transform deckFront;
    [SerializeField]
    TweenPosition xMoveAnimation;
    [SerializeField]
    TweenPosition xMoveUpAnimation;
    [SerializeField]
    TweenRotation xRotateAnimation;
    [SerializeField]
    Card card;
    
    [HideInInspector]
    public int id;
    [HideInInspector]
    public Material updownMat;
    [HideInInspector]
    public Material symbolMat;

    int nbFlip = 0;
    /// <summary>
    /// Set by Flip and cleared only after the onCardReachDeck handlers have run, so IsFliping is
    /// still true inside them.
    /// </summary>
    bool isFliping = false;

    public event Action<FlipCard> onCardReachDeck;
    public event Action<FlipCard> onFlip;

    public bool IsFliping { get { return isFliping; } }

    public int NbFlip { get { return nbFlip; } }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void CardReachDeck()
    {
        if (onCardReachDeck != null)
            onCardReachDeck(this);
        isFliping = false;
    }

    public void Flip(int cardId, Material updown, Material symbol)
    {
        id = cardId;
        card.id = id;
        gameObject.SetActive(true);

        updownMat = updown;
        symbolMat= symbol;

        xMoveAnimation.ResetToBeginning();
        xMoveAnimation.PlayForward();
        xMoveUpAnimation.ResetToBeginning();
        xMoveUpAnimation.PlayForward(); 
        xRotateAnimation.ResetToBeginning();
        xRotateAnimation.PlayForward(); 
        card.SetCardMaterial(updown, symbol);

        if (onFlip != null)
            onFlip(this);
        
        nbFlip++;
        isFliping = true;
    }

    // Use this for initialization
    void Start()
    {
        // The move target is the horizontal distance from the parent to the front deck, measured
        // once when Start runs.
        xMoveAnimation.to = Vector3.right * (deckFront.localPosition.x - transform.parent.localPosition.x);
        // Arrival is tied to the end of the move tween alone, so its duration decides when the
        // card counts as landed.
        xMoveAnimation.AddOnFinished(new EventDelegate(this, "CardReachDeck"));
    }

    // Update is called once per frame
    void Update()
    {
    }


}
