/*
 * Acts as a tap button inside a store item. Pressing swaps the logo texture to buttonDown, and a
 * completed tap restores buttonUp and consumes the parent StoreItem if it can be bought. Each
 * frame the collider becomes a trigger while the logo is not rendered by any camera, and a solid
 * collider while it is.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Events;

public class NavigateCharButton : MonoBehaviour {

	
	private StoreItem item;
	private Vector3 localPress;
	public GameObject logo;
	public Texture buttonUp, buttonDown;
	
	// Use this for initialization
	void Start () {
		// Requires this object's parent to hold the StoreItem that the tap acts on.
		item = this.gameObject.transform.parent.GetComponent<StoreItem>();
		localPress = new Vector3();
		
		if (GetComponent<TapGesture>() != null)
        {
            GetComponent<TapGesture>().StateChanged += OnStateChanged;
        }
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!logo.renderer.isVisible)
		{
			gameObject.collider.isTrigger = true;
			
		}else
		{
			gameObject.collider.isTrigger = false;
		}
				
	}
	
	 private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
    {
        TapGesture gesture = sender as TapGesture;
		
        switch (e.State)
        {
            case Gesture.GestureState.Began:
				
				//change button
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonDown;
				
                localPress = gesture.ScreenPosition;
                break;
            case Gesture.GestureState.Changed:
				
                break;
            case Gesture.GestureState.Ended:
				
				//change button
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				
				// Consumption happens only on Ended and only when CanBuy allows it; Cancelled and
				// Possible just reset the texture.
				if(item.CanBuy()) item.ConsumeItem();

				break;
				
			case Gesture.GestureState.Cancelled:
				
				//change button
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				
                break;
				
            case Gesture.GestureState.Possible:
				
				//change button
				logo.GetComponent<MeshRenderer>().material.mainTexture = buttonUp;
				
                break;
        }
    }
	
}
