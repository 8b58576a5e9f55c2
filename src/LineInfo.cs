using UnityEngine;

public class LineInfo : MonoBehaviour {

	public class GridLineInfo{
		public UISprite[] sprites;
		public UILabel label;
	}
	GridLineInfo[,] gridLineInfo = new GridLineInfo[4,5];
	Transform[] trLineInfo = new Transform[4];

	/// <summary>
	/// Builds 20 pay line diagrams in 4 groups of 5. Each diagram has 5 sprites moved up or down by
	/// PayData.line, one random colour and a number label.
	/// </summary>
	void Start () {
		for( int li=0; li< trLineInfo.Length; li++)
		{
			trLineInfo[li] = transform.FindChild("LineInfos"+li.ToString());
			
			for( int gi=0; gi<5; gi++ )
			{
				Transform trGrid = trLineInfo[li].FindChild("SpriteGrid"+gi.ToString());
				GridLineInfo info = new GridLineInfo();
				int lineGridIdx = li*5+gi;
				
				info.sprites = new UISprite[5];
				
				Color lineColor = new Color( Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));

				for( int i=0; i<5; i++ )
				{
					int offset = PayData.line[lineGridIdx, i];
					info.sprites[i] = trGrid.FindChild("Sprite"+(i+1).ToString()).GetComponent<UISprite>();
					// The sprite moves relative to its editor position: an offset of 1 keeps it in
					// place, 0 moves it 25 units down and 2 moves it 25 units up.
					info.sprites[i].transform.localPosition += 25 * (offset-1) * Vector3.up;
					info.sprites[i].color = lineColor;
				}
				info.label = trGrid.FindChild("Label").GetComponent<UILabel>();
				info.label.text = (lineGridIdx+1).ToString();
			}
		}
	}
	
	void Update () {
	
	}
}
