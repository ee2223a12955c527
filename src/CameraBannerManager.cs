using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds banners parented under this object and shows one at a time, rotating to the next every
/// five seconds while more than one exists. Update, the paging methods and ShowCameraBanner share
/// currentCameraBannerIndex and currentTime, and paging resets the timer so a manual change gets a
/// full interval. Each added banner scales this whole object to 1.1 through its on callback and
/// back to 1 through its off callback, each over 0.2 seconds.
/// </summary>
public class CameraBannerManager : MonoBehaviour
{
	private const float BANNER_CHANGE_TIME = 5f;

	private List<CameraBanner> cameraBannerList = new List<CameraBanner>();

	private int currentCameraBannerIndex;

	private float currentTime = 0f;
	
	// Update is called once per frame
	void Update()
	{
		if(cameraBannerList.Count == 0)
		{
			return;
		}
		// The current banner is re-shown every frame, which is how the first banner becomes
		// visible without an explicit call.
		cameraBannerList[currentCameraBannerIndex].IsShow = true;
		if(cameraBannerList.Count > 1)
		{
			currentTime += Time.deltaTime;
			if(currentTime >= BANNER_CHANGE_TIME)
			{
				// With three banners, index 2 becomes 3, which is not below Count, so it wraps to
				// 0.
				++currentCameraBannerIndex;
				currentTime = 0f;
				if (currentCameraBannerIndex >= cameraBannerList.Count)
				{
					currentCameraBannerIndex = 0;
				}
				for (int i=0;i<cameraBannerList.Count;++i)
				{
					if (i == currentCameraBannerIndex)
					{
						cameraBannerList[i].IsShow = true;
					}
					else
					{
						cameraBannerList[i].IsShow = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// An index outside the list hides every banner and leaves the current index as it was, apart
	/// from the wrap to 0, so the next Update shows that banner again.
	/// </summary>
	public void ShowCameraBanner(int cameraBannerIndex)
	{
		currentTime = 0f;
		if (currentCameraBannerIndex >= cameraBannerList.Count)
		{
			currentCameraBannerIndex = 0;
		}
		for (int i=0;i<cameraBannerList.Count;++i)
		{
			if (i == cameraBannerIndex)
			{
				currentCameraBannerIndex = cameraBannerIndex;
				cameraBannerList[i].IsShow = true;
			}
			else
			{
				cameraBannerList[i].IsShow = false;
			}
		}
	}

	public void NextPage()
	{
		if (cameraBannerList.Count > 1)
		{
			++currentCameraBannerIndex;
			currentTime = 0f;
			if (currentCameraBannerIndex >= cameraBannerList.Count)
			{
				currentCameraBannerIndex = 0;
			}
		ShowCameraBanner (currentCameraBannerIndex);
		}
	}

	public void PreviousPage()
	{
		if (cameraBannerList.Count > 1)
		{
			--currentCameraBannerIndex;
			currentTime = 0f;
			if (currentCameraBannerIndex < 0)
			{
				currentCameraBannerIndex = cameraBannerList.Count-1;
			}
		ShowCameraBanner (currentCameraBannerIndex);
		}
	}

	public void AddCameraBanner(CameraBanner cameraBanner)
	{
		// Places the banner at a fixed local offset with unit scale under this object.
		cameraBanner.gameObject.transform.parent = this.gameObject.transform;
		cameraBanner.gameObject.transform.localPosition = new Vector3(0f,10f,0f);
		cameraBanner.gameObject.transform.localScale = Vector3.one;
		cameraBanner.changeOnCallback = delegate(GameObject obj) { 
			iTween.ScaleTo (this.gameObject,new Vector3(1.1f,1.1f,1.1f),0.2f); 
		};
		cameraBanner.changeOffCallback = delegate(GameObject obj) { 
			iTween.ScaleTo (this.gameObject,Vector3.one,0.2f);
		};
		cameraBannerList.Add(cameraBanner);
	}

	/// <summary>
	/// NextPage acts only when at least two banners remain. The last check keeps the index inside
	/// the shortened list; with the list empty it becomes 0, and Update returns early.
	/// </summary>
	public void RemoveCameraBanner(int cameraBannerIndex)
	{
		Destroy (cameraBannerList[cameraBannerIndex].gameObject);
		cameraBannerList.RemoveAt (cameraBannerIndex);
		NextPage ();
		if (currentCameraBannerIndex >= cameraBannerList.Count)
		{
			currentCameraBannerIndex = 0;
		}
	}
}
