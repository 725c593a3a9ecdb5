/*
 * Runs a horizontal carousel: AddObjectSlider lays objects out in a row under the moving slider
 * and stores one slider target per object. A tap gesture compares release and press x to call
 * GoLeft or GoRight, which step the shown index, pick its stored target and toggle the arrows.
 * Update eases the slider toward that target, clears the moved lock after a short wait and prints
 * the counter. Objects must be added before stepping has any target.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript;
using UnityEngine.UI;
using TouchScript.Events;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class SliderDinoBehaviour : MonoBehaviour
{
    public float distanceObjects, sliderDistance;
    public Transform startPosition;
    private Vector3 currentPosition;
    public float dumpSlider;
    public Vector3 positionToGo;
    public Transform moveObjectSlider;
    public bool moved;
	public Vector2 startPositionSlider,firstPositionSlider;
    public GameObject previousArrow, nextArrow;

    private Vector3 targetPosition;
    private int currentObjectShow, totalObjects;
    private float currentTimeToWaitMove;
    private List<Vector3> positionsSlider = new List<Vector3>();

    public TextMesh textCurrentDino;
    public float minSlid;

    void Awake()
    {
        previousArrow.SetActive(false);
        currentPosition = moveObjectSlider.position;
        positionToGo = moveObjectSlider.position;

        GetComponent<SimpleTapGesture>().StateChanged += (object sender, GestureStateChangeEventArgs args) =>
        {
            var gesture = sender as SimpleTapGesture;
            switch (args.State)
            {
                case Gesture.GestureState.Began:               
                    firstPositionSlider = gesture.ScreenPosition;
                    startPositionSlider = gesture.ScreenPosition;
                    currentTimeToWaitMove = 0;
                    break;
                case Gesture.GestureState.Changed:                   
                    break;
                case Gesture.GestureState.Ended:
                    targetPosition = gesture.ScreenPosition;

                      // moved lets one release cause at most one step; Update clears it after 0.05
                      // s, as do Cancelled and Failed.
                      if (!moved)
                    {
                        // With minSlid 50 and a press at x 100, a release at 180 gives 80 and
                        // calls GoLeft, while a release at 130 steps nowhere but still sets moved.
                        if (gesture.ScreenPosition.x - startPositionSlider.x > minSlid)
                        {
                                                      
                            GoLeft();
                        }
                        else if (gesture.ScreenPosition.x - startPositionSlider.x < -minSlid)
                        {
                            
                            GoRight();
                        }
                        moved = true;
                    }
                    break;
                case Gesture.GestureState.Cancelled:
                    moved = false;
                    break;
                case Gesture.GestureState.Failed:
                    if (this.gameObject != null)
                    {
                        moved = false;
                    }
                    break;
            }
        };
    }


    void Update()
    {
        if (positionToGo != moveObjectSlider.transform.position)
        {
            // Lerp clamps its factor to 1, so a dumpSlider times frame time of 1 or more snaps
            // straight to the target.
            moveObjectSlider.position = Vector3.Lerp(
                moveObjectSlider.position, positionToGo, Time.deltaTime * dumpSlider);
        }

        if(moved)
        {
            currentTimeToWaitMove += Time.deltaTime;
            if(currentTimeToWaitMove > 0.05f)
            {
                moved = false;
            }
        }

        // The index is shown one-based; with no objects added this reads "1 / 0".
        textCurrentDino.text = (currentObjectShow+1)+" / "+totalObjects;
    }


    public void AddObjectSlider(GameObject objToAdd)
    {
        objToAdd.transform.parent = moveObjectSlider;
        objToAdd.transform.position = currentPosition;
        // The target keeps the placement point with x negated, so with distanceObjects 5 and a
        // start x of 0, items sit at x 0, 5, 10 and the targets are x 0, -5, -10.
        positionsSlider.Add(new Vector3(currentPosition.x*-1, currentPosition.y,currentPosition.z));
        currentPosition.x +=distanceObjects;
        totalObjects++;
    }

    public void GoLeft()
    {
        // Stops at the first object, so index 0 stays put.
        if (currentObjectShow > 0)
        {
            currentObjectShow--;
            positionToGo = positionsSlider[currentObjectShow];
            // Only the previous arrow hides at the first object, and the next arrow is always
            // re-shown after a step back.
            if(currentObjectShow == 0)
            {
                previousArrow.SetActive(false);
                nextArrow.SetActive(true);
            }
            else
            {
                previousArrow.SetActive(true);
                nextArrow.SetActive(true);
            }
        }
       
    }

    public void GoRight()
    {
        // With no objects this reads 0 < -1 and does nothing, so the list is never indexed empty.
        if (currentObjectShow < totalObjects -1)
        {
            currentObjectShow++;
            positionToGo = positionsSlider[currentObjectShow];
            if (currentObjectShow == totalObjects -1)
            {
                nextArrow.SetActive(false);
                previousArrow.SetActive(true);
            }
            else
            {
                previousArrow.SetActive(true);
                nextArrow.SetActive(true);
            }
        }
       
    }
}
