/*
 * Runs a wheel-of-prizes mini-game. Start builds twenty 18-degree arcs with lights under the
 * roulette transform, then calls Begin to load coins and label each prize. BeginSpin starts a spin
 * only while spins remain and none is running. FixedUpdate turns the wheel, snaps it to a slot
 * after a random time, adds that slot's prize to winningAmout and counts the spin. After the last
 * allowed spin, End shows the total, saves coins and loads another scene. The two reward methods
 * run coroutines that multiply the winnings or add spins.
 */
namespace MiniGames {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class Roulette : MiniGame 
	{
		[SerializeField] int debugInt=0;
		[SerializeField] Color[] colorPresets=null;
		[SerializeField] Texture2D[] symbols=null;
		[SerializeField] UILabel labelWinningAmout=null;
		[SerializeField] UILabel labelWinningAmoutShadow= null;
		[SerializeField] UILabel labelBonusWinningAmout = null;
		[SerializeField] UILabel labelBonusWinningAmoutShadow= null;
		[SerializeField] GameObject winningPanel=null;
		[SerializeField] GameObject arcPrefab=null;
		[SerializeField] GameObject bubbleLightPrefab=null;
		[SerializeField] Transform roulette=null;
		[SerializeField] GameObject rouletteGame=null;
		[SerializeField] UILabel labelAmout=null;
		[SerializeField] UILabel labelToken=null;
		[SerializeField] float[] winningAmounts=null;
		[SerializeField] List<HudPrice> hudPrices=null;
		[SerializeField] UILabel fbShareMessage = null;
		[SerializeField] GameObject fbShareLeftPanel = null;
		[SerializeField] GameObject fbBonusTokensParent = null;
		[SerializeField] GameObject fbShare = null;
		[SerializeField] AudioClip spinAudio = null;
		[SerializeField] AudioClip stopSpinAudio = null;


		TweenPosition[] fbBonusTokens = null;

		/// <summary>
		/// Number of spins the player may take. lastTokenId counts the spins done, and play stops
		/// when the two are equal. Each bonus token raises this limit by one.
		/// </summary>
		int maxTokenAllowed = 5;
	
		/// <summary>
		/// Wheel angle in degrees. The wrap steps in FixedUpdate keep it between 360 and 720 after
		/// each update.
		/// </summary>
		float rouletteAngle =0;
		bool spin=false;
		float spinningTime = 0;
		float timeSpin = 0;
		int lastTokenId=0;

		int tokenIndex = 0;
		float winningAmout = 0;
		bool isFBSharedPost = false;
		bool isFBSharedMoreCoins = false;

		int coins=0;


		/// <summary>
		/// Counts the bonus label up in twenty steps, 0.05 s apart, toward the winnings times
		/// (level + 1). For example, level 1 and 100 won give a target of 200 and a step of 10, so
		/// the labels read 10 to 190 and then "$ 200". With nothing won the step is 0, and the loop
		/// ends at once.
		/// </summary>
		IEnumerator FaceBookPostReward()
		{
			bool isAnimationFinished = false;
			float winAmount = 0; 
			float bonusMul = LobbyManager.level + 1;
			float winBonusAmount = bonusMul * winningAmout;
			float stepAmount = winBonusAmount / 20;

			fbShareMessage.text = "Share and get x" + bonusMul;
			labelBonusWinningAmoutShadow.gameObject.SetActive(true);
			labelBonusWinningAmout.gameObject.SetActive(true);

			while(!isAnimationFinished)
			{
				winAmount += stepAmount;
				if(winAmount < winBonusAmount)
				{
					labelBonusWinningAmout.text = winAmount.ToString();
					labelBonusWinningAmoutShadow.text = winAmount.ToString();
					yield return new WaitForSeconds(0.05f);
				}
				else
				{
					winAmount = winBonusAmount;
					labelBonusWinningAmout.text = "$ " + winBonusAmount;
					labelBonusWinningAmoutShadow.text = "$ " + winBonusAmount;
					isAnimationFinished = true;
					winningAmout = winAmount;
				}
			}
			isFBSharedPost = true;
			yield return new WaitForSeconds(2);
		}

