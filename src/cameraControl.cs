/*
 * Drives the in-level camera: it follows the player with a dead zone, lets the player drag-pan the
 * view, and runs the pause, result and store dialog. Update either pans by drag while cameraLock
 * is set, or eases toward the player with SmoothDamp. Any d-pad press clears the lock, so
 * following resumes. set_pause toggles between the playing layout and the dialog layout.
 * press_play, press_restart and open_selectlevel save the best star count under the scene name
 * before loading another scene. Start also moves HUD sprites by CheckAds and sends an analytics
 * log when a "GA" object exists.
 */
using UnityEngine;
using Soomla;


public class cameraControl : MonoBehaviour {
	public Transform targetPlayer;
	/// <summary>
	/// SmoothDamp velocity state, kept across frames so easing stays continuous; x and y are
	/// tracked separately.
	/// </summary>
	private float velocityX = 0.0f;
	private float velocityY = 0.0f;
	
	public float smoothTime = 0.3f;
	public float borderX=2.0f;
	public float borderY=2.0f;
    public float smoothTimeReview = 0.3f;
    public bool cameraLock;
    public bool cameraReview;
	private Transform thisTransform;

    /// <summary>
    /// Screen point where the drag began; paired with camera_position to pan relative to the start.
    /// </summary>
    private Vector3 hit_position = Vector3.zero;
    private Vector3 current_position = Vector3.zero;
    private Vector3 camera_position = Vector3.zero;
	public bool isDebug=true;
    public GameObject resDialog;

    public GameObject dpad;
    public GameObject sound_spr;
    public GameObject textFin;
    public GameObject textLose;
    public GameObject textPause;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject cart;
    public GameObject storeWindow;

    public GameObject oneStarSprite;
    public GameObject twoStarSprite;
    public GameObject threeStarSprite;
    public GameObject rateSprite;
    public GameObject spriteCounter;
	public GameObject spritePause;
	
	// Use this for initialization
	void Start () {
            thisTransform = transform;
	if(targetPlayer==null)
	targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;
    // The map's camera sets mainScene; a level clears it so Escape pauses here.
    xa.mainScene = false;
    CheckAds();
    GameObject GoogleAnalyticsObject = GameObject.FindGameObjectWithTag("GA"); // шлем в аналтитику статитстику об открытии уровня
    if (GoogleAnalyticsObject != null)
        GoogleAnalyticsObject.GetComponent<writeLog>().sendLog();

    }

    // Update is called once per frame
    void Update () {
		

		if(isDebug){
		Debug.DrawLine(new Vector3(thisTransform.position.x + borderX,thisTransform.position.y - borderY) ,new Vector3(thisTransform.position.x + borderX,thisTransform.position.y + borderY) , Color.red);
		Debug.DrawLine(new Vector3(thisTransform.position.x - borderX,thisTransform.position.y - borderY) ,new Vector3(thisTransform.position.x - borderX,thisTransform.position.y + borderY) , Color.red);

		Debug.DrawLine(new Vector3(thisTransform.position.x + borderX,thisTransform.position.y + borderY) ,new Vector3(thisTransform.position.x - borderX,thisTransform.position.y + borderY) , Color.red);
		Debug.DrawLine(new Vector3(thisTransform.position.x + borderX,thisTransform.position.y - borderY) ,new Vector3(thisTransform.position.x - borderX,thisTransform.position.y - borderY) , Color.red);
		}

        if (cameraReview && !xa.isPause)
        {
            // A press records the screen point and camera position and locks following until a
            // d-pad press or pause.
            if (Input.GetMouseButtonDown(0))
            {
                hit_position = Input.mousePosition;
                camera_position = transform.position;

                cameraLock = true;
            }
            if (cameraLock && Input.GetMouseButton(0))
            {
                current_position = Input.mousePosition;

                // World-space drag delta, negated so the scene moves with the finger. For example,
                // dragging 3 world units right moves the camera 3 units left of where it started.
                Vector3 position = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
                position *= -1;
                thisTransform.position = camera_position + position;
            }

        }
	
		// Dead-zone follow: the camera moves only once the player reaches an edge of the borderX
		// by borderY box. It then eases toward the spot that puts the player on that edge. With
		// the camera at x 0, borderX 2 and the player at 2.5, the target x is 0.5.
		if(!cameraLock){
        if (thisTransform.position.x + borderX <= targetPlayer.position.x)
            thisTransform.position = new Vector3(Mathf.SmoothDamp(thisTransform.position.x, targetPlayer.position.x - borderX, ref velocityX, smoothTime), thisTransform.position.y, thisTransform.position.z);

        if (thisTransform.position.x - borderX >= targetPlayer.position.x)
            thisTransform.position = new Vector3(Mathf.SmoothDamp(thisTransform.position.x, targetPlayer.position.x + borderX, ref velocityX, smoothTime), thisTransform.position.y, thisTransform.position.z);

        if (thisTransform.position.y + borderY <= targetPlayer.position.y)
            thisTransform.position = new Vector3(thisTransform.position.x, Mathf.SmoothDamp(thisTransform.position.y, targetPlayer.position.y - borderY, ref velocityY, smoothTime), thisTransform.position.z);

        if (thisTransform.position.y - borderY >= targetPlayer.position.y)
            thisTransform.position = new Vector3(thisTransform.position.x, Mathf.SmoothDamp(thisTransform.position.y, targetPlayer.position.y + borderY, ref velocityY, smoothTime), thisTransform.position.z);
		}
    }

    /// <summary>
    /// D-pad handlers raise a direction flag in xa and clear cameraLock so the camera returns to
    /// following.
    /// </summary>
    void is_dpad_left()
    {
      xa.isLeft=true;
      cameraLock=false;
    }

