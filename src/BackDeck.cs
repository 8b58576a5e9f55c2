/*
 * Counts down the cards left in a deck, lowering the bottom card's top anchor toward 10 as each
 * card is dealt, and hides the deck art once the FlipCard's flip count equals MaxCard.
 */
using UnityEngine;

public class BackDeck : MonoBehaviour {

    [SerializeField]
    private FlipCard flipCard;

    [SerializeField]
    private UISprite bottomCard;

    [SerializeField]
    private GameObject backTexture;

    private int nbCard;

    private int maxCard;

    private bool isHide = false;

    public int MaxCard
    {
        get { return maxCard; }
        set
        {
            nbCard = value;
            maxCard = value;
        }
    }

    public FlipCard FlipCard
    {
        get { return flipCard; }
    }

    public void SetFlipCard(int cardId, Material updown, Material symbol)
    {
        nbCard--;
        
        // The offset follows the fraction of cards left: with maxCard 10 and 5 remaining, Lerp(10,
        // 26, 0.5) gives 18.
        bottomCard.topAnchor.absolute = (int)Mathf.Lerp(10, 26, (float)nbCard / (float)maxCard);

        if (bottomCard.topAnchor.absolute < 10)
            bottomCard.topAnchor.absolute = 10;

        flipCard.Flip(cardId, updown, symbol);
    }


    public void Hide()
    {
    }

    void HideDeck(FlipCard flp)
    {
    }

    void Start()
    {
        
    }
	
	void Update ()
	{
	    if (!isHide && flipCard.NbFlip == maxCard)
	    {
	        // The flag keeps the deck from being deactivated on every later frame.
	        isHide = true;

	        bottomCard.gameObject.SetActive(false);
	        backTexture.gameObject.SetActive(false);
	    }
	}
}