		IEnumerator FaceBookPostMoreCoinsReward()
		{
			int i = 0;
			// Each bonus token adds one spin. The label counts from lastTokenId, as BeginSpin
			// does.
			while(i < fbBonusTokens.Length)
			{
				fbBonusTokens[i].gameObject.SetActive(true);
				fbBonusTokens[i].ResetToBeginning();
				fbBonusTokens[i].PlayForward();
				// Each token raises the spin limit, which both the guard in BeginSpin and the end
				// check in FixedUpdate compare against.
				maxTokenAllowed++;
				labelToken.text = ((maxTokenAllowed-1) - lastTokenId).ToString();
				yield return new WaitForSeconds(0.25f);
				i++;
			}

			fbShareLeftPanel.SetActive(false);
			isFBSharedMoreCoins = true;
			yield return new WaitForSeconds(2);
		}

		public override void FacebookReward ()
		{
			StartCoroutine(FaceBookPostReward());
		}

		public override void FacebookMoreCoinsReward ()
		{
			StartCoroutine(FaceBookPostMoreCoinsReward());
		}


		public void GoToGame()
		{
			Application.LoadLevel("Game3");
		}



		/// <summary>
		/// Reads the saved coins, then pairs each price display with the symbol and amount at the
		/// same index. So symbols and winningAmounts need at least hudPrices.Count entries.
		/// </summary>
		public override void Begin ()
		{
			//loading data -- scores, user tokens
			coins = PlayerPrefs.GetInt("Coins");


			for (int i = 0; i < hudPrices.Count; i++)
			{
				hudPrices[i].SetPrice( symbols[i], winningAmounts[i]);
			}
		}

		public override void End ()
		{
			StartCoroutine(EndGame());
		}

		/// <summary>
		/// Shows the total and waits two seconds, then swaps the game for the winning panel and
		/// waits again. It then adds the total to the coins, dropping the fraction through the int
		/// cast, and saves them through LobbyManager before loading the next scene.
		/// </summary>
		IEnumerator EndGame()
		{
			labelWinningAmout.text = "$ " + winningAmout.ToString();
			labelWinningAmoutShadow.text = "$ " + winningAmout.ToString();

			yield return new WaitForSeconds(2.0f);

			rouletteGame.SetActive(false);
			winningPanel.SetActive(true);

			yield return new WaitForSeconds(2.0f);

			coins += (int)winningAmout;
			LobbyManager.SetCoins(coins);


			Application.LoadLevel("Game3");

			float bonusMul = LobbyManager.level + 1;
			fbShareMessage.text = (winningAmout*bonusMul).ToString() + " = $ " + winningAmout.ToString() + " x" + (bonusMul);
		}

		/// <summary>
		/// Refuses when every allowed spin is used or a spin is already running. Otherwise it draws
		/// this spin's length and starts the looping spin sound. The token label already counts
		/// this spin as used: with 5 allowed and none taken, it shows 4.
		/// </summary>
		public void BeginSpin()
		{
			if(lastTokenId==maxTokenAllowed)
			{
				return;
			}
			
			if(spin) 
				return;

			if(fbShareLeftPanel.activeSelf)
			{
				fbShareLeftPanel.SetActive(false);
			}

			spin=true;
			spinningTime = 0;
			timeSpin = UnityEngine.Random.Range(4.0f,7.0f);
			labelToken.text = ((maxTokenAllowed-1) - lastTokenId).ToString();

			roulette.GetComponent<AudioSource>().clip =spinAudio;
			roulette.GetComponent<AudioSource>().loop = true;
			roulette.GetComponent<AudioSource>().Play();

		}

		IEnumerator Spin()
		{
			float spinningTime = 0;
			float lastTime = Time.time;
			float timeStep = Time.time;

			while(spin)
			{
				timeStep = Time.time - lastTime;
				lastTime = Time.time;

				rouletteAngle += timeStep * 100;

				if(rouletteAngle>360)
				{
					rouletteAngle -= 360;
				}

				if(rouletteAngle<360)
				{
					rouletteAngle += 360;
				}

				roulette.Rotate(Vector3.forward * rouletteAngle);

				spinningTime += timeStep;

				if(spinningTime>5)
				{
					spin=false;
				}

				yield return new WaitForSeconds(0.1f);

			}
			yield return 0;
		}

