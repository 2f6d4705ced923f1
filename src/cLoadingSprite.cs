/*
 * Animates an Image as a radial loading indicator that fills clockwise, then empties
 * anticlockwise, and repeats. ResetToDefault restarts it empty on each enable and on Start.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Image))]
public class cLoadingSprite : MonoBehaviour
{
    private Image m_Image;
    public float m_FillSpeed = 2f;

    private void OnEnable()
    {
        ResetToDefault();
    }

    void Start () {
        ResetToDefault();
	}
	
	void Update () {
		
        if(m_Image.fillClockwise)
        {
            // At the default speed of 2, each fill or empty takes half a second.
            m_Image.fillAmount += Time.deltaTime * m_FillSpeed;
            if (m_Image.fillAmount >= 1f)
            {
                m_Image.fillAmount = 1f;
                // Flipping fillClockwise both reverses the sweep and records which phase Update is
                // in.
                m_Image.fillClockwise = false;  // reverse the direction
            }
        }
        else
        {
            m_Image.fillAmount -= Time.deltaTime * m_FillSpeed;
            if (m_Image.fillAmount <= 0f)
            {
                m_Image.fillAmount = 0f;
                m_Image.fillClockwise = true;
            }
        }
	}

    void ResetToDefault()
    {
        if (m_Image == null)
        {
            m_Image = GetComponent<Image>();
        }

        m_Image.type = Image.Type.Filled;
        m_Image.fillMethod = Image.FillMethod.Radial360;
        m_Image.fillClockwise = true;
        m_Image.fillAmount = 0f;
    }
}
