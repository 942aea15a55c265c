using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
    [SerializeField]
    private float   m_offsetValue;              // オフセットの増分β
    private Material m_material;
    private Vector2 m_offset = Vector2.zero;    // オフセット位置.

	// Use this for initialization
	void Start ()
    {
        // マテリアルの取得.
        m_material = GetComponent<MeshRenderer>().sharedMaterial;
	}

    // Update is called once per frame
    void Update ()
    {
        // m_offsetValue is the scroll per second in UV units.
        m_offset.x += Time.deltaTime * m_offsetValue;

        // 範囲補正.
        if (1 <= m_offset.x)
        {
            // Wrapping at 1 keeps the offset in [0, 1). Because sharedMaterial is used, every
            // renderer using this material scrolls together.
            m_offset.x = 0.0f;
        }

        // オフセットを更新.
        m_material.mainTextureOffset = m_offset;
	}
}
