/*
 * Runs the car-selection screen, where count is the index 0 to 4 of the shown car. Each frame the
 * camera eases to camPos[count], the slider handle eases to a fixed x for that index, and the
 * chosen car slides forward while the others slide back. The start index and the unlock limit both
 * come from the saved LevelNo divided by two. Arrow buttons wrap the index and refresh the level
 * label and the lock state. Pressing play stores the index as SelectedCar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour 
{
	public GameObject handle;
	public GameObject[] title;
	/// <summary>
	/// Kept in 0..4 by the clamp in Awake and by the wrap in btnLeft and btnRight.
	/// </summary>
	int count;
	public GameObject[] Cars;
	public GameObject[] camPos;
    public GameObject play;
    public GameObject lock_image;

    public int beginner_cars;
    public Text car_text;
    /// <summary>
    /// Shows the level each car belongs to; an index outside 0..4 leaves the text unchanged.
    /// </summary>
    void txtShow()
    {
        if (count == 0)
        {
            car_text.text = "Level 1";
        }
        else if (count == 1)
        {
            car_text.text = "Level 2";
        }
        else if (count == 2)
        {
            car_text.text = "Level 4";
        }
        else if (count == 3)
        {
            car_text.text = "Level 6";
        }
        else if (count == 4)
        {
            car_text.text = "Level 8";
        }
    }
    /// <summary>
    /// Uses integer division, so LevelNo 3 gives 1: cars 0 and 1 show Play, and the rest show the
    /// lock.
    /// </summary>
    void carSelection()
    {
        if (count<=PlayerPrefs.GetInt("LevelNo")/2)
        {
            lock_image.SetActive(false);
            play.SetActive(true);
        }
        else
        {
            lock_image.SetActive(true);
            play.SetActive(false);
        }
    }
	void Awake()
	{
		// Fixed camera angle; Update changes only the camera position afterwards.
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3(26.61002f, 210f, 2.587677f));
        beginner_cars = PlayerPrefs.GetInt("BeginnerCar");
        // For example, LevelNo 10 or 11 gives 5, which is one past the last car and is clamped to
        // 4.
        count = PlayerPrefs.GetInt("LevelNo") / 2;
        if (count == 5)
            count = 4;
        txtShow();
        GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views.CarSelection_View);
        carSelection();
        MoPubAds.hideBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
    }

	public void btnRight()
	{
		// Wraps from 4 back to 0, as btnLeft wraps 0 to 4.
		count++;
        if (count > 4)
        {
            count = 0;
        }
        txtShow();
        carSelection();
	}

	public void btnLeft()
	{
		count--;
        if (count < 0)
        {
            count = 4;
        }
        txtShow();
        carSelection();
	}

	void Update () 
	{
        if (count == 5)
        {
            Camera.main.transform.position = new Vector3(Mathf.Lerp(Camera.main.transform.position.x, camPos[4].transform.position.x, .08f), Mathf.Lerp(Camera.main.transform.position.y, camPos[4].transform.position.y, .08f), Mathf.Lerp(Camera.main.transform.position.z, camPos[4].transform.position.z, .08f));

        }
        else
        {
            // Eases 8% of the remaining distance per frame, so the speed depends on frame rate.
            Camera.main.transform.position = new Vector3(Mathf.Lerp(Camera.main.transform.position.x, camPos[count].transform.position.x, .08f), Mathf.Lerp(Camera.main.transform.position.y, camPos[count].transform.position.y, .08f), Mathf.Lerp(Camera.main.transform.position.z, camPos[count].transform.position.z, .08f));
        }

        // The handle's y is pinned at 40 and its z is taken from this object's world z.
        if (count == 0)
            handle.transform.localPosition = new Vector3(Mathf.Lerp(handle.transform.localPosition.x, -350, .08f), 40, transform.position.z);
        else if (count == 1)
            handle.transform.localPosition = new Vector3(Mathf.Lerp(handle.transform.localPosition.x, -172.5f, .08f), 40, transform.position.z);
        else if (count == 2)
            handle.transform.localPosition = new Vector3(Mathf.Lerp(handle.transform.localPosition.x, 5.5f, .08f), 40, transform.position.z);
        else if (count == 3)
            handle.transform.localPosition = new Vector3(Mathf.Lerp(handle.transform.localPosition.x, 185, .08f), 40, transform.position.z);
        else if (count == 4)
            handle.transform.localPosition = new Vector3(Mathf.Lerp(handle.transform.localPosition.x, 365, .08f), 40, transform.position.z);




            CarsPosionting (count);
	}



	/// <summary>
	/// The car at index val eases toward z 8 and every other car toward z 5, moving Time.deltaTime
	/// of the gap; at 60 fps that is about 1.7% per frame.
	/// </summary>
	public void CarsPosionting(int val)
	{
		for(int a=0;a<Cars.Length;a++)
		{
			if(a == val)
			{
				Cars[a].transform.position = new Vector3(Cars[a].transform.position.x, Cars[a].transform.position.y,Mathf.Lerp(Cars[a].transform.position.z, 8f, Time.deltaTime) );
			}
			else
			{
				Cars[a].transform.position = new Vector3(Cars[a].transform.position.x, Cars[a].transform.position.y,Mathf.Lerp(Cars[a].transform.position.z, 5f, Time.deltaTime) );
			}
		}
	}

	public void btnEvents(string name)
	{
        if (name == "back")
		{
			Application.LoadLevel ("MainMenu");
		}
		else if(name == "play")
		{
			// The play button is visible only when carSelection found this index unlocked.
			PlayerPrefs.SetInt("SelectedCar",count);
			Application.LoadLevel("Loading");
		}
	}
}