		// Use this for initialization
		void Start ()
		{
			// The tokens are collected before they are hidden, because GetComponentsInChildren
			// without includeInactive skips inactive objects.
			fbBonusTokens = fbBonusTokensParent.GetComponentsInChildren<TweenPosition>();
			fbShareLeftPanel.SetActive(false);
			fbShare.SetActive(false);

			for(int i = 0 ; i < fbBonusTokens.Length ; i++)
			{
				fbBonusTokens[i].gameObject.SetActive(false);
			}

			labelBonusWinningAmout.gameObject.SetActive(false);
			labelBonusWinningAmoutShadow.gameObject.SetActive(false);


			// Twenty arcs of 18 degrees each fill the circle. Colour and symbol cycle through
			// colorPresets, and each arc gets ten lights placed 25 units apart along its negative
			// x axis.
			for (int i =0 ; i < 20; i++)
			{			
				GameObject arcObj = Instantiate(arcPrefab) as GameObject;
				arcObj.transform.GetChild(0).GetComponent<UITexture>().mainTexture = symbols[ i %  colorPresets.Length];
				arcObj.GetComponent<UITexture>().color = colorPresets[ i % colorPresets.Length];

				for (int j = 0; j < 10; j++)
				{
					GameObject light = Instantiate(bubbleLightPrefab) as GameObject;
					light.transform.parent = arcObj.transform;
					light.transform.localPosition = Vector3.right * -25 * (j+1);
					light.transform.localScale = Vector3.one;

					light.GetComponent<BubbleLight>().SetBlink(true);
				}

				arcObj.transform.parent = roulette;       
				arcObj.transform.localPosition = Vector3.zero;
				arcObj.transform.localRotation = Quaternion.Euler(0,0,-i*18);
				arcObj.transform.localScale = Vector3.one;
			}



			labelToken.text =( maxTokenAllowed-1 - lastTokenId).ToString();
			labelAmout.text = "$ " + 0;
			Begin();
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		/// <summary>
		/// While spin is set, turns the wheel 500 degrees per second of fixed time. The wrapping
		/// leaves the angle between 360 and 720.
		/// </summary>
		void FixedUpdate()
		{
			if(spin)
			{
				
				float timeStep = Time.fixedDeltaTime ;
				rouletteAngle += timeStep * 500;
				
				if(rouletteAngle>360)
				{
					rouletteAngle -= 360;
				}
				
				if(rouletteAngle<360)
				{
					rouletteAngle += 360;
				}
				
				roulette.localRotation = Quaternion.Euler(Vector3.forward * rouletteAngle);

				spinningTime += timeStep;

				// The limit, drawn once in BeginSpin, stops the spin at a random time from 4 s to
				// 7 s.


				if(spinningTime>timeSpin)
				{

					
					// Snaps forward to the next slot edge, 6.5 degrees past a multiple of 18. For
					// example, 500 gives (500 - 6.5) / 18 = 27.4, and 28.4 truncates to 28, so the
					// angle becomes 28 * 18 + 6.5 = 510.5.
					rouletteAngle -= 6.5f;
					rouletteAngle /= 18.0f;
					rouletteAngle = (int)(rouletteAngle + 1) * 18 + 6.5f;

		
					if(rouletteAngle>360)
					{
						rouletteAngle -= 360;
					}
					
					if(rouletteAngle<360)
					{
						rouletteAngle += 360;
					}

					roulette.localRotation = Quaternion.Euler(Vector3.forward * rouletteAngle);
					
				

					// Slot index from the snapped angle: 510.5 gives 504 / 18 = 28.
					int currTokenId = (int)((rouletteAngle - 6.5f) / 18);
					spin=false;
					
					// The offset of 15 maps the wheel slot to a price entry. With 20 entries, slot
					// 28 gives (28 + 15) % 20 = 3.
					int itemId = (currTokenId + 15 ) % hudPrices.Count;
					hudPrices[itemId].SwitchOn();

					winningAmout += winningAmounts[itemId];

					// Counting the spin before the check below lets the final spin trigger End.
					lastTokenId = lastTokenId + 1;  // step count + 1
					labelAmout.text = "$ " + winningAmout.ToString();

					roulette.GetComponent<AudioSource>().Stop();
					roulette.GetComponent<AudioSource>().clip =stopSpinAudio;
					roulette.GetComponent<AudioSource>().loop = false;
					roulette.GetComponent<AudioSource>().Play();
					


					if(lastTokenId == maxTokenAllowed)
					{
						End ();
					}
				}
			}
		}

	}


}
