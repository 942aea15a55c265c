/*
 * Shared helper that points one UI Image at an item's picture. It looks the item up in the
 * ItemProperty table by index or name, then sets the image's material from ResourceManager and its
 * UV rectangle from the entry. It then calls UpdateImage. Receiver must be set before any call;
 * with no receiver or no matching entry, the call does nothing.
 */
using UnityEngine;

using Shared.Table;


public class ImageGenerator
{
    private ImageGenerator() { }
    private static ImageGenerator m_uniqueInstance = null;
    public static ImageGenerator Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new ImageGenerator();
            }
            return m_uniqueInstance;
        }
    }

    private Image m_receiver;

    public Image Receiver
    {
        set { m_receiver = value; }
    }
    
    public void ChangeItemImage(int index)
    {
        if (null == m_receiver)
        {
            return;
        }

        ItemProperty element = Table<ItemProperty>.GetProperty(index);
        if (null == element)
        {
            return;
        }

        // UVX, UVY, UVWidth and UVHeight map directly to the Rect's x, y, width and height.
        Rect uv = new Rect(element.UVX, element.UVY, element.UVWidth, element.UVHeight);
        m_receiver.Material = ResourceManager.Instance.RetrieveMaterial(element.MaterialName);
        m_receiver.UV = uv;

        // Runs after both the material and UV are assigned, so the refresh uses the new values.
        m_receiver.UpdateImage();
    }

    public void ChangeItemImage(string name)
    {
        if (null == m_receiver)
        {
            return;
        }

        ItemProperty element = Table<ItemProperty>.GetProperty(name);
        if (null == element)
        {
            return ;
        }

        Rect uv = new Rect(element.UVX, element.UVY, element.UVWidth, element.UVHeight);
        m_receiver.Material = ResourceManager.Instance.RetrieveMaterial(element.MaterialName);
        m_receiver.UV = uv;

        m_receiver.UpdateImage();
    }

    /// <summary>
    /// Reads the same ItemProperty table by name as ChangeItemImage, so string images need entries
    /// there.
    /// </summary>
    public void ChangeStringImage(string name)
    {
        if (null == m_receiver)
        {
            return;
        }

        ItemProperty element = Table<ItemProperty>.GetProperty(name);
        if (null == element)
        {
            return;
        }

        Rect uv = new Rect(element.UVX, element.UVY, element.UVWidth, element.UVHeight);
        
        m_receiver.Material = ResourceManager.Instance.RetrieveMaterial(element.MaterialName);

        
        m_receiver.UV = uv;

        m_receiver.UpdateImage();
    }
}
