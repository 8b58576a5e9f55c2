/*
 * Draws a path as separate two-point segments, one for each child LineRenderer. Start must collect
 * the renderers before DrawLines or SetVisible is called.
 */
using UnityEngine;

public class HighlightLine : MonoBehaviour {

	public Vector3[] path;
	public LineRenderer[] lineRenderers;
	public int total = 5;

	void Start () {
		lineRenderers = GetComponentsInChildren<LineRenderer>();
		foreach( LineRenderer line in lineRenderers)
		{
			line.SetWidth(0.075f, 0.075f);
			line.SetVertexCount(2);
		}
	}

	public void DrawLines()
	{
		// Segment i joins path[i] to path[i+1], so path needs one more point than there are
		// renderers: four renderers need five points.
		for( int i=0; i<lineRenderers.Length; i++)
		{
			LineRenderer line = lineRenderers[i];
			line.enabled = true;
			line.SetPosition(0, path[i]);
			line.SetPosition(1, path[i+1]);
		}
	}

	public void SetVisible(bool on)
	{
		foreach( LineRenderer line in lineRenderers)
		{
			line.enabled = on;
		}
	}
	
	void Update () {
	
	}
}
