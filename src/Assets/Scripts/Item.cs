/*
 * A timed pickup that deactivates itself when its lifetime runs out or the player dies, and
 * reports to the play scene when the player touches it. While alive it drives a HUD indicator,
 * hidden when the player is within 11 units and otherwise placed toward the item along the HUD's
 * edges. Active reuses a deactivated item by moving it, restoring its lifetime and turning its
 * effect on.
 */
using UnityEngine;

public class Item : MonoBehaviour 
{
    #region !!インスペクタで公開させるメンバ変数!!
    [SerializeField]
    private float m_lifeTime;
    private float m_deltaLifeTime;

    [SerializeField]
    private ItemKind m_itemKind;

    [SerializeField]
    private GamePlay m_playScene;
    public GamePlay PlayScene { set { m_playScene = value; } }

    [SerializeField]
    private GameObject m_itemImage;

    [SerializeField]
    private ParticleElement m_effect = null;
    #endregion


    #region 座標、移動用メンバ変数

    public Vector3 pos
    {
        set
        {
            transform.position = value;
        }
    }
    #endregion

    void Awake()
    {
        m_deltaLifeTime = m_lifeTime;

        // The indicator is moved under the HUD object so that its local position is in HUD space.
        m_itemImage.transform.parent = GameObject.Find("HUD").transform;
        m_itemImage.active = false;
    }

    void UpdatePosition(Vector3 pos)
    {
        gameObject.transform.position = pos;
    }

    public void Active(Vector3 pos)
    {
        // This does not activate the GameObject; the caller must do that for FixedUpdate to run.
        gameObject.transform.position = pos;
        m_deltaLifeTime = m_lifeTime;
        m_effect.Enable(true);
    }

    void Destroy()
    {
        m_effect.Enable(false);
    
        // 非アクティブ
        gameObject.SetActiveRecursively(false);
        m_itemImage.active = false;
    }

    void DestroyItemImage()
    {
        m_itemImage.active = false;
    }

    void FixedUpdate()
    {
        //毎フレーム行う。カリングスクリプトは判定だけ行うので、アップデートで更新はさせない。
        ItemUI();

        // In FixedUpdate, Time.deltaTime is the fixed step, so the lifetime counts down in
        // seconds.
        m_deltaLifeTime -= Time.deltaTime;

        //ライフタイムチェック、0以下なら即座に破棄
        if (0.0f < m_deltaLifeTime)
        {
            return ;
        }

        Destroy();
    }

    void OnTriggerEnter(Collider col)
    {
        switch (col.gameObject.layer)
        {
            //プレイヤーとの当たり判定
            case (int)GameLayer.Player:
                SoundManager.Instance.PlaySound("item_get");
                // The item itself is not deactivated here.
                m_playScene.ItemPickUp(m_itemKind);
                break;
        }
    }

    //アイテムの状態変化を行い、プレイヤーが倒された際にはアイテムを消去
    public void ChangeItemState(UnitState state)
    {
        if (state == UnitState.Dead)
        {
            Destroy();
        }
    }

    private void ItemUI()
    {
        if (11.0f > Vector3.Distance(transform.position, m_playScene.PlayerPosition))
        {
            if (m_itemImage.active)
            {
                DestroyItemImage();
            }

            return ;
        }

        if (false == m_itemImage.active)
        {
            m_itemImage.active = true;
        }


        Vector3 targetDir = transform.position - m_playScene.PlayerPosition;
        // World Z becomes screen Y, then both axes are offset by 10 and clamped to the range 0 to
        // 20.
        targetDir.y = targetDir.z;
        targetDir.z = 0.0f;
        targetDir.x += 10.0f;
        targetDir.y += 10.0f;
        
        if (targetDir.x < 0.0f)
        {
            targetDir.x = 0.0f;
        }
        else if (targetDir.x > 20.0f)
        {
            targetDir.x = 20.0f;
        }

        if (targetDir.y < 0.0f)
        {
            targetDir.y = 0.0f;
        }
        else if (targetDir.y > 20.0f)
        {
            targetDir.y = 20.0f;
        }

        Vector3 pos = Vector3.zero;
        // Scales the 0 to 20 range to 0 to 550 across and 0 to 350 up. An item 15 units to the
        // right on the same Z gives x 25, clamped to 20, so 550, and y 10, so 175.
        pos.x = (targetDir.x * 27.5f);
        pos.y = (targetDir.y * 17.5f);    
        m_itemImage.transform.localPosition = pos;
    }
};
