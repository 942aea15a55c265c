/*
 * Ramps alpha up over half of m_fadeTime and back down over the other half; with m_fadeTime 2,
 * alpha reaches 1 after 1 s and 0 after 2 s. When the time drops below zero, Loop restarts the
 * rise, Action sends m_action and disables itself, and None leaves the time negative so the top
 * guard stops every later update.
 */
using UnityEngine;

/// <summary>
/// フェードイン後アウトをしにまたフェードイン
/// </summary>
public class FadeInOut : Fade
{	
	private float m_fadeInTime;
	private bool m_fadeIn = true;
	
	public override void FadeStart()
	{
		this.enabled = true;
		// FadeStart must run before any update, since the half-time divisor for alpha is set only
		// here.
		m_fadeInTime = m_fadeTime / 2.0f;
	}

	private void Start()
	{
		m_image = this.gameObject.GetComponent<Image>();
		m_color = m_image.Color;
		
		if(m_startType == StartType.Auto)
		{
			FadeStart();
		}
	}
	
	private void Update()
	{
		if(0.0f > m_deltaTime)
		{	
			return;
		}
		
		if(m_fadeIn)
		{
			m_deltaTime += Time.deltaTime;
		}
		else
		{
			m_deltaTime -= Time.deltaTime;
		}
		
		if(m_fadeInTime < m_deltaTime)		//! フェードインからフェードアウトに
		{
			m_fadeIn = false;
			// Clamping to the half time holds alpha at exactly 1 at the turn.
			m_deltaTime = m_fadeInTime;
		}

		if(0.0f > m_deltaTime)		//! フェードアウト終了。
		{
			switch(m_fadeType)
			{
			case FadeType.None:
				break;
			
			case FadeType.Loop:
				
				m_fadeIn = true;
				m_deltaTime = 0.0f;
				
				break;
			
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
		
		float alpha = m_deltaTime / m_fadeInTime;
		
		m_color.a = alpha;
		m_image.SetColor(m_color);
	}
}
