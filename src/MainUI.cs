/*
 * Runs the menu that persists across scenes. Awake wires each NGUI button to a handler. The
 * handlers show or hide the menu panel, cycle sound settings, and start level changes by spawning
 * a SelectLevel prefab with a direction flag. The progress bars are scaled from Data.currentID and
 * Data.highLevel. The static isOpen flag is cleared and restored by SelectLevel, and it blocks the
 * arrow buttons while a transition runs.
 */
using UnityEngine;

 

public class MainUI : MonoBehaviour {

	public static MainUI Inst;

	public GameObject setUp;

	public GameObject closeBtn;

	public GameObject voice;

	public GameObject funcGroup;

	public GameObject leftBtn;

	public GameObject rightBtn;

	public GameObject testbtn;

	public UISprite allLevel;

	public UIProgressBar currentLevel;

	public UIProgressBar highLevel;

	/// <summary>
	/// False while a SelectLevel fade is running, so repeated arrow taps cannot spawn overlapping
	/// transitions.
	/// </summary>
	public static bool isOpen=true;

	public int allValue;

	public float singleLength;

	

	private int testClickCount;

	

	void Awake()

	{

		Inst=this;

		DontDestroyOnLoad(this.gameObject);

		funcGroup.SetActive(false);

		allValue=allLevel.width;

		// One level's share of the bar is 1/80, so level 40 gives 0.5.
		singleLength=0.0125f;

		UIEventListener.Get(setUp).onClick=OpenMenu;

		UIEventListener.Get(closeBtn).onPress=CloseMenu;

		UIEventListener.Get(voice).onClick=SetVoice;

		UIEventListener.Get(leftBtn).onClick=LeftBtnFunc;

		UIEventListener.Get(rightBtn).onClick=RightBtnFunc;

		UIEventListener.Get(testbtn).onClick=TestBtnFunc;

	}

	public void OpenMenu(GameObject go)

	{

		SoundManager.Inst.PlayButton();

		setUp.SetActive(false);

		funcGroup.SetActive(true);

		HighLevelBar();

		CurrentLevelBar();

	}

	/// <summary>
	/// Registered as onPress, which fires with true and with false. isPress is ignored, so both
	/// press and release close the menu.
	/// </summary>
	public void CloseMenu(GameObject go,bool isPress)

	{

		funcGroup.SetActive(false);

		setUp.SetActive(true);

	}

	public void SetVoice(GameObject go)

	{

		SoundManager.Inst.PlayButton();

		// Cycles three states by sprite name. voice01 becomes voice02 and mutes only the
		// background music. voice02 becomes voice03 and mutes all four sources. voice03 returns to
		// voice01 and unmutes them all. Any other name changes nothing.
		switch(voice.GetComponent<UISprite>().spriteName)

		{

			case "voice01":

				voice.GetComponent<UISprite>().spriteName="voice02";

				SoundManager.Inst.backGround.mute=true;

			break;

			case "voice02":

				voice.GetComponent<UISprite>().spriteName="voice03";

				SoundManager.Inst.backGround.mute=true;

				SoundManager.Inst.startSound.mute=true;

				SoundManager.Inst.sound.mute=true;

				SoundManager.Inst.button.mute=true;

			break;

			case "voice03":

				voice.GetComponent<UISprite>().spriteName="voice01";

				SoundManager.Inst.backGround.mute=false;

				SoundManager.Inst.startSound.mute=false;

				SoundManager.Inst.sound.mute=false;

				SoundManager.Inst.button.mute=false;

			break;

			default:

			break;

		}

	}

	public void HighLevelBar()

	{

		if(Data.highLevel==80)

		{

			highLevel.value=allLevel.width;

			return;

		}

		highLevel.value=singleLength*Data.highLevel;

	}

	

	public void CurrentLevelBar()

	{

		if(Data.currentID==80)

		{

			currentLevel.value=allLevel.width;

			return;

		}

		currentLevel.value=singleLength*Data.currentID;

	}

	

	

	public void LeftBtnFunc(GameObject obj)

	{

		if(!isOpen)

		{

			return;

		}

		// From level 1, going back wraps to level 80, which is allowed only once every level is
		// unlocked. Otherwise the tap does nothing and plays no sound.
		if(Data.currentID==1)

		{

			if(Data.highLevel==80)

			{

				SoundManager.Inst.PlayButton();

				GameObject tmpObj=Instantiate(Resources.Load("Prefabs/SelectLevel"))as GameObject;

				tmpObj.transform.localPosition=Vector3.zero;

				tmpObj.transform.localScale=Vector3.one;

				// false makes SelectLevel step back one level when its fade-in ends.
				tmpObj.GetComponent<SelectLevel>().loadDirection=false;

			}

			return;

		}

		SoundManager.Inst.PlayButton();

		GameObject tmpObj1=Instantiate(Resources.Load("Prefabs/SelectLevel"))as GameObject;

		tmpObj1.transform.localPosition=Vector3.zero;

		tmpObj1.transform.localScale=Vector3.one;

		tmpObj1.GetComponent<SelectLevel>().loadDirection=false;

	}

	public void RightBtnFunc(GameObject obj)

	{

		if(!isOpen)

		{

			return;

		}

		// Going forward from level 80 wraps to level 1 and is always allowed. On any other level
		// the player may advance only while below the highest unlocked level.
		if(Data.currentID==80)

		{

			SoundManager.Inst.PlayButton();

			GameObject tmpObj=Instantiate(Resources.Load("Prefabs/SelectLevel"))as GameObject;

			tmpObj.transform.localPosition=Vector3.zero;

			tmpObj.transform.localScale=Vector3.one;

			tmpObj.GetComponent<SelectLevel>().loadDirection=true;

		}

		else if(Data.currentID<Data.highLevel)

		{

			SoundManager.Inst.PlayButton();

			GameObject tmpObj1=Instantiate(Resources.Load("Prefabs/SelectLevel"))as GameObject;

			tmpObj1.transform.localPosition=Vector3.zero;

			tmpObj1.transform.localScale=Vector3.one;

			tmpObj1.GetComponent<SelectLevel>().loadDirection=true;

		}

	}

	public void TestBtnFunc(GameObject go)

	{

		// Clicks are counted only on level 2. The threshold is checked on every click, though, so
		// after ten counted clicks, any later click on any level also sets highLevel to 80.
		if(Data.currentID==2)

		{

			testClickCount++;

		}

		if(testClickCount>=10)

		{

			Data.highLevel=80;

		}

	}

}
