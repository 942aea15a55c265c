using UnityEngine;

/// <summary>
/// 이펙트 관리 : ParticleType 이름의 자식 ParticleElement 중 꺼져 있는 것(없으면 마지막 것)을 그 위치에 보인다
/// </summary>
public class ParticleManager : MonoBehaviour
{
	public void Enable( ParticleType type, Vector3 position )
	{
		ParticleElement		element		= null;

		for( int i = 0; i < this.transform.childCount; i++ )
		{
			Transform child = this.transform.GetChild( i );
			if( type.ToString() != child.gameObject.name ) { continue; }

			element = child.GetComponent<ParticleElement>();
			if( !child.gameObject.active ) { break; }
		}

		if( null == element ) { return; }

		element.transform.position	= position;
		element.Enable( true );
	}
}
