/*
 * Board pin that flashes a signal when hit: Start hides the signal tween, PlaySignal shows and
 * restarts it, and OnTweenScaleFinish hides it again.
 */
using UnityEngine;

namespace MiniGames
{
    public class Pin : MonoBehaviour
    {
        [SerializeField] private UISprite top;
        [SerializeField] private UISprite signal;

        private TweenScale tweenScale;

        void Start ()
        {
            tweenScale = signal.GetComponent<TweenScale>();
            tweenScale.gameObject.SetActive(false);
        }

        /// <summary>
        /// Keeps top and signal drawn above the pin; LevelGenerator passes 10, giving 11 and 12.
        /// </summary>
        public void SetChildDepth(int depth)
        {
            top.depth = depth + 1;
            signal.depth = depth + 2;
        }

        public void OnTweenScaleFinish()
        {
            tweenScale.gameObject.SetActive(false);
        }

        public void PlaySignal()
        {
            tweenScale.gameObject.SetActive(true);
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        // Update is called once per frame
        void Update () {
		
	    }
    }
}
