/*
 * Builds the pin board at Start. ConfigScreen derives margins, the usable area and grid counts
 * from dimension on a 1280 by 800 layout; Build places staggered rows of pins and a row of prize
 * boxes under parentPanel, keeps each box's Box in Prices and then sets isInitialized, which
 * CoinDrop waits on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames
{
    public class LevelGenerator : MonoBehaviour
    {
        [SerializeField] private UISprite token;
        [SerializeField] private UISprite pin;
        [SerializeField] private UISprite box;

        [SerializeField] private float dimension;
        [SerializeField] private Transform parentPanel;

        public bool isInitialized;

        private List<Box> prices = new List<Box>();

        float top, bottom, left, right;
        float w, h;
        Vector3 anchor;

        int nbW, nbH;

        float sqrt2 = Mathf.Sqrt(2);
        /// <summary>
        /// Not read anywhere.
        /// </summary>
        float threeHalfSqrt2 = (3 * Mathf.Sqrt(2)) / 2;
        int pinDimension;

        public List<Box> Prices { get { return prices; } }

        /// <summary>
        /// Example with dimension 40: margins of 120 top, 160 bottom and 200 per side give w 880
        /// and h 520; column spacing 56.57 gives nbW 15, row spacing 33.94 gives nbH 15, and
        /// pinDimension is 13.
        /// </summary>
        void ConfigScreen()
        {
            top = 3 * dimension;
            bottom = 4 * dimension;
            left = 5 * dimension;
            right = 5 * dimension;

            w = 1280f - left - right;
            h = 800f - top - bottom;

            nbW = (int)(w / (sqrt2 * dimension));
            nbH = (int)(h / (sqrt2 * 0.6f * dimension));

            // Top-left of the usable area, measured from the centre of the 1280 by 800 layout.
            anchor = new Vector3(-(640f - left), 400f - top, 0);

            pinDimension = (int)(dimension / 3);
        }

        void Build()
        {
            for (int r = 0; r < nbH - 1; r++)
            {
                // Odd rows shift by half a column and hold one pin fewer, so their pins sit in the
                // gaps of the row above.
                int d = (r % 2 == 0) ? 0 : 1;
                int count = (r % 2 == 0) ? nbW : nbW - 1;
                for (int c = 0; c < count; c++)
                {
                    var p = Instantiate(pin) as UISprite;
                    p.transform.parent = parentPanel;
                    p.transform.localPosition = anchor + (Vector3.right * ((c * sqrt2 + ((d * sqrt2) / 2)) * dimension)) - (Vector3.up * r * sqrt2 * 0.6f * dimension);
                    p.transform.localRotation = Quaternion.identity;
                    p.transform.localScale = Vector3.one;

                    // Integer division: pinDimension 13 gives radius 3.
                    p.GetComponent<CapsuleCollider>().radius = pinDimension / 4;
                    p.depth = 10;
                    p.SetDimensions(pinDimension * 2, pinDimension * 2);

                    p.GetComponent<Pin>().SetChildDepth(10);
                }
            }

            // One box under each column but the last; w 880 and nbW 15 give scale 880 / 2800,
            // about 0.31.
            float scale = w / (200 * (nbW - 1));

            for (int n = 0; n < nbW - 1; n++)
            {
                var p = Instantiate(box) as UISprite;
                p.transform.parent = parentPanel;
                p.transform.localPosition = (Vector3.right * ((anchor.x + (n * sqrt2 * dimension)))) - (Vector3.up * 5 * 64);
                p.transform.localRotation = Quaternion.identity;
                p.transform.localScale = (Vector3.one) * scale;
                p.depth = 10;

                prices.Add(p.GetComponent<Box>());
            }

            isInitialized = true;
        }

        void Start()
        {
            ConfigScreen();
            Build();
        }
    }
}
