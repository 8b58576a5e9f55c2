/*
 * Shows a prize box. SetPrice stores the amount and writes it to the label with default float
 * formatting, and the texture overload also swaps the symbol image.
 */
using UnityEngine;

namespace MiniGames
{
    public class Box : MonoBehaviour
    {

        [SerializeField]
        UILabel labelPrice;
        [SerializeField]
        UITexture uiTexSymbol;

        public float price;

        public void SetPrice(Texture2D tex, float p)
        {
            price = p;
            labelPrice.text = price.ToString();
            uiTexSymbol.mainTexture = tex;

        }

        public void SetPrice(float p)
        {
            price = p;
            labelPrice.text = price.ToString();
        }

	    // Use this for initialization
	    void Start () {
	
	    }
	
	    // Update is called once per frame
	    void Update () {
	
	    }
    }
}
