/*
 * Places the speed slider and the steering control on opposite screen sides for left- or
 * right-handed play and keeps the choice in PlayerPrefs. Only whether the LeftHand or RightHand
 * key exists matters. Each setter writes its own key and deletes the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLeftHandRightHand : MonoBehaviour
{
    public GameObject SpeedSlider;
    public GameObject Steering;
    public Image LeftButtonSelected;
    public Image RightButtonSelected;

    // Use this for initialization
    void Start()
    {
        // Positions use integer half-screen sizes. At 1920x1080 the left-hand layout puts the
        // slider at x -900 and the steering at (810, -480).
        if (PlayerPrefs.HasKey("LeftHand"))
        {
            SpeedSlider.GetComponent<RectTransform>().localPosition = new Vector3(-Screen.width / 2 + 60, 0, 0);
            Steering.GetComponent<RectTransform>().localPosition = new Vector3(Screen.width / 2 - 150, -Screen.height / 2 + 60, 0);

            LeftButtonSelected.enabled = true;
            RightButtonSelected.enabled = false;
        }

        // Checked second, so if both keys exist the right-hand layout wins. With neither key, the
        // scene layout is left as it is.
        if (PlayerPrefs.HasKey("RightHand"))
        {
            SpeedSlider.GetComponent<RectTransform>().localPosition = new Vector3((Screen.width / 2) - 60, 0, 0);
            Steering.GetComponent<RectTransform>().localPosition = new Vector3(-Screen.width / 2 + 150, -Screen.height / 2 + 60, 0);

            RightButtonSelected.enabled = true;
            LeftButtonSelected.enabled = false;
        }
    }

    public void SetToRightHand()
    {
        PlayerPrefs.SetString("RightHand", "Yes");

        SpeedSlider.GetComponent<RectTransform>().localPosition = new Vector3((Screen.width / 2) - 60, 0, 0);
        Steering.GetComponent<RectTransform>().localPosition = new Vector3(-Screen.width / 2 + 150, -Screen.height / 2 + 60, 0);

        RightButtonSelected.enabled = true;
        LeftButtonSelected.enabled = false;

        PlayerPrefs.DeleteKey("LeftHand");
    }

    public void SetToLeftHand()
    {
        PlayerPrefs.SetString("LeftHand", "Yes");

        SpeedSlider.GetComponent<RectTransform>().localPosition = new Vector3(-Screen.width / 2 + 60, 0, 0);
        Steering.GetComponent<RectTransform>().localPosition = new Vector3(Screen.width / 2 - 150, -Screen.height / 2 + 60, 0);

        LeftButtonSelected.enabled = true;
        RightButtonSelected.enabled = false;

        PlayerPrefs.DeleteKey("RightHand");
    }
}
