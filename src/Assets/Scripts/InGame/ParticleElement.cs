using UnityEngine;

/// <summary>
/// 이펙트 하나를 보이고 숨긴다 (m_lifeTime이 0이면 끌 때까지 유지)
/// </summary>
public class ParticleElement : MonoBehaviour
{
	[SerializeField]
	private float				m_lifeTime		= 0.0f;

	private float				m_deltaTime		= 0.0f;

	public void Enable( bool isEnable )
	{
		m_deltaTime		= 0.0f;
		this.gameObject.SetActiveRecursively( isEnable );
	}

	private void Update()
	{
		if( 0.0f >= m_lifeTime ) { return; }

		m_deltaTime		+= Time.deltaTime;
		if( m_lifeTime < m_deltaTime ) { Enable( false ); }
	}
}
