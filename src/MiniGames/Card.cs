/*
 * Represents one card on a layered board: each card keeps the cards lying on top of it (upList)
 * and those beneath it (downList), showing textures[1] with its collider off while anything sits
 * on top. GoToDeck removes the card from the upList of each card below it, which re-enables any
 * card left uncovered, then tweens it to the deck and raises onCardReachDeck when the tween ends.
 * Clicks reach listeners through onClickCard. The MiniGames namespace adds serializable config
 * types for the bet and material ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MiniGames;

/// <summary>
/// A card
/// </summary>
public class Card : MonoBehaviour
{
    public event Action<Card> onClickCard;

    public event Action<Card> onCardReachDeck;

    [HideInInspector]
    public int id;

    [HideInInspector]
    public int layer;

    [HideInInspector]
    public int x;

    [HideInInspector]
    public int y;

    [UnityEngine.SerializeField]
    TweenAlpha highLightFrame;

    [UnityEngine.SerializeField]
    Texture2D[] textures;

    [UnityEngine.SerializeField]
    private GameObject cardSymbol;

    [UnityEngine.SerializeField]
    private GameObject cardSymbolUp;

    [UnityEngine.SerializeField]
    private GameObject cardSymbolDown;

    [UnityEngine.SerializeField]
    private UILabel uiCardSymbolUp;

    [UnityEngine.SerializeField]
    private UILabel uiCardSymbolDown;

    private List<Card> upList = new List<Card>();

    private List<Card> downList = new List<Card>();

    public List<Card> DownList
    {
        get { return downList; }
        set { downList = value; }
    }

    public List<Card> UpList
    {
        get
        {
            return upList;
        }
        set
        {
            // Assigning a non-empty list swaps to textures[1] and disables the collider so the
            // card cannot be clicked; an empty list leaves texture and collider unchanged.
            if (value.Count > 0)
            {
                GetComponent<Renderer>().material.mainTexture = textures[1];
                GetComponent<Collider>().enabled = false;
            }

            upList = value;
        }
    }

    public void UpdateUpList(Card c)
    {
        if (upList.Contains(c))
        {
            upList.Remove(c);
        }

        // This check runs even when c was not in the list, so a card with nothing above it is
        // reset to textures[0] with its collider on.
        if (upList.Count == 0)
        {
            GetComponent<Renderer>().material.mainTexture = textures[0];
            GetComponent<Collider>().enabled = true;
        }
    }

    public void HighLight(bool highlight)
    {
        highLightFrame.gameObject.SetActive(highlight);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CardCliked()
    {
        if (onClickCard != null)
            onClickCard(this);
    }

    private void CardReachDeck()
    {
        if (onCardReachDeck != null)
            onCardReachDeck(this);
    }

    public void GoToDeck(Vector3 pos)
    {
        highLightFrame.gameObject.SetActive(false);

        for (int i = 0; i < downList.Count; i++)
        {
            downList[i].UpdateUpList(this);
        }

        var to = GetComponent<TweenPosition>();

        // The tween starts 5 units lower in z than the card, and the target keeps the card's own
        // z: with pos.z 2 and local z 7, to.z is 2 + (7 - 2) = 7.
        to.from = transform.localPosition + Vector3.forward * -5;
        to.to = pos + Vector3.forward * (transform.localPosition.z - pos.z);
        // The EventDelegate calls the private CardReachDeck by name, so renaming that method
        // breaks the callback.
        to.AddOnFinished(new EventDelegate(this, "CardReachDeck"));
        to.enabled = true;
    }

    public void SetupCard(int lyr, int i, int j, Material updown, Material symbol)
    {
        // Labels show id plus one, so id 0 displays as 1; id must be set before this call.
        int val = id + 1;
        layer = lyr;
        x = i;
        y = j;

        uiCardSymbolUp.text = val.ToString();
        uiCardSymbolDown.text = val.ToString();

        cardSymbolUp.GetComponent<Renderer>().material = updown;
        cardSymbolDown.GetComponent<Renderer>().material = updown;
        cardSymbol.GetComponent<Renderer>().material = symbol;
    }

    public void SetCardMaterial(Material updown, Material symbol)
    {
        int val = id + 1;
        uiCardSymbolUp.text = val.ToString();
        uiCardSymbolDown.text = val.ToString();

        cardSymbolUp.GetComponent<Renderer>().material = updown;
        cardSymbolDown.GetComponent<Renderer>().material = updown;
        cardSymbol.GetComponent<Renderer>().material = symbol;
    }

    public void SetCardMaterial(Card c)
    {
        int val = c.id + 1;        
        uiCardSymbolUp.text = val.ToString();
        uiCardSymbolDown.text = val.ToString();

        cardSymbolUp.GetComponent<Renderer>().material = c.cardSymbolUp.GetComponent<Renderer>().material;
        cardSymbolDown.GetComponent<Renderer>().material = c.cardSymbolDown.GetComponent<Renderer>().material;
        cardSymbol.GetComponent<Renderer>().material = c.cardSymbol.GetComponent<Renderer>().material;
    }

    void Start()
    {
    }

    void Update()
    {
    }
}

namespace MiniGames
{
    [Serializable]
    public class CardGameConfig : MiniGameConfig
    {
        public float currentBet;
    }

    /// <summary>
    /// Card material definition
    /// </summary>
    [System.Serializable]
    public class CardMaterialDef
    {
        public int cardMaterialId;
        public int upDownMaterialId;
    }

}
