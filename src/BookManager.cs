/*
 * Drives a horizontally scrolling book. Start spaces the pages distancePages apart. NextPage and
 * PreviousPage shift a target x by scrollDistance, and Update eases the parent toward that target
 * and refreshes the page counter. currentPage stays between 0 and the last page, and the next and
 * previous buttons are hidden at either end. IsFounded tells pages which pictures are unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class BookManager : MonoBehaviour 
{
	public PageBookBehaviour[] pages;
	public GameObject parentPages;
	public float distancePages;
	public float dumbChangePages;
	public float scrollDistance;
	private int currentPage;
	private Vector3 positionToGo;
	public GameObject buttonNext;
	public GameObject buttonPrevious;
	public TextMesh numberPagesText;


	public List<GameObject> pictures;

	void Start () 
	{
		// Page 0 keeps its place and each later page goes distancePages to the right of the one
		// before; with x 0 and a distance of 5, the pages sit at 0, 5 and 10.
		float previousX = pages[0].transform.position.x;

		for(int i=1; i < pages.Length; i++)
		{

			Vector3 pagePosition = pages[i].transform.position;
			pagePosition.x = previousX + distancePages;

			previousX = pagePosition.x;
			pages[i].transform.position = pagePosition;
		}

		positionToGo = parentPages.transform.position;

		buttonPrevious.SetActive(false);
	}
	
	void Update () 
	{

		if(parentPages.transform.position != positionToGo)
		{
			// Each frame this closes a share of the gap set by deltaTime * dumbChangePages, so the
			// motion slows as it nears the target.
			parentPages.transform.position = Vector3.Lerp(parentPages.transform.position, positionToGo, Time.deltaTime * dumbChangePages);
		}

		numberPagesText.text = (currentPage+1) + " / " + pages.Length;
	}

	public void NextPage()
	{
		if(currentPage < pages.Length-1)
		{
			positionToGo.x -= scrollDistance;
			currentPage ++;
		}

		if(currentPage == pages.Length-1)
		{
			buttonNext.SetActive(false);
		}
		else
		{
			buttonNext.SetActive(true);
		}

		if(currentPage == 0)
		{
			buttonPrevious.SetActive(false);
		}
		else
		{
			buttonPrevious.SetActive(true);
		}
	}

	public void PreviousPage()
	{
		if(currentPage > 0)
		{
			positionToGo.x += scrollDistance;
			currentPage --;
		}

		if(currentPage == 0)
		{
			buttonPrevious.SetActive(false);
		}
		else
		{
			buttonPrevious.SetActive(true);
		}

		if(currentPage == pages.Length-1)
		{
			buttonNext.SetActive(false);
		}
		else
		{
			buttonNext.SetActive(true);
		}
	}

	public bool IsFounded(GameObject picture)
	{
		// A picture is found if it sits at some index i with isActivePicture(i) true, so the list
		// order must match ApplicationController's picture indices.
		for (int i = 0; i < pictures.Count; i++) 
		{
			if(picture == pictures[i] && ApplicationController.isActivePicture(i))
			{
				return true;
			}
		}

		return false;
	}
}
