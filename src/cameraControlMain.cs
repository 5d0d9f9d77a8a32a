/*
 * Camera for the "_main" level-select scene, with the same dead-zone follow and drag-pan as the
 * level camera plus the menu flow. Start marks the scene as main and gets playAnimMainMenu from
 * the player. Update watches that script's ready flag to reveal the d-pad, the coin counter and
 * the door states once. button_start refreshes the doors and starts the start animation. The
 * started flag then decides whether the start button or the d-pad comes back after the store
 * window closes.
 */
using UnityEngine;
using Soomla;


public class cameraControlMain : MonoBehaviour {
	public Transform targetPlayer;
	private float velocityX = 0.0f;
	private float velocityY = 0.0f;
	
	/// <summary>
	/// Default is far slower than the level camera's 0.3, so unless the inspector changes it the
	/// map camera lags well behind the player.
	/// </summary>
	public float smoothTime = 100.0f;
	public float borderX=2.0f;
	public float borderY=2.0f;
    public float smoothTimeReview = 0.3f;
    public bool cameraLock;
    public bool cameraReview;
	private Transform thisTransform;
	/// <summary>
	/// Set by button_start; open_cart and press_play use it to decide whether the d-pad or the
	/// start button belongs on screen.
	/// </summary>
	private bool started=false;

    private Vector3 hit_position = Vector3.zero;
    private Vector3 current_position = Vector3.zero;
    private Vector3 camera_position = Vector3.zero;
	public bool isDebug=true;

    public GameObject dpad;
    public GameObject btnStart;
    public GameObject spriteLogo;
    public GameObject btnPause;
    public GameObject coinCounter;
    public GameObject scoreText;
    playAnimMainMenu scriptAnimMainMenu;
    public GameObject sound_switcher;
    public GameObject cart;
    public GameObject storeWindow;
	public GameObject storeWindow_btnMenu;
    public GameObject soundOn;
    public GameObject soundOff;
	public GameObject spriteCounter;
	// Use this for initialization
	void Start () {
            thisTransform = transform;
	if(targetPlayer==null)
	targetPlayer = GameObject.FindGameObjectWithTag("Player").transform;

    xa.mainScene = true;

    scriptAnimMainMenu = targetPlayer.GetComponent<playAnimMainMenu>();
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
            if (Input.GetMouseButtonDown(0))
            {
                hit_position = Input.mousePosition;
                camera_position = transform.position;

                cameraLock = true;
            }
            if (cameraLock && Input.GetMouseButton(0))
            {
                current_position = Input.mousePosition;

                Vector3 position = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
                position *= -1;
                thisTransform.position = camera_position + position;
            }

        }
	
		// Same dead-zone follow as the level camera; camera x 0, borderX 2 and player x -3 ease
		// toward x -1.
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

        // One-shot: clearing ready afterwards stops the logo, d-pad and coin refresh from
        // repeating every frame. showCoins also reruns open_doors with the current totals.
        if (scriptAnimMainMenu.ready)
        {
            spriteLogo.SetActive(false);
            dpad.SetActive(true);
            coinCounter.SetActive(true);
            scoreText.GetComponent<ShowScoreMain>().showCoins();
            scriptAnimMainMenu.ready = false;
        }
    }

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
    /// Updates the doors before the start animation, sets playStartMove for playAnimMainMenu, and
    /// removes the start button for the rest of the scene.
    /// </summary>
    void button_start()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        scoreText.GetComponent<ShowScoreMain>().open_doors();
        scriptAnimMainMenu.playStartMove = true;
        btnStart.SetActive(false);
        started=true;
    }

    void sound_switch()
    {
      sceneManager.soundState=!sceneManager.soundState;
      soundOff.SetActive(!sceneManager.soundState);
      soundOn.SetActive(sceneManager.soundState);
    }

    /// <summary>
    /// Hides the menu button inside the store window, and the d-pad once play has begun, so only
    /// the store takes input.
    /// </summary>
    void open_cart()
    {
        gameObject.GetComponent<AudioControl>().PlayClick();
        btnStart.SetActive(false);
        cart.SetActive(false);
        storeWindow.SetActive(true);
        storeWindow_btnMenu.SetActive(false);
		if(started)
			dpad.SetActive(false);

    }

    /// <summary>
    /// Closes the store and restores whichever control the started flag says belongs on screen.
    /// </summary>
    void press_play()
    {
	if(!started)	
		{
        btnStart.SetActive(true);
		}		
        cart.SetActive(true);
        storeWindow.SetActive(false);
		if(started)
			dpad.SetActive(true);

    }

    /// <summary>
    /// Same ad check as the level camera, but only the coin counter sprite is moved: zero offset
    /// when ads are removed, -25 pixels vertically otherwise.
    /// </summary>
    public void CheckAds() {
        bool noadsbought = StoreInventory.NonConsumableItemExists("no_ads666");
        bool noadssaved = PlayerPrefs.HasKey("no_ads") ? PlayerPrefs.GetInt("no_ads") == 1 : false;
        if (noadsbought || noadssaved)
        {
			spriteCounter.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, 0);
        }
        else
        {
         spriteCounter.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(0, -25);
        }
    }
}