    void is_dpad_right()
    {
      xa.isRight=true;
      cameraLock=false;
    }

    void is_dpad_up()
    {
      xa.isUp=true;
      cameraLock=false;
    }

    void is_dpad_down()
    {
      xa.isDown=true;
      cameraLock=false;
    }
    /// <summary>
    /// Toggles on xa.isPause. Resuming hides every dialog part and shows the d-pad. Pausing shows
    /// the dialog, one sprite per star flag, the lose text when xa.alive is false and the finish
    /// text when the level is complete.
    /// </summary>
    public void set_pause()
    {
      cameraLock=false;
        if(xa.isPause)
        {
          xa.isPause=false;
          resDialog.SetActive(false);
          sound_spr.SetActive(false);
          cart.SetActive(false);
          storeWindow.SetActive(false);
          rateSprite.SetActive(false);
          dpad.SetActive(true);
        }
        else
        {
          xa.isPause=true;
            resDialog.SetActive(true);

            oneStarSprite.SetActive(xa.oneStar);
            twoStarSprite.SetActive(xa.twoStar);
            threeStarSprite.SetActive(xa.threeStar);

            sound_spr.SetActive(true);
            cart.SetActive(true);
			rateSprite.SetActive(true);
            if(!xa.alive){
            textLose.SetActive(true);
            textPause.SetActive(false);
            }
            else{
            textLose.SetActive(false);
            }
            if(xa.levelComplete){
            textFin.SetActive(true);
            textPause.SetActive(false);
            }
            else{
            textFin.SetActive(false);
            }
          dpad.SetActive(false);
        }
    }

    /// <summary>
    /// Saves first so the best result survives the reload of the current scene.
    /// </summary>
    void press_restart()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        save_result();
        Application.LoadLevel(Application.loadedLevelName);
        set_pause();
    }

    void open_selectlevel()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        save_result();
        Application.LoadLevel("_main");
    }

    /// <summary>
    /// A dead player restarts. A finished level loads the next "Level N" scene, or "_main" when
    /// there is none. In every path the method then calls set_pause, which on a plain pause resumes
    /// play.
    /// </summary>
    void press_play()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        if (!xa.alive)
        {
            press_restart();
            return;
        }

        if (xa.levelComplete)
        {
            string levNum = Application.loadedLevelName;

            levNum = levNum.Replace("Level ", string.Empty);

            // int.Parse throws FormatException unless the scene name is "Level " followed by an
            // integer; "Level 7" gives 8.
            int nextLevel = int.Parse(levNum);
            nextLevel++;


            save_result();
            if (Application.CanStreamedLevelBeLoaded("Level " + nextLevel.ToString()))
            {
				// Level 11 loads only when the "no_ads" preference is 1; otherwise the player
				// returns to "_main".
				if("Level " + nextLevel.ToString() == "Level 11"){
					if(PlayerPrefs.HasKey("no_ads")){
						if(PlayerPrefs.GetInt("no_ads") == 1){
							Application.LoadLevel("Level " + nextLevel.ToString());
						}
						else{
							Application.LoadLevel("_main");
						}
					}
					else{
						Application.LoadLevel("_main");
					}
				}
				else{
					Application.LoadLevel("Level " + nextLevel.ToString());	
				}
            }
            else
            {
                Application.LoadLevel("_main");

            }

        }


        set_pause();

    }

    /// <summary>
    /// Flips the shared sceneManager.soundState and shows the icon that matches the new state.
    /// </summary>
    void sound_switch()
    {
      sceneManager.soundState=!sceneManager.soundState;
      soundOff.SetActive(!sceneManager.soundState);
      soundOn.SetActive(sceneManager.soundState);
    }

    /// <summary>
    /// Counts the three star flags (0 to 3) and stores the count under the scene name only if it
    /// beats the stored value. For example, a stored 2 is kept when this run earned 1.
    /// </summary>
    void save_result()
    {
        int star_result = 0;
        if (xa.oneStar)
            star_result+=1;
        if (xa.twoStar)
            star_result+=1;
        if (xa.threeStar)
            star_result+=1;

        if (PlayerPrefs.HasKey(Application.loadedLevelName))
        {
            int saved_result = PlayerPrefs.GetInt(Application.loadedLevelName);
            if (star_result > saved_result)
                PlayerPrefs.SetInt(Application.loadedLevelName, star_result);
        }
        else
            PlayerPrefs.SetInt(Application.loadedLevelName, star_result);
    }

    /// <summary>
    /// Swaps the pause dialog for the store window; the store's own buttons are not handled in this
    /// class.
    /// </summary>
    void open_cart()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        cart.SetActive(false);
        resDialog.SetActive(false);
        storeWindow.SetActive(true);
    }

    void rate_me()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        Application.OpenURL("market://details?id=com.prirono.fruitclash");
    }

    void press_pause()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        set_pause();
    }

    /// <summary>
    /// Treats ads as removed when the store inventory holds the non-consumable "no_ads666" or the
    /// "no_ads" preference is 1. Then the counter, rate and pause sprites sit at zero offset;
    /// otherwise they get a -25 pixel vertical anchor offset.
    /// </summary>
    public void CheckAds() {
        bool noadsbought = StoreInventory.NonConsumableItemExists("no_ads666");
        bool noadssaved = PlayerPrefs.HasKey("no_ads") ? PlayerPrefs.GetInt("no_ads") == 1 : false;
        if (noadsbought || noadssaved)
        {
			spriteCounter.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
            rateSprite.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
			spritePause.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
        }
        else
        {
         spriteCounter.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, -25);
         rateSprite.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, -25);
		 spritePause.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, -25);
        }
    }
}
