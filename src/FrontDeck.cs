/*
 * Holds the face-up card that played cards must match. Each SetTopCard overload stores the id in
 * frontCardId, which CardGame compares against, grows the pile and updates the top card's look.
 */
using UnityEngine;

public class FrontDeck : MonoBehaviour {

    [SerializeField]
    Card topCard;
    [SerializeField]
    UISprite bottomCard;

    [HideInInspector]
    public int frontCardId;

    int nbCard = 0;

    /// <summary>
    /// On the first call this only reveals both sprites. Each later call adds one to the bottom
    /// sprite's top anchor offset, capped at 26.
    /// </summary>
    void progress()
    {
        if (!topCard.gameObject.activeSelf)
        {
            topCard.gameObject.SetActive(true);
            bottomCard.gameObject.SetActive(true);
        }

        else
        {
            bottomCard.topAnchor.absolute += 1;
            if (bottomCard.topAnchor.absolute > 26)
                bottomCard.topAnchor.absolute = 26;
        }
    }

    public void SetTopCard(Card c)
    {
        frontCardId = c.id;
        topCard.id = frontCardId;
        progress();
        topCard.SetCardMaterial(c); 
    }

    public void SetTopCard(int cardId, Material updown, Material symbol)
    {
        frontCardId = cardId;
        topCard.id = frontCardId;
        progress();
        topCard.SetCardMaterial(updown, symbol);
    }
    // Use this for initialization
    void Start () 
    {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
