/*
 * Scrolls a vertical list (itens) by drag and mirrors its position on a scroll bar. The
 * SimpleTapGesture handler moves the list directly while the finger moves, and on release it sets
 * a fling target and raises moved. Update then calls translateItens each frame, which eases the
 * list to that target, to the top or to the -offsetUse limit, and clears moved on arrival.
 * SetOffset sets the scrollable length and resets everything, and countItens decides whether the
 * list is long enough to scroll.
 */
using UnityEngine;
using TouchScript.Gestures.Simple;

public class SwipeScriptItens : MonoBehaviour {
	
	private Vector3 firstPosition;
	private Vector3 startPosition;
	private Vector3 startPositionScroll;
    private Vector3 targetPosition;
    private Vector3 resetOrigin;
	public bool moved;
	public GameObject itens;
	public GameObject scroll;
	public int qtdeItens;

	public float itemSize;
	public float itemOutScreen;
	public float speed;
	public float offsetItens;
	public float offsetFreeCoins;
    public float offsetGetCoin;
    private float offsetUse;
	
	public float offsetScroll;
	/// <summary>
	/// This is the list-to-bar scale: with offsetUse -10 and offsetScroll 2, ratio is 5, so the
	/// list at y 5 puts the bar at -1, halfway to -offsetScroll.
	/// </summary>
	private float ratio;
	private Vector3 newScrollPos;
	
	private TouchScript.Gestures.PanGesture target;

	// Use this for initialization
    void Awake()
    {
        // Running in Awake means ratio and all positions are set before Start hooks the gesture,
        // and it needs itens and scroll already assigned.
        SetOffset(offsetItens);
    }
    
	void Start ()
    {
		startPositionScroll = scroll.transform.position;

		GetComponent<SimpleTapGesture>().StateChanged += delegate(object sender, TouchScript.Events.GestureStateChangeEventArgs args)
		{
			SimpleTapGesture gesture = sender as SimpleTapGesture;
			switch (args.State)
			{
				case TouchScript.Gestures.Gesture.GestureState.Began:
					moved = false;
					firstPosition = gesture.ScreenPosition;
					// firstPosition stays fixed for the whole drag so the release can measure it,
					// while startPosition moves with each Changed event.
					startPosition = gesture.ScreenPosition;
				break;
				case TouchScript.Gestures.Gesture.GestureState.Changed:
					targetPosition = gesture.ScreenPosition;
					// Moves the list by the pointer's y change since the last event, divided by
					// 25, so a 50 px drag moves it 2 units.
					itens.transform.Translate(0f, (targetPosition.y - startPosition.y) / 25f, 0f);
					if (-itens.transform.localPosition.y / ratio < 0)
					{
						if (-itens.transform.localPosition.y / ratio > -offsetScroll)
						{
							newScrollPos.Set(0f, -itens.transform.localPosition.y / ratio, 0f);
							scroll.transform.localPosition = newScrollPos;
						}
					}
					
					// Outside the scrollable range the bar is pinned to an end: at 0 above the
					// top, and at -offsetScroll past the bottom.
					if (itens.transform.localPosition.y < 0)
					{
						newScrollPos.Set(0f, 0f, 0f);
						scroll.transform.localPosition = newScrollPos;
					}
					else if(itens.transform.localPosition.y > -offsetUse)
					{
						newScrollPos.Set(0f, -offsetScroll, 0f);
						scroll.transform.localPosition = newScrollPos;
					}
					startPosition = targetPosition;
				break;
				case TouchScript.Gestures.Gesture.GestureState.Ended:
					// On release the whole drag since Began is added as a fling at half the drag
					// rate: 100 px adds 2 to the target y. x and z stay at resetOrigin.
					targetPosition.Set(resetOrigin.x, itens.transform.localPosition.y + (targetPosition.y - firstPosition.y) / 50f, resetOrigin.z);
					moved = true;
				break;
				case TouchScript.Gestures.Gesture.GestureState.Cancelled:
					targetPosition.Set(resetOrigin.x, itens.transform.localPosition.y + (targetPosition.y - firstPosition.y) / 50f, resetOrigin.z);
					moved = true;
				break;
				case TouchScript.Gestures.Gesture.GestureState.Failed:
					// we verify for null after the itens is destroyed
					if(gameObject!=null && itens != null)
					{
						targetPosition.Set(resetOrigin.x, itens.transform.localPosition.y + (targetPosition.y - firstPosition.y) / 50f, resetOrigin.z);
						moved = true;
					}

				break;
			}
		};
		
	
	}

