/*
 * Shows the first n stars of the list and hides the rest, then re-lays out the grid. For example,
 * n of 3 with five stars shows indexes 0 to 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stars : MonoBehaviour {
	public List<GameObject> stars;
	public UIGrid grid;

	public void setNumStars(int n){
		stars.ForEach(x=>{x.SetActive(stars.IndexOf(x) < n);});
		grid.Reposition ();
	}
}
