/*
 * Level-select menu scene. It plays title music, returns to GameMenu, or opens GameInventory with
 * Main's slot tab preset to the clicked part: accessory, hair, leg or body. StageKind links an
 * item type to its text mesh in the inspector list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageKind
{
	public ItemType	kind;
	public TextMesh	textMesh;
}

public class GameSelectLevel : Scene
{
	#region variable
	[SerializeField]
	List<StageKind>	m_stageKindList = new List<StageKind>();
	#endregion
	
	//Init
	public override void Awake()
	{
		base.Awake();	
		
		m_main.CurrentScene = this;
		
		CalcCompletedStageCount();
	}
	
	//Properties
	
	//Functions
	private void Start()
	{
		SoundManager.Instance.PlayMusic("bgm_title");
	}
	
	private void GoToGameMenu()
	{
		m_main.SetChangeScene("GameMenu");
	}
	
	/// <summary>
	/// The tab must be set before the scene change so that GameInventory opens on that slot.
	/// </summary>
	private void ClickAccessory()
	{
		m_main.SlotTab = ItemType.Accessory;
		m_main.SetChangeScene("GameInventory");
	}
	
	private void ClickHair()
	{
		m_main.SlotTab = ItemType.Hair;
		m_main.SetChangeScene("GameInventory");
	}
	
	private void ClickLeg()
	{
		m_main.SlotTab = ItemType.Leg;
		m_main.SetChangeScene("GameInventory");
	}
	
	private void ClickBody()
	{
		m_main.SlotTab = ItemType.Body;
		m_main.SetChangeScene("GameInventory");
	}
	
	private void CalcCompletedStageCount()
	{
	}
	
	private void DrawStageCount(ItemType kind, List<bool> stageList)
	{
		// Looks up the entry for this kind and returns early when the inspector list has none.
		StageKind stageKind = m_stageKindList.Find((StageKind rhs) =>
		{
			return rhs.kind == kind;	
		});
		
		if(null == stageKind)
			return;
		
		int stageCount = 0;
		foreach(bool stageComplete in stageList)
		{
			if(true == stageComplete)
			{
				stageCount++;
			}
		}
	}
	
	public override void OnBuyCashItem(string key)
    {
		CalcCompletedStageCount();
	}
}