    //count itens
    public void countItens()
    {
		qtdeItens = 0;
		// Each StoreItem and each ItemFreeCoinBehaviour below itens counts once, and inactive ones
		// are skipped by GetComponentsInChildren's default. Fewer than 3 makes translateItens
		// always ease back to the top.
		foreach (StoreItem storeItem in itens.GetComponentsInChildren<StoreItem>())
        {
			qtdeItens ++;
		}

		foreach (ItemFreeCoinBehaviour free in itens.GetComponentsInChildren<ItemFreeCoinBehaviour>())
		{
			qtdeItens ++;
		}


    }
	
	// Update is called once per frame
    void Update()
    {
        if (itens.activeSelf)
        {
            // The collider is solid, and easing runs, only while the list is shown.
            gameObject.collider.isTrigger = false;
            translateItens();
        }
        else
        {
            gameObject.collider.isTrigger = true;
        }
    }
	
	
	
	public void SetOffset(float offsetNew, bool count = true)
	{
		offsetUse = offsetNew;
		// Recomputed on every offset change so the bar's full travel still spans the new list
		// length.
		ratio = offsetUse / -offsetScroll;
		newScrollPos = new Vector3();
		itens.transform.localPosition = new Vector3(0f, 0f, 0f);
        resetOrigin = new Vector3(itens.transform.localPosition.x, itens.transform.localPosition.y, itens.transform.localPosition.z);

        if (count)
        {
            countItens();
        }

        moved = false;
        startPosition = targetPosition = this.transform.localPosition;
		scroll.transform.localPosition = new Vector3(0f, 0f, 0f);
	}
	
	public void translateItens()
	{
		if (moved)
		{
            // A list above the top, or one too short to scroll, eases back to zero along with the
            // bar. Lerp by speed*deltaTime covers that fraction of the remaining gap each frame,
            // so speed 6 at 60 fps covers about 10%.
            if (itens.transform.localPosition.y < 0 || qtdeItens < 3)
            {
                itens.transform.localPosition = Vector3.Lerp(itens.transform.localPosition, new Vector3(0, 0, 0), speed * Time.deltaTime);
				scroll.transform.localPosition = Vector3.Lerp(scroll.transform.localPosition, new Vector3(0, 0, 0), speed * Time.deltaTime);
                if (Vector3.Distance(itens.transform.localPosition, Vector3.zero) < .001f)
                {
                    moved = false;
                }
            }
            else if (itens.transform.localPosition.y < -offsetUse)
            {
				if (-itens.transform.localPosition.y / ratio < 0)
				{
					if (-itens.transform.localPosition.y / ratio > -offsetScroll)
					{
						newScrollPos.Set(0f, -itens.transform.localPosition.y / ratio, 0f);
						scroll.transform.localPosition = Vector3.Lerp(scroll.transform.localPosition, newScrollPos, speed * Time.deltaTime);
					}
				}
				itens.transform.localPosition = Vector3.Lerp(itens.transform.localPosition, targetPosition, speed * Time.deltaTime);
                if (Vector3.Distance(itens.transform.localPosition, targetPosition) < .001f)
                {
                    moved = false;
                }

            }
			else if(itens.transform.localPosition.y > -offsetUse)
			{
				itens.transform.localPosition = Vector3.Lerp(itens.transform.localPosition, new Vector3(0, -offsetUse, 0), speed* Time.deltaTime);
				scroll.transform.localPosition = Vector3.Lerp(scroll.transform.localPosition, new Vector3(0, -offsetScroll, 0), speed* Time.deltaTime);
				if (Vector3.Distance(itens.transform.localPosition,new Vector3(0, -offsetUse,0)) < .001f)
                 {
                     moved = false;
                 }
			}
        }
	}

	public void OnEnable()
	{
		// Re-enabling drops any pending ease and shows the list and bar from the top.
		moved = false;
		if(itens!=null)
		{
			itens.transform.localPosition = new Vector3(0f, 0f, 0f);
		}

		if(scroll!=null)
		{
			scroll.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}
}
