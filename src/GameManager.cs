/*
 * Runs the boat game's menus, player ship spawning, mission setup and end-of-level scoring through
 * one scene-wide instance that Start assigns. A level is chosen through LevelSelected, or
 * ButtonRoaming for free play, and ButtonShip then spawns the chosen prefab. For mission play,
 * SpawnShip calls MissionObjectives, which pulls the level's data from LevelManager, resets
 * Health, the timer and the time scale, and fills in the objective texts. During play, GetDamage,
 * RescueMe and outside calls to PlayerStates end the level. PlayerStates grades stars and XP,
 * stores progress in PlayerPrefs and opens the end panel through IsGameOver. Time.timeScale is
 * shared by the pause, resume and back buttons and by mission setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Start sets this to the manager, so it stays null until Start has run. LevelID and GetDamage
	/// reach the manager through it.
	/// </summary>
	public static GameManager instance = null;
	public GameObject PanalGameOver;
	public GameObject TPSCam;
	public GameObject FPSCam;
	public GameObject SpeedController;
	public GameObject buttonChangeCam;
	public GameObject Steering;
	public GameObject PlayerBoat;
	public bool GameOver;
	public Text txtInfo;
	public Text txtMsg;
	public Text txtSpeed;
	/// <summary>
	/// MissionObjectives clears this, and PlayerStates sets it while grading a cargo, racing or
	/// rescue result.
	/// </summary>
	public bool isnihealth;

    public List<GameObject> ListOfShips = new List<GameObject>();
	public List<Transform> SpawnPoints = new List<Transform>();
	/// <summary>
	/// MissionObjectives resets this to 100 for each mission, and each GetDamage call removes 33.
	/// The trace is 100, 67, 34, 1, -32, so the fourth hit ends the game. The health bar fill is
	/// Health/100.
	/// </summary>
	public float Health = 100;
	public GameObject PanelSelelctShip;
	public GameObject PanelHome;
	public GameObject PanelLevels;
	public GameObject PanelSettings;
	public GameObject resume;
	public GameObject CameraUI;
	public GameObject[] botes;
	public GameObject homepage;
	public GameObject controller;
	/// <summary>
	/// This indexes ListOfShips in SpawnShip. Ids 5 and 6 get only the CamParent camera rig, with
	/// steering, speed and camera switching hidden.
	/// </summary>
	public int ShipID;
	/// <summary>
	/// Levels are numbered from 1, so level n uses SpawnPoints[n-1] and LevelObjectives child n-1.
	/// </summary>
	public int SelectedLevel;
	public Image HealthBar;
	/// <summary>
	/// Points at the menu camera, the first-person camera or the third-person rig's camera,
	/// depending on which view is showing.
	/// </summary>
	public Camera ActiveCamera;
	public GameObject TimerObject;
	public TypeOfBoat ShipType;
	public Text levenodis;
	public Text levenoathome;
	public Text txtObjective;
	public static bool ishome;
	public Transform LevelObjectives;
	public GameObject recing;
	public GameObject resuse;
	public GameObject PanelHUD;

        public float xp_points;
	public Transform Destination;
	/// <summary>
	/// Loaded from the level's RepNeed. PlayerStates gives its top grades only when this is 0.
	/// tempRep keeps the starting value for the objective text.
	/// </summary>
	public int RepPoint;
	public bool WithoutDamage;
	/// <summary>
	/// RescueMe lowers this by one per call. The rescue level is graded only at exactly 0.
	/// </summary>
	public int NoOfPeopleToRescue;
	public bool isrestart;

	public float PlayerXP;
	public int Stars;

	public Text txtObjective1;
	public Text txtObjective2;
	public Text txtObjective3;
	public Image imgObjective1;
	public Image imgObjective2;
	public Image imgObjective3;
	public Image imgGamestatus;
	public GameObject btn_GameoverClose;
	public GameObject Racingboats;

	public Sprite spr_pause;
	public Sprite spr_failed;
	public Sprite spr_levelcompleted;
	public Sprite spr_done;
	public Sprite spr_notdone;
	/// <summary>
	/// ButtonShip reads this from the saved "LevelNo" key, defaulting to 1. Example: with
	/// PlayedTill 3, finishing level 2 (3 &lt; 3 is false) writes nothing, while finishing level 3
	/// (3 &lt; 4) saves LevelNo 4.
	/// </summary>
	int PlayedTill;
	/// <summary>
	/// MissionObjectives sets this to the race's checkpoint count. PlayerStates counts the race as
	/// won only when it is back at 0.
	/// </summary>
	public int checkpointTouched;


	/// <summary>
	/// ButtonShip picks one of these at random for each roaming spawn, so the array needs at least
	/// one entry.
	/// </summary>
	public Transform[] RoamingSpawnPoints;

	public GameObject DestinationPointer;
	/// <summary>
	/// Filled with the current race's checkpoints. PlayerStates decides a race only once this list
	/// is empty.
	/// </summary>
	public List<Transform> CheckpointList = new List<Transform>();

	
	void Start()
	{
		if (this.gameObject.name == "Racing boat(Clone)") {
		} else if (this.gameObject.name == "RescueBoat(Clone)") {
		}

	    // The end panel stays hidden, and the menu camera counts as active until a ship spawns.
	    PanalGameOver.SetActive(false);
		ActiveCamera = CameraUI.GetComponent<Camera>();

		// On first run PlayerXP is seeded at 0 and stored, so the key exists from then on.
		if(PlayerPrefs.HasKey("PlayerXP"))
		{
			PlayerXP = PlayerPrefs.GetFloat("PlayerXP");
		}
		else
		{
			PlayerXP = 0;
        	PlayerPrefs.SetFloat("PlayerXP", PlayerXP);
		}

        // Scripts whose Start runs before this one still see instance as null.
        instance = this;
	}



	int tempRep;
	int tempRescue;

	/// <summary>
	/// Refreshes both level labels every frame from SelectedLevel, for example "level: 4".
	/// </summary>
	void Update () {

		levenoathome.text = "level: " + SelectedLevel.ToString();
		levenodis.text = "level: " + SelectedLevel.ToString();
		if (Input.GetKeyDown (KeyCode.Escape))
        {
		}

	}

	// the game starts again
    // should restart the game 
	public void ButtonRetry()
	{
		Audio_Controller.instance.EngineLoop.Play();

		// Copies BoatController's slider value into the speed slider before the reload.
		this.SpeedController.GetComponent<Slider>().value = BoatController.instance.SliderValue;
		// Scene 0 is the first scene in the build list. Reloading it discards this manager and
		// every spawned ship, but values saved in PlayerPrefs survive.
		SceneManager.LoadScene(0);
		
	}

	/// <summary>
	/// Switches views according to which camera is active; if neither is active, nothing changes.
	/// Going first-person parents the third-person rig under the player boat and sets
	/// BoatController's flag. Going back selects the rig's first child as the camera.
	/// </summary>
	public void ChangeCamera()
	{
		if(TPSCam.gameObject.activeSelf == true)
		{
			TPSCam.gameObject.SetActive(false);
			FPSCam.gameObject.SetActive(true);
			TPSCam.transform.parent = PlayerBoat.transform;
			ActiveCamera = FPSCam.GetComponent<Camera>();
			BoatController.instance.isFPSCam = true;
		}
		else if(FPSCam.gameObject.activeSelf == true)
		{
			FPSCam.gameObject.SetActive (false);
			TPSCam.gameObject.SetActive (true);
			ActiveCamera = TPSCam.transform.GetChild (0).GetComponent<Camera> ();    
		}
	}


	public void ResetSlider(int n)
	{
	}


	/// <summary>
	/// Grades a finished level by ship type. Each successful branch adds XP, saves it, sets the
	/// objective icons, calls IsGameOver and unlocks the next level.
	/// </summary>
	public void PlayerStates(TypeOfBoat type)
	{
		switch (type) {
		case TypeOfBoat.FerryShip:
			// Health is compared with exactly 100, so one GetDamage hit (100 to 67) already rules
			// out the three- and two-star grades.
			if (this.RepPoint == 0 && this.Health == 100) {

				// With xp_points 90, three stars add 90, two stars add (90/3)*2 = 60 and one star
				// adds 30. The division is in floats, so 100 gives 33.33 per third.
				PlayerXP = PlayerXP + xp_points;
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 3;

				Audio_Controller.instance.LEVELFINISH ();

				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_done;
				this.imgObjective3.sprite = spr_done;

				// IsGameOver runs isTimeOver, which replaces the completed sprite set above with
				// the failed one if time ran out or Health is 0 or less.
				this.IsGameOver ();

				// The next level is saved only when it is beyond the progress read in ButtonShip,
				// so replaying an old level never lowers LevelNo.
				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}
				

			} else if (this.RepPoint != 0 && this.Health == 100) {

				PlayerXP = PlayerXP + ((xp_points / 3) * 2);
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 2;

				Audio_Controller.instance.LEVELFINISH ();

				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_done;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} else if (this.RepPoint != 0 && this.Health != 100) {

				PlayerXP = PlayerXP + ((xp_points / 3));
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 1;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_notdone;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} else if (this.RepPoint == 0 && this.Health != 100) {

				PlayerXP = PlayerXP + ((xp_points / 3));
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 1;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_notdone;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} 
			break;
		case TypeOfBoat.CargoShip:

			// Uses the same four grades and XP shares as the ferry branch.
			isnihealth = true;

			if (this.RepPoint == 0 && this.Health == 100) {

				PlayerXP = PlayerXP + xp_points;
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 3;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_done;
				this.imgObjective3.sprite = spr_done;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}

			} else if (this.RepPoint != 0 && this.Health == 100) {


				// As in the ferry branch, the cargo ship gives 2 stars when rep points remain but
				// no damage was taken.
				PlayerXP = PlayerXP + ((xp_points / 3) * 2);
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 2;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_done;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} else if (this.RepPoint != 0 && this.Health != 100) {

				PlayerXP = PlayerXP + ((xp_points / 3));
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 1;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_notdone;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} else if (this.RepPoint == 0 && this.Health != 100) {

				PlayerXP = PlayerXP + ((xp_points / 3));
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 1;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_notdone;
				this.imgObjective3.sprite = spr_notdone;

				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}


			} 
			break;
		case TypeOfBoat.RacingBoat:
			isnihealth = true;
			// While any checkpoint remains in the list, this case does nothing and the race is not
			// decided.
			if(CheckpointList.Count == 0)
			{
				// A checkpointTouched of 0 means every checkpoint counted from the start was
				// reached, so the race is won with full XP.
				if (checkpointTouched == 0)
				{
					Audio_Controller.instance.LEVELFINISH ();
					this.imgGamestatus.sprite = spr_levelcompleted;
					this.imgObjective1.sprite = spr_done;

					Stars = 3;
					PlayerXP = PlayerXP + xp_points;

					if(this.PlayedTill < SelectedLevel+1)
					{
						PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
					}

				}
				else
				{
					// A lost race plays the failure sound and sets zero stars, but still adds
					// two-thirds of the XP. It does not unlock the next level.
					Audio_Controller.instance.LEVELFAILD ();

					this.imgGamestatus.sprite = spr_failed;
					this.imgObjective1.sprite = spr_notdone;

					Stars = 0;
					PlayerXP = PlayerXP + ((xp_points / 3) * 2);
				}
				// XP is saved for both race outcomes.
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);

				// The second objective is marked done whether the race was won or lost.
				this.imgObjective2.sprite = spr_done;

				this.IsGameOver ();

			}
			break;
		case TypeOfBoat.RescueBoat:
			isnihealth = true;
			// RescueMe calls here when its count reaches 0. Above 0, this case leaves everything
			// unchanged.
			if (NoOfPeopleToRescue == 0) {

				PlayerXP = PlayerXP + xp_points;
				PlayerPrefs.SetFloat("PlayerXP" ,PlayerXP);
				Stars = 3;

				Audio_Controller.instance.LEVELFINISH ();


				this.imgGamestatus.sprite = spr_levelcompleted;
				this.imgObjective1.sprite = spr_done;
				this.imgObjective2.sprite = spr_done;
				this.IsGameOver ();

				if(this.PlayedTill < SelectedLevel+1)
				{
					PlayerPrefs.SetInt ("LevelNo", SelectedLevel + 1);
				}
			}
			break;


		default:
			break;
		}
	}

	/// <summary>
	/// Opens the end panel with the resume button hidden and requests an interstitial ad.
	/// isTimeOver runs first so it can mark the result as failed.
	/// </summary>
	public void IsGameOver()
	{
		isTimeOver();
		var pl = PlayerPrefs.GetFloat ("PlayerXP");
		PanalGameOver.SetActive(true);
		resume.SetActive(false);
		Admob.admob.ShowInterstitialAd ();
	}

	/// <summary>
	/// Hides the close button and the timer. When Timer.instance reports no time left, or Health is
	/// 0 or less, it plays the failure sound and switches the status image to failed.
	/// </summary>
	void isTimeOver()
	{
       btn_GameoverClose.SetActive(false);
		TimerObject.SetActive(false);
		if (Timer.instance.TimeLeft <= 0 || this.Health <= 0) {
			Audio_Controller.instance.LEVELFAILD ();
			this.imgGamestatus.sprite = spr_failed;
			Admob.admob.ShowInterstitialAd ();

		}
    }

	public void DisplaySpeed(float speed)
	{
		// A speed of 3.456 shows as "Speed : 3.46 m/s".
		txtSpeed.text = "Speed : " + speed.ToString("0.00") + " m/s";
	}


	/// <summary>
	/// index is used only in roaming play. A mission spawn uses the ShipID field and SelectedLevel
	/// instead.
	/// </summary>
	public void ButtonShip(int index)
	{
		if (this.ShipType == TypeOfBoat.Roaming) 
		{
			SpawnShipAtRoamingPoint (index);
		}
		else
		{
			if(PlayerPrefs.HasKey("LevelNo"))
			{
				// PlayedTill is loaded here, before spawning, so the later PlayerStates check
				// compares against saved progress.
				PlayedTill = PlayerPrefs.GetInt ("LevelNo");
			}
			else
			{
				PlayedTill = 1;
			}
			SpawnShip (ShipID, SelectedLevel);
		}

		
		PanalGameOver.SetActive(false);
    }

	void SpawnShipAtRoamingPoint(int index)
	{
		DestinationPointer.SetActive (false);

		// Destroys the current player and its camera rig before spawning, so the game holds one
		// player-tagged ship.
		if (GameObject.FindGameObjectWithTag ("Player") != null) 
		{
			if (GameObject.Find("CamParent") != null) 
			{
				Destroy (GameObject.Find("CamParent").gameObject);
			}
			Destroy (GameObject.FindGameObjectWithTag ("Player").gameObject);
		}



		// The int overload of Random.Range excludes the upper bound, so 4 points give an index
		// from 0 to 3.
		int r = Random.Range (0, RoamingSpawnPoints.Length);

		// Prefabs 5 and 6 use only a CamParent rig and no steering, speed or camera switch
		// controls.
		if (index == 5 || index == 6) 
		{
			GameObject ship = Instantiate (this.ListOfShips[index], RoamingSpawnPoints[r].position, RoamingSpawnPoints[r].rotation);
			ship.tag = "Player";
			this.PlayerBoat = ship;
			PanelSelelctShip.SetActive (false);
			Steering.SetActive (false);
			this.SpeedController.SetActive (false);
			this.buttonChangeCam.SetActive (false);
			// The rig is looked up under the new ship, since Unity's Destroy only takes effect at the
			// end of the frame and a scene-wide Find may still return the old one.
			this.TPSCam = ship.transform.Find("CamParent").gameObject;
			this.ActiveCamera = TPSCam.transform.GetChild(0).GetComponent<Camera> ();
		} 
		else 
		{
			GameObject ship = Instantiate (this.ListOfShips[index], RoamingSpawnPoints[r].position, RoamingSpawnPoints[r].rotation);
			ship.tag = "Player";
			this.PlayerBoat = ship;
			// On the other prefabs the first-person camera is the first child and the third-person
			// rig is the last child.
			this.FPSCam = ship.transform.GetChild(0).gameObject;
			this.TPSCam = ship.transform.GetChild(ship.transform.childCount - 1).gameObject;
			this.ActiveCamera = FPSCam.GetComponent<Camera> ();
			Steering.SetActive (true);
			this.SpeedController.SetActive (true);
			PlayerPrefs.SetInt ("ShipUsing", ShipID);
			this.buttonChangeCam.SetActive (true);
			PanelSelelctShip.SetActive (false);
		}

		// Roaming skips MissionObjectives, so Health, the timer and the objectives keep whatever
		// values they already had.
		PanelHome.SetActive (false);
		CameraUI.SetActive (false);
		this.PanelHUD.SetActive (true);
		HealthBar.fillAmount = this.Health/100;
	
	}

 

	/// <summary>
	/// The ShipID parameter shadows the field of the same name. Level n spawns at SpawnPoints[n-1],
	/// so a level number of 0 or below falls outside the list.
	/// </summary>
	public void SpawnShip(int ShipID, int selelctedlevel)
	{
		if (GameObject.FindGameObjectWithTag ("Player") != null) 
		{
			if (GameObject.Find("CamParent") != null) 
			{
				Destroy (GameObject.Find("CamParent").gameObject);
			}
			Destroy (GameObject.FindGameObjectWithTag ("Player").gameObject);
		}


		if(ShipID == 5 || ShipID == 6)
		{
			GameObject ship = Instantiate (this.ListOfShips[ShipID], SpawnPoints[selelctedlevel-1].position, SpawnPoints[selelctedlevel-1].rotation);
			ship.tag = "Player";
			this.PlayerBoat = ship;
			PanelSelelctShip.SetActive (false);
			Steering.SetActive (false);
			this.SpeedController.SetActive (false);
			this.buttonChangeCam.SetActive (false);
			// The rig is looked up under the new ship rather than scene-wide, for the same reason
			// as in the roaming spawn.
			this.TPSCam = ship.transform.Find("CamParent").gameObject;
			this.ActiveCamera = TPSCam.transform.GetChild(0).GetComponent<Camera> ();
		}
		else
		{
			GameObject ship = Instantiate (this.ListOfShips[ShipID], SpawnPoints[selelctedlevel-1].position, SpawnPoints[selelctedlevel-1].rotation);
			ship.tag = "Player";
			this.PlayerBoat = ship;
			this.FPSCam = ship.transform.GetChild(0).gameObject;
			this.TPSCam = ship.transform.GetChild(ship.transform.childCount - 1).gameObject;
			this.ActiveCamera = FPSCam.GetComponent<Camera> ();
			PlayerPrefs.SetInt ("ShipUsing", ShipID);
			this.buttonChangeCam.SetActive (true);
			PanelSelelctShip.SetActive (false);
			this.SpeedController.SetActive (true);
			Steering.SetActive (true);
		}

		// Mission setup runs after the ship exists, and after ShipType was set by LevelSelected.
		this.MissionObjectives(this.ShipType, selelctedlevel);
		PanelHome.SetActive (false);

		CameraUI.SetActive (false);
		this.PanelHUD.SetActive (true);
		HealthBar.fillAmount = this.Health/100;
	
    }

	/// <summary>
	/// Loads the level's objectives, restarts the timer at normal time scale and resets Health to
	/// 100 and the damage immunity. It then shows only the objective group for this level.
	/// </summary>
	void MissionObjectives(TypeOfBoat type, int selelctedlevel)
	{
		isnihealth = false;
		switch(type)
		{
		case TypeOfBoat.FerryShip: 
			            this.DestinationPointer.SetActive(true);
						// If no ferry entry matches the level, LevelManager returns a blank object
						// with a null destination and zero time and XP.
						Ferry fer = LevelManager.instance.GetFerryObjectives(selelctedlevel);
						this.Destination = fer.Destination;
						RepPoint = fer.RepNeed;
						WithoutDamage = fer.WithoutAnyDamage;
						xp_points = fer.XP;

						this.TimerObject.SetActive(true);
                        // The time limit is written straight into the Timer component on
                        // TimerObject. Setting the time scale to 1 undoes any pause left from the
                        // previous run.
                        TimerObject.GetComponent<Timer>().TimeLeft = fer.Time;
                        Time.timeScale = 1;

						// tempRep keeps the starting rep count for the objective text, while
						// RepPoint is what PlayerStates tests against 0.
						tempRep = RepPoint;

						Health = 100f;

						this.PanalGameOver.SetActive (false);

	
			break;
		case TypeOfBoat.CargoShip: 
			                  this.DestinationPointer.SetActive(true);
								Cargo cargo = LevelManager.instance.GetCargoObjectives(selelctedlevel);
								Destination = cargo.Destination;
								RepPoint = cargo.RepNeed;
								WithoutDamage = cargo.WithoutAnyDamage;
								xp_points = cargo.XP;

								this.TimerObject.SetActive(true);
                                TimerObject.GetComponent<Timer>().TimeLeft = cargo.Time;
                                Time.timeScale = 1;

								tempRep = RepPoint;
								Health = 100f;
								this.PanalGameOver.SetActive (false);

			break;
		case TypeOfBoat.RescueBoat: 
                this.DestinationPointer.SetActive(false);
								Rescue res = LevelManager.instance.GetRescueObjectives(selelctedlevel);
								NoOfPeopleToRescue = res.NoOfPeople;
								xp_points = res.XP;

								
								this.TimerObject.SetActive(true);
								TimerObject.GetComponent<Timer>().TimeLeft = res.Time;
								Time.timeScale = 1;

								tempRep = RepPoint;
								// tempRescue keeps the starting head count for the "Rescue N
								// people" text.
								tempRescue = NoOfPeopleToRescue;
								Health = 100f;
								this.PanalGameOver.SetActive (false);

		break;
		case TypeOfBoat.RacingBoat: 
                   
			this.DestinationPointer.SetActive(false);
			            Racing ras = LevelManager.instance.GetRacingObjectives(selelctedlevel);

			// Leftover checkpoints from an earlier race are removed first, so the list holds only
			// this level's checkpoints.
			if (CheckpointList.Count != 0) {
				checkpointTouched = 0;
				this.CheckpointList.RemoveRange (0, CheckpointList.Count);
			}


			this.CheckpointList.AddRange (ras.Checkpoints);	

			// The counter starts at the number of checkpoints, for example 5, and must reach 0 for
			// a win.
			checkpointTouched = CheckpointList.Count;
                        xp_points = ras.XP;

                        this.TimerObject.SetActive(true);
                         TimerObject.GetComponent<Timer>().TimeLeft = ras.Time;

                         Time.timeScale = 1;

                        this.Health = 100;

						this.PanalGameOver.SetActive (false);
                        
			break;

		}

		// Runs after the switch so that tempRep, tempRescue and WithoutDamage hold this level's
		// values.
		UpdateAndShowObjectives (type);
		// LevelObjectives needs at least 30 children, because GetChild throws on a missing index.
		for(int i = 0; i < 30; i++)
		{
			LevelObjectives.GetChild (i).gameObject.SetActive (false);
		}
		// Only child selelctedlevel-1 and its direct children are enabled. For example, level 4
		// shows child 3.
		for(int i = 0; i < 30; i++)
		{
			if(i == selelctedlevel-1)
			{
				LevelObjectives.GetChild (i).gameObject.SetActive (true);

				for(int j = 0; j < LevelObjectives.GetChild(i).childCount; j++)
				{
					LevelObjectives.GetChild(i).GetChild(j).gameObject.SetActive(true);
				}
			}
			else
			{
				LevelObjectives.GetChild (i).gameObject.SetActive (false);
			}
		}

    }

	/// <summary>
	/// Fills the objective texts for the mission type. For ferry and cargo without WithoutDamage,
	/// only two texts are rewritten and the enabled flags are left as they were.
	/// </summary>
	public void UpdateAndShowObjectives(TypeOfBoat type)
	{
		switch (type) 
		{
		case TypeOfBoat.FerryShip:

			if (WithoutDamage) 
			{
				this.txtObjective1.enabled = true;
				txtObjective1.text = "Reach the destination within time";
				this.txtObjective2.enabled = true;
				// A tempRep of 5 reads "5 Rep-points to collect".
				txtObjective2.text = "" + tempRep +" Rep-points to collect";
				this.txtObjective3.enabled = true;
				txtObjective3.text = "Complete without any damage";

				this.imgObjective1.enabled = true;
				this.imgObjective2.enabled = true;
				this.imgObjective3.enabled = true;
			} 
			else 
			{
				txtObjective1.text = "Reach the destination within time";
				txtObjective2.text = "" + tempRep +" Rep-points to collect";
			}

			break;
		case TypeOfBoat.CargoShip:

			if (WithoutDamage) 
			{
				this.txtObjective1.enabled = true;
				txtObjective1.text = "Reach the destination within time";
				this.txtObjective2.enabled = true;
				txtObjective2.text = "" + tempRep +" Rep-points to collect";
				this.txtObjective3.enabled = true;
				txtObjective3.text = "Complete without any damage";

				this.imgObjective1.enabled = true;
				this.imgObjective2.enabled = true;
				this.imgObjective3.enabled = true;
			} 
			else 
			{
				txtObjective1.text = "Reach the destination within time";
				txtObjective2.text = "" + tempRep +" Rep-points to collect";
			}

			break;
		case TypeOfBoat.RescueBoat:

				this.txtObjective1.enabled = true;
				txtObjective1.text = "Rescue " + tempRescue + " people";
				this.txtObjective2.enabled = true;
				txtObjective2.text = "Complete within time";
				this.txtObjective3.enabled = false;

				this.imgObjective1.enabled = true;
				this.imgObjective2.enabled = true;
				this.imgObjective3.enabled = false;
	
			break;
		case TypeOfBoat.RacingBoat:

				this.txtObjective1.enabled = true;
				txtObjective1.text = "Touch all the checkpoints";
				this.txtObjective2.enabled = true;
				txtObjective2.text = "Complete within time";
				this.txtObjective3.enabled = false;

				this.imgObjective1.enabled = true;
				this.imgObjective2.enabled = true;
				this.imgObjective3.enabled = false;
	
			break;

		}

		// Every icon starts as not done. PlayerStates later swaps in the done sprites.
		this.imgObjective1.sprite = spr_notdone;
		this.imgObjective2.sprite = spr_notdone;
		this.imgObjective3.sprite = spr_notdone;
    }




	/// <summary>
	/// Each call counts one person. PlayerStates fires only when the count lands exactly on 0, so
	/// calls past that take it negative without grading again.
	/// </summary>
	public void RescueMe()
	{
		NoOfPeopleToRescue--;
		if(NoOfPeopleToRescue == 0)
		{
			PlayerStates (this.ShipType);
		}
	}

	public void ButtonCareer()
	{
		PanelLevels.SetActive (true);
	}

	public void ButtonSettings()
	{
		PanelSettings.SetActive (true);
	}

	/// <summary>
	/// id 0 goes from ship selection back to levels, 1 from levels to home, 2 from settings to
	/// home, and 3 closes the end panel. Any other id does nothing. Cases 1 and 2 also restore the
	/// menu camera and hide the HUD.
	/// </summary>
	public void ButtonBack(int id)
	{
		switch(id)
		{
		case 0: Time.timeScale = 1;
						PanelSelelctShip.SetActive (false);
						PanelLevels.SetActive (true);
			break;
		case 1: Time.timeScale = 1;
						PanelLevels.SetActive (false);
						PanelHome.SetActive (true);
						PanalGameOver.SetActive (false);
						this.ActiveCamera = CameraUI.GetComponent<Camera>();
			            this.PanelHUD.SetActive (false);
						CameraUI.SetActive (true);
			break;
		case 2: Time.timeScale = 1;
						PanelSettings.SetActive (false);
						PanelHome.SetActive (true);
						PanalGameOver.SetActive (false);
						this.ActiveCamera = CameraUI.GetComponent<Camera>();
			            this.PanelHUD.SetActive (false);
						CameraUI.SetActive (true);
			break;
		case 3:Time.timeScale = 1;
						PanalGameOver.SetActive (false);
			break;
		}
	}

	public void GetDamage()
	{
		// Each hit costs 33, taking Health from 100 to 67, 34, 1 and then -32.
		this.Health = this.Health - 33f;
		HealthBar.fillAmount = this.Health/100;

		// At 0 or below the level ends as failed. Disabling this component stops its Update, but
		// other scripts can still call its public methods.
		if (Health <= 0) {
			instance.IsGameOver ();
			this.enabled = false;
			Admob.admob.ShowInterstitialAd ();
		}
	}

	public void DisplayMessage(string msg)
	{
		// Each call starts its own coroutine. If message A shows at t=0 and message B at t=3, A's
		// coroutine hides the text at t=5, so B stays up for only 2 seconds.
		StartCoroutine (this.Message(msg));
    }

	IEnumerator Message(string msg)
	{
		this.txtMsg.text = msg;
		this.txtMsg.enabled = true;
		// WaitForSeconds uses scaled time, so while ButtonPause holds the time scale at 0 the
		// message stays on screen.
		yield return new WaitForSeconds (5);
		this.txtMsg.enabled = false;
	}


	//  determines wat type of boat do you need from the ShipsList
	public void LevelSelected(TypeOfBoat BoatID, int levelID, TypeOfBoat Type)
	{
		// The selection panel gets both the boat type and the level. SelectedLevel is what
		// SpawnShip and the level labels use later.
		PanelHUD.SetActive (true);
		this.PanelSelelctShip.GetComponent<ShipSelectionScript> ().BoatType = BoatID;
		this.PanelSelelctShip.GetComponent<ShipSelectionScript> ().LevelID = levelID;
		this.ShipType = Type;
		this.PanelSelelctShip.SetActive (true);
		PanelLevels.SetActive (false);
		this.SelectedLevel = levelID;
	}

	public void ButtonHome()
	{
		this.PanelHome.SetActive (true);
		this.ActiveCamera = CameraUI.GetComponent<Camera>();
		this.CameraUI.SetActive (true);
		this.PanelHUD.SetActive (false);
		this.PanelLevels.SetActive (false);
		this.PanelSettings.SetActive (false);
		this.PanalGameOver.SetActive (false);
	   // GameObject.Find returns only active objects, so this line needs an active object named
	   // CanvasControls.
	   GameObject.Find ("CanvasControls").SetActive (false);

	}
	public void ButtonPause()
	{
        
        // A time scale of 0 freezes scaled time until resume, a back button or mission setup sets
        // it back to 1.
        Time.timeScale = 0;
		// Pausing reuses the end panel, with the pause image and both the close and resume buttons
		// shown.
		this.imgGamestatus.sprite = spr_pause;
        btn_GameoverClose.SetActive(true);
		this.PanalGameOver.SetActive (true);
		resume.SetActive (true);
	}

	public void Buttonretry()
	{
		// Restores the time scale only. Reloading the scene is done by ButtonRetry.
		Time.timeScale = 1;
    }

	public void ButtonResume()
	{
		Time.timeScale = 1;
		
		btn_GameoverClose.SetActive(false);
		this.PanalGameOver.SetActive (false);
	}

	public void ButtonRoaming()
	{
		// Marks the session as roaming, so the next ButtonShip takes the random-point spawn and
		// skips mission setup.
		this.ShipType = TypeOfBoat.Roaming;
		this.PanelSelelctShip.GetComponent<ShipSelectionScript> ().BoatType = ShipType;
		this.PanelSelelctShip.SetActive (true);
	}

}
