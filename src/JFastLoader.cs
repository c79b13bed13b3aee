/*
 * After a short delay, copies each configured sprite and image type onto its listed UI Images and
 * enables them, waiting a frame between images so the work is spread over several frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JFastLoader : MonoBehaviour
{
    [SerializeField]
    public SpritesToLoad[] sprToLoad;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(AsyncStart());
    }

    IEnumerator AsyncStart()
    {
        // Nothing is assigned until this delay has passed.
        yield return new WaitForSeconds(0.2f);

        foreach (SpritesToLoad m_sprToLoad in sprToLoad)
        {
            foreach (Image m_sprToLoadImg in m_sprToLoad.Img)
            {
                m_sprToLoadImg.sprite = m_sprToLoad.sprite;
                m_sprToLoadImg.type = m_sprToLoad.imageType;
                m_sprToLoadImg.enabled = true;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
    }
}

[System.Serializable]
public class ImagesToLoad
{
    public Image imagesPrefab;
    public RectTransform[] rt;
}

[System.Serializable]
public class SpritesToLoad
{
    public Sprite sprite;
    public Image.Type imageType;
    public Image[] Img;
}
