/*
 * One HUD prize entry: SetPrice shows an amount and, in one overload, a symbol texture, and
 * SwitchOn lights its bubble lights one by one, with IdLight counting how many are lit.
 */
using UnityEngine;

namespace MiniGames
{
    public class HudPrice : MonoBehaviour
    {
        [SerializeField] private UILabel labelPrice;
        [SerializeField] private UISprite[] lightSpr;         //UI Sprite lights
        [SerializeField] private BubbleLight[] bubbleLights;  //Animated sprite light bubbles
        [SerializeField] private UITexture uiTexSymbol;

        private float price;
        private int idLight;

        public int IdLight { get { return idLight; } }

        public void SetPrice(Texture2D tex, float p)
        {
            price = p;
            labelPrice.text = price + "";
            uiTexSymbol.mainTexture = tex;
        }

        public void SetPrice(float p)
        {
            price = p;
            labelPrice.text = price + "";
        }

        /// <summary>
        /// Once the last bubble is lit, idLight equals the array length and further calls return
        /// early; with 3 bubbles the fourth call does nothing.
        /// </summary>
        public void SwitchOn()
        {
            if (idLight > bubbleLights.Length - 1)
                return;

            bubbleLights[idLight].On();
            idLight++;
        }

        void Start()
        {
            idLight = 0;
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
