using UnityEngine;
using ControlFreak2;

/// <summary>
/// Menu state machine drawn with IMGUI. OnGUI runs several times per frame, so every branch only
/// draws and flips meState; the switch takes effect on the next OnGUI pass.
/// </summary>
public class MenuManagerDay : MonoBehaviour {
	
	public enum menuState{
		main,
		play,
		slide,
		option,
		controls,
		}
	
	[HideInInspector]
	public menuState meState;
	[System.Serializable]
	public class slideShowClass{
		public Texture2D[] imageSlides;
	}
	
	public bool levelSelect,lastLevel;
	float datTime;
	
	/// <summary>
	/// Highest level reached, always at least 1 after Awake. It also decides how many level buttons
	/// playState draws.
	/// </summary>
	public int currentLevelUnlocked=1;
	
	public bool load;
	public Texture2D loadTexture;
	public GUIStyle controlsBackground;
	
	public slideShowClass[] imageClass;
	int currentSlide;
	
	int selectedLevel;
	string levelName;
	public string[] levelStrings;
	
	void Awake () {
		Debug.Log("lordetec--MenuManagerDay--Awake");
		
		CFCursor.visible = true;
		CFScreen.lockCursor = false;
		
		// levelSelect makes the scene open straight on the level list instead of the main menu.
		meState = menuState.main;	//最先的菜单
		
		if(levelSelect){
			meState = menuState.play;
		}
		
		// PlayerPrefs.GetInt returns 0 when "level" was never saved, so a first run lands in the
		// branch below and stores 1.
		currentLevelUnlocked = PlayerPrefs.GetInt("level");
		if(currentLevelUnlocked <= 0){
			currentLevelUnlocked = 1;
			PlayerPrefs.SetInt("level", currentLevelUnlocked);
		}
		
	}
	
	void Update(){
		// Re-read every frame so a value saved elsewhere while this menu is up shows at once.
		currentLevelUnlocked = PlayerPrefs.GetInt("level");
	}
	
	void OnGUI () {
		// mientraz no estas en el ultimo menu de todos esque esta vacio
		// entras en el if y de ahi nada porque en el otro menu es la pausa
		if(!lastLevel){	//	通关了第一个关卡，进入第二个关卡的菜单
			// Any state without a case here, such as option, draws nothing.
			switch(meState){	//	菜单的视感状态
			case menuState.main:
				mainState();
				break;
			case menuState.play:
				playState();
				break;
			
			case menuState.slide:
				// lo que sale antes de empezar (raya, colt corneta super aumentado)
				slideShowState();
				break;
			
			case menuState.controls:
				controlState();
				break;
		}
		}else{
			// como si hubiera pausado el juego y esta el ultimo menu que es
			// el que tiene el slide show y pasas al level 1 (que no existe)
			// o vas a main menu
			levelName = "level12-day1";
			// With lastLevel set, the slides of imageClass[0] play, since selectedLevel stays 0,
			// and then the fixed scene name above loads.
			slideShowState();
		}
	}
	
	void playState () {
		// levelStrings and imageClass need at least currentLevelUnlocked entries each. Button row
		// i sits at y = h/6 + h/9*i, so at h=1080 the rows fall at 180, 300, 420 and so on.
		for(int i=0; i<(currentLevelUnlocked) ; i++){
			//levelStrings[i]关卡名称字符串
			// cada botoncito te lleva el slide show (supongo selectedlevel que es el level numero)
			if(GUI.Button(new Rect(Screen.width / 1.9f - (Screen.width / 12) , Screen.height / 6 + (Screen.height / 9)*i, Screen.width / 6, Screen.height / 9), levelStrings[i])){
				// selectedLevel picks the slide set, and levelName picks the scene loaded after
				// the slides.
				selectedLevel = i;
				levelName = levelStrings[i];
				meState = menuState.slide;	//进入下一关
			}
			// si estas jugando el juego y te vas a la pausa (porque teniamos el pausa menu aca) entonces vas a main state
			if(!levelSelect){
				if(GUI.Button(new Rect(Screen.width / 2.07f - (Screen.width / 24) , Screen.height / 20, Screen.width / 6, Screen.height / 9), "返回")){
					meState = menuState.main;	//进入主菜单
				}
			}
		}
	}
	
	void controlState () {
		if(GUI.Button(new Rect(Screen.width / 2.07f - (Screen.width / 24) , Screen.height / 20, Screen.width / 6, Screen.height / 9), "返回")){
			meState = menuState.main;	//进入主菜单
		}
		GUI.Box(new Rect(10, Screen.height / 6, Screen.width - 20, Screen.height - 130), string.Empty, controlsBackground);
	}
	
	void slideShowState () {
		
		if(load){	//进入游戏	真做准备工作
			GUI.DrawTexture(new Rect(0 ,0, Screen.width, Screen.height), loadTexture);
			// Runs on the pass after the last slide. The load texture covers the screen while the
			// scene change is requested.
			Application.LoadLevel(levelName);
			return;
		}
		
		// currentSlide starts at 0. An empty imageSlides array fails here before any button shows.
		GUI.DrawTexture(new Rect(0 ,0, Screen.width, Screen.height), imageClass[selectedLevel].imageSlides[currentSlide]);
		
		// si todavia no es la ultima imagen del slide show del nivel va mostrando las que te faltan
		if(GUI.Button(new Rect(Screen.width / 1.3f, Screen.height / 1.2f, Screen.width / 6, Screen.height / 9), "下一关")){
			currentSlide ++;
			// Going past the last index switches to loading instead of drawing.
			if(currentSlide >= imageClass[selectedLevel].imageSlides.Length){
				load = true;	//进下一关
			}
		}
	}

	void mainState () {
		// los menu de main lees de arriba a abajo, que suele ser de mayor a menor importancia
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 3, Screen.width / 6, Screen.height / 8), "开始")){
			meState = menuState.play;	//进入游戏
			Debug.Log("lordetec--MenuManagerDay--mainState开始");
		}
		
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 2, Screen.width / 6, Screen.height / 8), "控制")){
			meState = menuState.controls;	//进入控制
			Debug.Log("lordetec--MenuManagerDay--mainState控制");
		}
		
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 1.5f, Screen.width / 6, Screen.height / 8), "退出")){
			Debug.Log("lordetec--MenuManagerDay--ExitGame");
			Application.Quit();//退出游戏
		}
	}
}
