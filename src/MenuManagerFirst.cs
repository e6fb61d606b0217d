using UnityEngine;
using ControlFreak2;

/// <summary>
/// Same flow as the other menu managers. Here every button uses newFontStyle, and lastLevel leads
/// to "level2".
/// </summary>
public class MenuManagerFirst : MonoBehaviour {
	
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
	
	public int currentLevelUnlocked=1;
	
	public bool load;
	public Texture2D loadTexture;
	public GUIStyle controlsBackground;
	public GUIStyle newFontStyle;
	
	public slideShowClass[] imageClass;
	int currentSlide;
	
	int selectedLevel;
	string levelName;
	public string[] levelStrings;
	
	void Awake () {
		CFCursor.visible = true;
		CFScreen.lockCursor = false;
		
		meState = menuState.main;	//最先的菜单
		
		if(levelSelect){
			meState = menuState.play;
		}
		
		// An unset key reads as 0, and that value is raised to 1 and written back so later reads
		// agree.
		currentLevelUnlocked = PlayerPrefs.GetInt("level");
		if(currentLevelUnlocked <= 0){
			currentLevelUnlocked = 1;
			PlayerPrefs.SetInt("level", currentLevelUnlocked);
		}
	}
	
	void Update(){
		// Polled each frame so unlock progress saved by other scripts updates the list live.
		currentLevelUnlocked = PlayerPrefs.GetInt("level");
	}
	
	void OnGUI () {
		// mientraz no estas en el ultimo menu de todos esque esta vacio
		// entras en el if y de ahi nada porque en el otro menu es la pausa
		if(!lastLevel){	//	通关了第一个关卡，进入第二个关卡的菜单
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
			levelName = "level2";
			// selectedLevel is never set on this path, so the first slide set in imageClass is
			// shown.
			slideShowState();
		}
	}
	
	void playState () {
		// Draws one button per unlocked level. With 3 unlocked, buttons 0 to 2 are drawn, so
		// levelStrings must hold at least 3 names.
		for(int i=0; i<(currentLevelUnlocked) ; i++){
			// cada botoncito te lleva el slide show (supongo selectedlevel que es el level numero)
			if(GUI.Button(new Rect(Screen.width / 1.9f - (Screen.width / 12) , Screen.height / 6 + (Screen.height / 9)*i, Screen.width / 6, Screen.height / 9), levelStrings[i])){
				selectedLevel = i;
				levelName = levelStrings[i];
				meState = menuState.slide;	//进入下一关
			}
			// si estas jugando el juego y te vas a la pausa (porque teniamos el pausa menu aca) entonces vas a main state
			if(!levelSelect){
				if(GUI.Button(new Rect(Screen.width / 2.07f - (Screen.width / 24) , Screen.height / 20, Screen.width / 6, Screen.height / 9), "Return", newFontStyle)){
					meState = menuState.main;	//进入主菜单
				}
			}
		}
	}
	
	void controlState () {
		if(GUI.Button(new Rect(Screen.width / 2.07f - (Screen.width / 24) , Screen.height / 20, Screen.width / 6, Screen.height / 9), "Return", newFontStyle)){
			meState = menuState.main;	//进入主菜单
		}
		GUI.Box(new Rect(10, Screen.height / 6, Screen.width - 20, Screen.height - 130), string.Empty, controlsBackground);
	}
	
	void slideShowState () {
		
		if(load){	//进入游戏	真做准备工作
			GUI.DrawTexture(new Rect(0 ,0, Screen.width, Screen.height), loadTexture);
			// Called again on every OnGUI pass while load stays true.
			Application.LoadLevel(levelName);
			return;
		}
		
		// Needs imageClass[selectedLevel] to hold at least one texture, because index 0 is drawn
		// right away.
		GUI.DrawTexture(new Rect(0 ,0, Screen.width, Screen.height), imageClass[selectedLevel].imageSlides[currentSlide]);
		
		// si todavia no es la ultima imagen del slide show del nivel va mostrando las que te faltan
		if(GUI.Button(new Rect(Screen.width / 1.3f, Screen.height / 1.2f, Screen.width / 6, Screen.height / 9), "Next", newFontStyle)){
			currentSlide ++;
			// Reaching Length sets load, so the next OnGUI pass shows loadTexture and loads
			// levelName.
			if(currentSlide >= imageClass[selectedLevel].imageSlides.Length){
				load = true;	//进下一关
			}
		}
	}

	void mainState () {
		// los menu de main lees de arriba a abajo, que suele ser de mayor a menor importancia
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 3, Screen.width / 6, Screen.height / 8), "开始", newFontStyle)){
			meState = menuState.play;	//进入游戏
		}
		
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 2, Screen.width / 6, Screen.height / 8), "控制", newFontStyle)){
			meState = menuState.controls;	//进入控制
		}
		
		if(GUI.Button(new Rect(Screen.width / 1.7f - (Screen.width / 7) , Screen.height / 1.5f, Screen.width / 6, Screen.height / 8), "退出", newFontStyle)){
			Debug.Log("lordetec--MenuManagerFirst--ExitGame");
			Application.Quit();//退出游戏
		}
	}
}
