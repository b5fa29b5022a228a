/*
 * Spawns a UISprite streak with random color, alpha, width and height that slides horizontally
 * across the screen and destroys its own GameObject when the position tween finishes. Start reads
 * the sprite and three tween components from the same GameObject, so all of them must be attached.
 * The colors array must hold at least one entry. StartExist has to be set before Start runs; it
 * makes the streak appear part-way along its path instead of at an edge.
 */
using UnityEngine;


public class FlashLight : MonoBehaviour 
{
	[SerializeField] private float minAlpha;
    [SerializeField] private float maxAlpha=1;
	[SerializeField] private int minWidth;
    [SerializeField] private int maxWidth=1;
	[SerializeField] private int minHeight;
    [SerializeField] private int maxHeight=1;
	[SerializeField] private Color[] colors;
	[SerializeField] private float minPositonDuration;
    [SerializeField] private float maxPositionDuration=1;
	[SerializeField] private float minAlphaDuration;
    [SerializeField] private float maxAlphaDuration=1;
	[SerializeField] private float minHeightDuration;
    [SerializeField] private float maxHeightDuration=1;
	
	
	/// <summary>
	/// False spawns the streak at an edge; true places it at a random point along the path.
	/// </summary>
	private bool startExist = false;
	public bool StartExist
	{
		set{startExist = value;}
	}
	
	
	void Start () 
	{
		UISprite uisp = GetComponent<UISprite>();
		TweenPosition tp =GetComponent<TweenPosition>();
		TweenAlpha ta = GetComponent<TweenAlpha>();
		TweenHeight th = GetComponent<TweenHeight>();
					
		uisp.color = colors[Random.Range(0,colors.Length)];
		uisp.alpha = Random.Range(minAlpha , maxAlpha);
	    uisp.width = Random.Range(minWidth , maxWidth);
	    uisp.height = Random.Range(minHeight , maxHeight);
		
		// Each endpoint lies half the sprite width beyond half the screen width on its side of the
		// origin.
		Vector3 left = new Vector3(-Screen.width/2 - uisp.width/2 ,0,0);
		Vector3 right = new Vector3(Screen.width/2 + uisp.width/2,0,0);
		// Four of the five integer results (0 to 3) pick left, so about 80% of streaks move from
		// left to right.
		bool isFromLeft = UnityEngine.Random.Range(0, 5) < 4;
		float startPlace = Random.Range(0f,1f);
		
		// With startExist the start point is startPlace of the way from left to right, whichever
		// way the streak moves.
		tp.from = startExist?(left + (right - left)  * startPlace) : isFromLeft?left:right;
		tp.to = isFromLeft?right:left;
		// Duration is scaled by the distance left to travel. For example, startPlace 0.25 moving
		// right keeps 75% of the random duration, and moving left keeps 25%.
		tp.duration = Random.Range(minPositonDuration , maxPositionDuration) * (startExist ? (isFromLeft? 1f-startPlace : startPlace) : 1f);
       
	    // DestroyMe is bound by its name as a string, so renaming the method stops the cleanup.
	    tp.AddOnFinished(new EventDelegate(this,"DestroyMe"));
		

        // Alpha tweens from the random alpha just assigned toward a new random value.
        ta.SetStartToCurrentValue();
		ta.to = UnityEngine.Random.Range(minAlpha , maxAlpha);
		ta.duration =  UnityEngine.Random.Range(minAlphaDuration,maxAlphaDuration);
		
		th.SetStartToCurrentValue();
		th.to = UnityEngine.Random.Range(minHeight , maxHeight);
		th.duration = UnityEngine.Random.Range(minHeightDuration , maxHeightDuration);
		
		ta.PlayForward();
		tp.PlayForward();
	}
	
	private void DestroyMe()
	{
		Destroy(gameObject);
	}
}
