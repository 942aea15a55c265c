/*
 * Counts m_deltaTime down from m_fadeTime, which FadeStart sets, so alpha falls from 1 to 0; with
 * m_fadeTime 2, alpha is 0.5 after 1 s. Below zero, the Action type sends m_action and disables
 * itself.
 */
using UnityEngine;



public class FadeOut : Fade
{
	public override void FadeStart()
	{
		this.enabled = true;
		m_deltaTime = m_fadeTime;
	}
	
	public void Start()
	{
		m_image = this.gameObject.GetComponent<Image>();
		m_color = m_image.Color;
		
		if(m_startType == StartType.Auto)
		{
			FadeStart();
		}
	}
	
	public void Update()
	{
		m_deltaTime -= Time.deltaTime;
		
		float alpha = m_deltaTime / m_fadeTime;
		
		m_color.a = alpha;
		
		m_image.SetColor(m_color);
		
		if ( 0.0f > m_deltaTime)		//! フェードアウト終了。
		{
			switch(m_fadeType)
			{
			case FadeType.Action:
				
				if(null == m_eventComponent)
				{
					return;
				}
				
				m_eventComponent.SendMessage(m_action);
				this.enabled = false;
			
				break;
			}
		}
	}
}
