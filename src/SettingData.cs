/*
 * Holds user settings as a single instance for the scene. They are read from PlayerPrefs on each
 * enable and written back by SaveSetting under the same keys. Each missing key falls back to a
 * fixed default, and loading then applies language, vsync, frame rate, music volume and background
 * running. Other code reads the fields; for example, DCAudioControl uses fps.
 */
using UnityEngine;

public class SettingData : MonoBehaviour {

    public static SettingData Instance;
    
    public float musicVolume=1f;
    public float effectVolume=1f;
    public int fps=60;
    public string controlType="drag";
    public int tipEnable=1;
    public int vSyncEnable=1;
    public string language="english";
    public float sensitive=0.5f;
	public int socialLogin;

	void Awake () {
        // Same rule as AudioProvider: only the first copy is kept, and only when an object tagged
        // StartScene exists.
        if(Instance != null || GameObject.FindGameObjectWithTag("StartScene") == null)
        {
            Object.Destroy(gameObject);
        }else{
            Instance=this;
        }
	}

    public void LoadSetting(){
		bool isKorean = Application.systemLanguage == SystemLanguage.Korean;
		bool isJapanese = Application.systemLanguage == SystemLanguage.Japanese;
		bool isChinese = Application.systemLanguage == SystemLanguage.Chinese;
		
        musicVolume=PlayerPrefs.HasKey("musicVolume")?PlayerPrefs.GetFloat("musicVolume"):1;
        effectVolume=PlayerPrefs.HasKey("effectVolume")?PlayerPrefs.GetFloat("effectVolume"):1;
        fps=PlayerPrefs.HasKey("fps")?PlayerPrefs.GetInt("fps"):60;
        tipEnable=PlayerPrefs.HasKey("tipEnable")?PlayerPrefs.GetInt("tipEnable"):1;
        vSyncEnable=PlayerPrefs.HasKey("vSyncEnable")?PlayerPrefs.GetInt("vSyncEnable"):1;
        controlType=PlayerPrefs.HasKey("controlType")?PlayerPrefs.GetString("controlType"):"drag";
        language=PlayerPrefs.HasKey("language")?PlayerPrefs.GetString("language"):isKorean?"korean":"english";
		
		// A stored language takes priority; otherwise the language is chosen from the system
		// language.
		if(PlayerPrefs.HasKey("language")){
			language=PlayerPrefs.GetString("language");
		}else{
			if(isJapanese)	
				language="japanese";
			else if(isChinese)
				language="chinese";	
			else
				language="japanese";
		}
		
		
        sensitive=PlayerPrefs.HasKey("sensitive")?PlayerPrefs.GetFloat("sensitive"):0.5f;
		socialLogin=PlayerPrefs.HasKey("socialLogin")?PlayerPrefs.GetInt("socialLogin"):0;

        Localization.language=language;
		
		QualitySettings.vSyncCount = 1;
		Application.targetFrameRate = 30;
		
        // Music is switched fully on or off: any nonzero musicVolume gives 1.
        MusicManager.setVolume(musicVolume==0?0:1, 0);
		Application.runInBackground = false;
    }


    /// <summary>
    /// Writes every field under the keys LoadSetting reads, so a save followed by a load restores
    /// the same field values.
    /// </summary>
    public void SaveSetting(){
        PlayerPrefs.SetFloat("musicVolume",musicVolume);
        PlayerPrefs.SetFloat("effectVolume",effectVolume);
        PlayerPrefs.SetInt("fps",fps);
        PlayerPrefs.SetInt("tipEnable",tipEnable);
        PlayerPrefs.SetInt("vSyncEnable",vSyncEnable);
        PlayerPrefs.SetString("controlType",controlType);
        PlayerPrefs.SetString("language",language);
        PlayerPrefs.SetFloat("sensitive",sensitive);
        PlayerPrefs.SetInt("socialLogin",socialLogin);
    }


    void OnEnable () {
        LoadSetting();
    }
    
}
