/*
 * Preview scene that attaches the items equipped in Main to the placed player model in Start,
 * plays title music, and returns to GameInventory from a button.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameZoom : Scene
{
	[SerializeField]
	private GameObject	m_player;
	
	private List<ItemElement> 	m_equipItems = new List<ItemElement>();
	
	public override void Awake()
	{
		base.Awake();
		
		m_main.CurrentScene = this;
	}
	
	public void Start()
	{
		m_equipItems	= m_main.EquipItemList;
		m_player.GetComponent<PartsSystem>().AttachEquipItem(m_player, m_equipItems);
		
		SoundManager.Instance.PlayMusic("bgm_title");
	}
		
	// Button - Callback
	public void GoToInventory()
	{
		m_main.SetChangeScene("GameInventory");
	}
}
