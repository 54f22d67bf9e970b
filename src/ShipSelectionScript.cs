using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script handles the ship selection in the ship selection scene. 
/// Attach this script on a panel. Using the next and previous buttons, you can choose different ship.
/// </summary>

public class ShipSelectionScript : MonoBehaviour {

    /// <summary>
    /// Order matters: indices 0-2 ferries, 3-4 cargo, 5 racing, 6 rescue, matching the ShipID set
    /// per type.
    /// </summary>
    public GameObject[] ShipButtons = new GameObject[7];

    // RectTransform of the gameobject which is holding all the ship buttons.
    public RectTransform ShipContent;
    // Next ship button
    public GameObject btnNext;
    // Previous ship button
    public GameObject btnPrv;

    // ID of the currently selected ship
    public int LevelID;

    public TypeOfBoat BoatType;

    private float LeftBound;
    private float RightBound;

    // Use this for initialization
    void OnEnable() {
        switch (BoatType)
        {
            case TypeOfBoat.FerryShip:
                GameManager.instance.ShipID = 0;
                RightBound = 0;
                // Each ship step is 450 wide, so -900 allows three ferries and -450 two cargo
                // ships.
                LeftBound = -900;
                for (int i = 0; i < 3; i++)
                {
                    ShipButtons[i].SetActive(true);
                }
                btnNext.SetActive(true);
                btnPrv.SetActive(true);
                break;
            case TypeOfBoat.CargoShip:
                GameManager.instance.ShipID = 3;
                RightBound = 0;
                LeftBound = -450;
                for (int i = 3; i < 5; i++)
                {
                    ShipButtons[i].SetActive(true);
                }
                btnNext.SetActive(true);
                btnPrv.SetActive(true);
                break;
            case TypeOfBoat.RacingBoat:
                GameManager.instance.ShipID = 5;
                ShipButtons[5].SetActive(true);
                btnNext.SetActive(false);
                btnPrv.SetActive(false);
                break;
            case TypeOfBoat.RescueBoat:
                GameManager.instance.ShipID = 6;
                ShipButtons[6].SetActive(true);
                btnNext.SetActive(false);
                btnPrv.SetActive(false);
                break;
            // Roaming starts at the first ship and shows all ships; -2475 is the leftmost stop for
            // paging through them.
            case TypeOfBoat.Roaming:
                GameManager.instance.ShipID = 0;
                RightBound = 0;
                LeftBound = -2475;
                for (int i = 0; i < ShipButtons.Length; i++)
                {
                    ShipButtons[i].SetActive(true);
                }
                btnNext.SetActive(true);
                btnPrv.SetActive(true);
                break;
        }
    }

    private void OnDisable()
    {
        // Resets scroll position and hides all buttons so the next OnEnable starts from the first
        // ship.
        ShipContent.localPosition = new Vector3(0, 0, 0);
        for (int i = 0; i < ShipButtons.Length; i++)
        {
            ShipButtons[i].SetActive(false);
        }
    }

    /// <summary>
    /// Use this to set the next ship
    /// Attach this function on the NEXT Button On Click()
    /// </summary>
    public void ButtonNextShip()
    {
        // Paging moves content one 450 step and keeps ShipID in step with the visible ship.
        if (ShipContent.localPosition.x > LeftBound)
        {
            ShipContent.localPosition -= new Vector3(450, 0, 0);
            GameManager.instance.ShipID++;
        }
    }

    /// <summary>
    /// Use this to set the previous ship.
    /// Attach this function on the PREV Button On Click()
    /// </summary>
    public void ButtonPrvShip()
    {
        if (ShipContent.localPosition.x < RightBound)
        {
            ShipContent.localPosition += new Vector3(450, 0, 0);
            GameManager.instance.ShipID--;
        }
    }

}
