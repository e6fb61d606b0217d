/*
 * Drives the level's pause screen. Start fills child labels and, on first run only, shows a
 * tutorial over a black mask; each frame Escape or Tab toggles pause, which shows pauseMenu,
 * disables LevelSound and sets timeScale to 0, while ResumeGame undoes all three.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ControlFreak2;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {
    public GameObject pauseMenu;

	public bool isPaused;

    public GameObject LevelSound;



	void Start(){
     Debug.Log("sasa--PauseMenu--" + "Start");
        // Each path must name an existing child with a Text, or Find returns null and Start
        // throws.
        transform.Find("PauseScreen/Text").GetComponent<Text>().text = "暂停";
        transform.Find("PauseScreen/ResumeGame/Text").GetComponent<Text>().text = "继续";
        transform.Find("PauseScreen/MainMenu/Text").GetComponent<Text>().text = "主界面";
        transform.Find("Text1").GetComponent<Text>().text = "找到8张图片，找出关于女鬼的真相!";

		transform.Find("Text1a").GetComponent<Text>().text = "找到8张图片，找出关于女鬼的真相!";
        transform.Find("Text2").GetComponent<Text>().text = "布尔旋钮坏了!";
		transform.Find("Text3").GetComponent<Text>().text = "门被锁上了!找到一个钥匙!";
		transform.Find("Text4").GetComponent<Text>().text = "门被锁上了!找到一个钥匙!";
		transform.Find("Text5").GetComponent<Text>().text =" 收集好所有的碎片，去拍照吧!";
		
		// Only the key's presence is checked, not its value.
		if (!PlayerPrefs.HasKey("isFirstInGame"))
		{
			    Debug.Log("sasa--第一次进入游戏");

			GameObject backGroundMask = new GameObject();
			Image maskImageB= backGroundMask.AddComponent<Image>();
			maskImageB.color=Color.black;
			backGroundMask.transform.parent=transform;
			// Zero inset and size from two edges plus anchors 0 to 1 stretch the mask over this
			// whole transform.
			backGroundMask.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Left, 0, 0);
			backGroundMask.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Top, 0, 0);
			backGroundMask.GetComponent<RectTransform>().anchorMin=Vector2.zero;
			backGroundMask.GetComponent<RectTransform>().anchorMax=Vector2.one;
			backGroundMask.name= "BackGround";

			MyGameManagerController.instance.tutorialGameObj.transform.Find("BackButton").GetComponent<Button>().onClick.AddListener(()=>{
				MyGameManagerController.instance.tutorialGameObj.gameObject.SetActive(false);
				DestroyImmediate(backGroundMask);
				PlayerPrefs.SetInt("isFirstInGame",1);

    			Debug.Log("sasa--点击新手引导按钮");
			});

			// Stored now, so the tutorial appears only once even if it is never dismissed.
			PlayerPrefs.SetInt("isFirstInGame",1);

			// Parented after the mask, so it becomes the later sibling and draws above it.
			MyGameManagerController.instance.tutorialGameObj.transform.parent=transform;
			MyGameManagerController.instance.tutorialGameObj.transform.localScale=Vector3.one;
			MyGameManagerController.instance.tutorialGameObj.transform.localPosition=Vector3.zero;
			MyGameManagerController.instance.tutorialGameObj.gameObject.SetActive(true);
	}
    }

  void Update()
  {
		
		if (CF2Input.GetKeyDown(KeyCode.Escape))
		{
			if (isPaused)
			{
				ResumeGame();
			} else 
			{
				isPaused = true;
				pauseMenu.SetActive(true);
				Time.timeScale = 0f;
                LevelSound.SetActive(false);
			}
		}

		// If Escape and Tab arrive in one frame, Escape pauses and Tab then resumes at once.
		if (CF2Input.GetKeyDown(KeyCode.Tab))
        {
            if (isPaused)
            {
                ResumeGame();
            }
            else
            {
                isPaused = true;
                pauseMenu.SetActive(true);
                Time.timeScale = 0f;
                LevelSound.SetActive(false);
            }
        }
    }

	public void ResumeGame(){
         Debug.Log("sasa--点击暂停页面继续按钮");

		isPaused = false;
            LevelSound.SetActive(true);
			pauseMenu.SetActive(false);
			Time.timeScale = 1f;
		}

	

    public void MainMenu()
    {
         Debug.Log("sasa--点击暂停页面Home按钮");

        // timeScale outlives scene loads, so it is restored first or the menu would load frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }
}
